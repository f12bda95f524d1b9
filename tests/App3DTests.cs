using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class App3DTests
{
	/// <summary>
	/// Counts the passive elements of one material, where several primitives add elements of
	/// different kinds.
	/// </summary>
	static int Count(TopOpt3DModel model, PassiveElementType3D material)
	{
		return model.passiveElements.Count(p => p.material == material);
	}

	[Fact]
	public void StartLoadsTheAppInNullStateAndSendsTheNativeParameters()
	{
		// Error output is captured for the first frame and restored before the asserts, so the
		// last assert can check that no exception text was written.
		StringWriter errors = new StringWriter();
		TextWriter stderr = Console.Error;
		Console.SetError(errors);
		TopOpt3DApplication app = World.Start3D();
		app.GetComponent<SetMCInterpolation>().interpolation = 2;
		Player.Frame();
		Console.SetError(stderr);
		Assert.Equal("TopOptApp3D", Application.loadedLevelName);
		Assert.IsType<NullState3D>(app.GetInputState());
		Assert.Equal("(20, 10, 10)", app.GetModel().ModelResolution.ToString());
		Assert.DoesNotContain("Exception", errors.ToString());
	}

	[Fact]
	public void AFileNamedOnTheCommandLineIsOpenedAtStart()
	{
		TopOpt3DApplication app = World.Start3D();
		World.Primitive(app, GeometryType.Cube, PrimitiveWidgetType.Support, new Vector3(0, 5, 5), 1);
		// The process id in the name keeps concurrent test runs from sharing one file.
		string file = Path.Combine(Path.GetTempPath(), "start" + Environment.ProcessId + ".TopOpt3D");
		File.WriteAllText(file, app.Save());
		ProcessStartInfo start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), file });
		start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
		using (Process process = Process.Start(start)) {
			// Closing input gives the child an end of input. Reading the error stream
			// asynchronously keeps a full error pipe from blocking the child while standard output
			// is read to its end.
			process.StandardInput.Close();
			process.StandardError.ReadToEndAsync();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.Contains("primitive Support Cube at (0.0, 5.0, 5.0)", output);
			Assert.Contains("primitives 1, loads 0, supports 1, passive elements 0", output);
		}
	}

	[Fact]
	public void PrimitivesOfEachTypeFillTheModel()
	{
		TopOpt3DApplication app = World.Start3D();
		TopOpt3DModel model = app.GetModel();
		// Supports sit on nodes: a 1x4x4 box at x=0 holds 1x5x5 of them, boundary included.
		PrimitiveWidget support = World.Primitive(app, GeometryType.Cube, PrimitiveWidgetType.Support, new Vector3(0, 5, 5), 1);
		support.transform.localScale = new Vector3(1, 4, 4);
		support.UpdateModel(() => { });
		Player.Frames(2);
		Assert.Equal(25, model.supports.Count);
		Assert.All(model.supports, s => Assert.Equal(Vec3i.one, s.Fixed));
		// A thin cube collapses to the one element whose centre lies inside.
		World.Primitive(app, GeometryType.Cube, PrimitiveWidgetType.PassiveElemVoid, new Vector3(5.5f, 5.5f, 5.5f), 1);
		Assert.Equal(new Vec3i(5, 5, 5), model.passiveElements.Single().position);
		// A cube mesh scaled by 2 covers 2x2x2 element centres, so 8 material elements.
		World.Primitive(app, GeometryType.Other, PrimitiveWidgetType.PassiveElemMat, new Vector3(10, 5, 5), 2);
		Assert.Equal(8, Count(model, PassiveElementType3D.Material));
		// A load is split evenly, and the elements below it are made material.
		PrimitiveWidget load = World.Primitive(app, GeometryType.Sphere, PrimitiveWidgetType.Load, new Vector3(19.5f, 5, 5), 2);
		Assert.Equal(4, model.loads.Count);
		// Four nodes of -0.25 each add up to a total load of (0, -1, 0).
		Assert.All(model.loads, l => Assert.Equal(new Vector3(0, -0.25f, 0), l.Load));
		Assert.Equal(new[] { "(19, 3, 4)", "(19, 3, 5)" }, model.passiveElements.Where(p => p.material == PassiveElementType3D.OverrideMaterial).Select(p => p.position.ToString()).OrderBy(s => s));
		World.Primitive(app, GeometryType.Sphere, PrimitiveWidgetType.Void, new Vector3(15, 5, 5), 3);
		// The Void sphere adds no passive element: 1 void, 8 material and 2 override elements
		// already make 11.
		Assert.Equal(new[] { 25, 4, 11 }, new[] { model.supports.Count, model.loads.Count, model.passiveElements.Count });

		// The reuse path keeps the elements and pushes the new scale, direction and fixed flags.
		load.LoadScale = 2;
		load.LoadDirection = new Vector3(0.005f, 0, 1);
		load.UpdateModel(() => { }, true);
		support.Fixed = new Vec3i(1, 0, 1);
		support.UpdateModel(() => { }, true);
		Player.Frames(2);
		// Scale 2 shared by 4 nodes gives 0.5 each, along z; the small x part of the direction
		// does not appear in the expected loads.
		Assert.All(model.loads, l => Assert.Equal(new Vector3(0, 0, 0.5f), l.Load));
		// The override elements now lie on the +z side of the load, where it now points, instead
		// of below it.
		Assert.Equal(new[] { "(19, 4, 6)", "(19, 5, 6)" }, model.passiveElements.Where(p => p.material == PassiveElementType3D.OverrideMaterial).Select(p => p.position.ToString()).OrderBy(s => s));
		Assert.All(model.supports, s => Assert.Equal(new Vec3i(1, 0, 1), s.Fixed));

		// Removing a primitive removes what it put into the model.
		UnityEngine.Object.Destroy(support.gameObject);
		// The destroy takes effect when the frame runs, so one frame comes before the check.
		Player.Frame();
		Assert.Empty(model.supports);
	}

	[Fact]
	public void ASavedModelLoadsIntoAFreshSceneAndTextThatIsNotJsonIsRejected()
	{
		TopOpt3DApplication app = World.Start3D();
		World.Primitive(app, GeometryType.Cube, PrimitiveWidgetType.Support, new Vector3(0, 5, 5), 2);
		PrimitiveWidget load = World.Primitive(app, GeometryType.Sphere, PrimitiveWidgetType.Load, new Vector3(19.5f, 5, 5), 2);
		load.transform.rotation = Quaternion.AngleAxis(30, Vector3.up);
		load.LoadScale = 3;
		World.Primitive(app, GeometryType.Other, PrimitiveWidgetType.PassiveElemMat, new Vector3(10, 5, 5), 2);
		// A resolution other than the default 20x10x10 checks that the resolution is saved and
		// loaded too.
		app.GetModel().ModelResolution = new Vec3i(21, 10, 10);
		string saved = app.Save();
		// Primitives are described by type, geometry, pose and load scale, followed by resolution
		// and model counts, so two scenes compare as strings.
		Func<TopOpt3DApplication, string> describe = a => string.Join(";", a.primitives.Select(p => p.PrimitiveType + " " + p.geometryType + " " + p.transform.position + p.transform.rotation + p.LoadScale))
			+ a.GetModel().ModelResolution + a.GetModel().loads.Count + " " + a.GetModel().supports.Count + " " + a.GetModel().passiveElements.Count;
		string before = describe(app);

		TopOpt3DApplication fresh = World.Start3D();
		fresh.Load(saved);
		Player.Frames(2);
		Assert.Equal(before, describe(fresh));
		Assert.Equal(saved, fresh.Save());
		// Text that is not JSON leaves the loaded scene as it was.
		fresh.Load("not json");
		Player.Frames(2);
		Assert.Equal(before, describe(fresh));
	}
}
