// Stand-in for the Windows common file dialog (System.PInvoke.Windows): the console asks for
// the path. An empty line or the end of input cancels.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace System.PInvoke.Windows
{
	public static class Structs
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct OpenFileNameA
		{
			public uint lStructSize;
			public IntPtr hwndOwner;
			public string lpstrFilter;
			public uint nFilterIndex;
			public string lpstrFile;
			public uint nMaxFile;
			public string lpstrFileTitle;
			public uint nMaxFileTitle;
			public string lpstrInitialDir;
			public Enums.FileDialogOption Flags;
		}
	}

	public static class Enums
	{
		[Flags]
		public enum FileDialogOption : uint
		{
			OFN_HIDEREADONLY = 0x4,
			OFN_PATHMUSTEXIST = 0x800,
			OFN_FILEMUSTEXIST = 0x1000
		}
	}

	public static class CommonDialog
	{
		public static bool GetOpenFileNameA(ref Structs.OpenFileNameA ofn) { return Ask("Open", ref ofn); }

		public static bool GetSaveFileNameA(ref Structs.OpenFileNameA ofn) { return Ask("Save", ref ofn); }

		static bool Ask(string title, ref Structs.OpenFileNameA ofn)
		{
			Console.WriteLine(title + " file (" + ofn.lpstrFilter.Replace('\0', ' ').Trim() + "):");
			string path = Console.ReadLine();
			if (string.IsNullOrWhiteSpace(path)) return false;
			path = path.Trim();
			if ((ofn.Flags & Enums.FileDialogOption.OFN_FILEMUSTEXIST) != 0 && !File.Exists(path)) return false;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if ((ofn.Flags & Enums.FileDialogOption.OFN_PATHMUSTEXIST) != 0 && !Directory.Exists(dir)) return false;
			// The path and its end mark are written into the caller's buffer, the string passed in.
			if (path.Length >= ofn.nMaxFile) return false;
			if (path.Length > ofn.lpstrFile.Length) throw new AccessViolationException("The path overruns the file buffer.");
			ofn.lpstrFile = path;
			return true;
		}
	}
}
