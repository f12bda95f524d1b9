/*
 * Loads project files passed on the command line at startup. After waiting one frame, it reads
 * each argument that names an existing file ending in ".topopt3d" and hands its text to the
 * application.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class LoadFileOnStartupIOS : MonoBehaviour
{
	private string[] GetCommandLineArgs()
	{
		return System.Environment.GetCommandLineArgs();
	}

	private IEnumerator Start()
	{
		// Waits one frame so that the scene's objects have run their own start-up code before the
		// application is looked up and used.
		yield return null;
		TopOpt3DApplication app = (TopOpt3DApplication)Object.FindObjectOfType(typeof(TopOpt3DApplication));
		string[] arguments = GetCommandLineArgs();
		foreach (string arg in arguments)
		{
			// The extension test ignores case, so "Model.TOPOPT3D" also matches. Each matching
			// file is loaded in turn, in argument order.
			if (arg.ToLower().EndsWith(".topopt3d") && File.Exists(arg))
			{
				string txt = File.ReadAllText(arg);
				app.Load(txt);
			}
		}
	}
}
