using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
	[ModuleInitializer]
	internal static void Init()
	{
		// Preferences go to a folder of this run's own.
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "topopt-tests-" + Environment.ProcessId));
		Scenes.Register();
		Player.Register("Empty", () => { });
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	/// <summary>The start scene, which loads the 3D scene.</summary>
	public static TopOpt3DApplication Start3D()
	{
		Player.Load("Start");
		Player.Frames(3);
		return Find<TopOpt3DApplication>();
	}

	/// <summary>Runs the example's commands and gives its summary.</summary>
	public static string Run(params string[] commands)
	{
		foreach (string command in commands) {
			Host.Execute(command);
		}
		return Host.Summary();
	}

	public static PrimitiveWidget Primitive(TopOpt3DApplication app, GeometryType geometry, PrimitiveWidgetType type, Vector3 position, float scale)
	{
		PrimitiveWidget p = app.CreatePrimitiveWidget(geometry);
		if (geometry == GeometryType.Other) {
			p.SetMesh(GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<MeshFilter>().mesh);
		}
		p.transform.position = position;
		p.transform.localScale = Vector3.one * scale;
		p.PrimitiveType = type;
		p.UpdateModel(() => { });
		Player.Frames(2);
		return p;
	}
}
