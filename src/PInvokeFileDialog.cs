/*
 * Opens the Win32 common file dialogs for loading and saving. Both methods fill an OpenFileNameA
 * structure the same way, and return the chosen path, or an empty string when the call returns
 * false.
 */
using System;
using System.Diagnostics;
using System.PInvoke.Windows;
using System.Runtime.InteropServices;
using UnityEngine;

public class PInvokeFileDialog : MonoBehaviour
{
	public string NativeLoadDialog(string fileExt)
	{
		Structs.OpenFileNameA openFileName = default(Structs.OpenFileNameA);
		// The Win32 API uses lStructSize to recognise the structure, so it must match the
		// marshalled size.
		openFileName.lStructSize = (uint)Marshal.SizeOf(openFileName);
		// The dialog is owned by the process's main window.
		openFileName.hwndOwner = Process.GetCurrentProcess().MainWindowHandle;
		// Sets up a 256-character buffer for the returned path, matching nMaxFile below.
		openFileName.lpstrFile = new string(' ', 256);
		// The filter is a list of description and pattern pairs, each ended by '\0'. For example,
		// fileExt "topopt3d" gives "All\0*.*\0topopt3d\0*.topopt3d\0".
		openFileName.lpstrFilter = "All\0*.*\0" + fileExt + "\0*." + fileExt + "\0";
		openFileName.nMaxFile = 256u;
		// Filter indexes start at 1, so 2 selects the extension filter rather than "All".
		openFileName.nFilterIndex = 2u;
		openFileName.lpstrFileTitle = null;
		openFileName.nMaxFileTitle = 0u;
		openFileName.lpstrInitialDir = null;
		// Requires that both the folder and the file exist, and hides the read-only checkbox.
		openFileName.Flags = Enums.FileDialogOption.OFN_PATHMUSTEXIST | Enums.FileDialogOption.OFN_FILEMUSTEXIST | Enums.FileDialogOption.OFN_HIDEREADONLY;
		if (CommonDialog.GetOpenFileNameA(ref openFileName))
		{
			return openFileName.lpstrFile;
		}
		return string.Empty;
	}

	public string NativeSaveDialog(string fileExt)
	{
		Structs.OpenFileNameA openFileName = default(Structs.OpenFileNameA);
		openFileName.lStructSize = (uint)Marshal.SizeOf(openFileName);
		openFileName.hwndOwner = Process.GetCurrentProcess().MainWindowHandle;
		openFileName.lpstrFile = new string(' ', 256);
		openFileName.lpstrFilter = "All\0*.*\0" + fileExt + "\0*." + fileExt + "\0";
		openFileName.nMaxFile = 256u;
		openFileName.nFilterIndex = 2u;
		openFileName.lpstrFileTitle = null;
		openFileName.nMaxFileTitle = 0u;
		openFileName.lpstrInitialDir = null;
		// Leaves out OFN_FILEMUSTEXIST so that a new file name can be typed; the folder must still
		// exist.
		openFileName.Flags = Enums.FileDialogOption.OFN_PATHMUSTEXIST | Enums.FileDialogOption.OFN_HIDEREADONLY;
		if (CommonDialog.GetSaveFileNameA(ref openFileName))
		{
			return openFileName.lpstrFile;
		}
		return string.Empty;
	}
}
