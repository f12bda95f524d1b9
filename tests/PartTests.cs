/*
 * Tests separate parts of the program: selection and outline meshes, tool geometry, GUI hit tests,
 * the arrays handed to the optimizer, and the JSON, colour, file-name and preference helpers.
 * Tests that need a clean scene load the empty one first, since Player.Load destroys the previous
 * scene's objects.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PartTests
{
	[Fact]
	public void TheSelectionOutlinesThePrimitivesBoxAndTheOutlineShowsTheMesh()
	{
		Player.Load("Empty");
		GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cube.AddComponent<PrimitiveWidget>();
		ObjectSelection selection = new GameObject("Selection").AddComponent<ObjectSelection>();
		selection.transform.parent = cube.transform;
		// A second UpdateMesh keeps the same Mesh object.
		selection.UpdateMesh();
		Mesh mesh = selection.GetComponent<MeshFilter>().sharedMesh;
		selection.UpdateMesh();
		Assert.Same(mesh, selection.GetComponent<MeshFilter>().sharedMesh);
		Assert.Equal(cube.GetComponent<PrimitiveWidget>().GetBoundingBoxVertices(), mesh.vertices);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), mesh.vertices[6]);
		// Twelve box edges, two indices each, give 24.
		Assert.Equal(24, mesh.GetIndices(0).Length);

		OutlineRenderer outline = cube.AddComponent<OutlineRenderer>();
		outline.material = new Material();
		Player.Frame();
		// After one frame the Outline child sits at index 1, behind the Selection child.
		GameObject child = cube.transform.GetChild(1).gameObject;
		Assert.Equal("Outline", child.name);
		Assert.Same(cube.GetComponent<MeshFilter>().sharedMesh, child.GetComponent<MeshFilter>().sharedMesh);
		Assert.Same(outline.material, child.GetComponent<MeshRenderer>().material);
	}

	[Fact]
	public void ToolGeometryRotatesProjectsAndFindsTheGui()
	{
		RotateAroundTarget rotate = new GameObject().AddComponent<RotateAroundTarget>();
		rotate.targetTransform = new GameObject().transform;
		rotate.targetTransform.position = new Vector3(1, 2, 3);
		rotate.radius = 2;
		rotate.SetRotation(Quaternion.AngleAxis(90, Vector3.up));
		// A quarter turn about y puts the object radius 2 along +x from the target (1, 2, 3).
		Assert.Equal(new Vector3(3, 2, 3), rotate.transform.position);

		MoveToolAxis axis = new GameObject().AddComponent<MoveToolAxis>();
		axis.axis = AxisType.Z;
		axis.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
		Assert.Equal(Vector3.forward, axis.getWorldAxis());
		Assert.Equal(Vector3.forward, axis.getWorldAxisRotated());

		// The plane's point nearest the origin: an up normal at height 2 gives (0, 2, 0).
		Assert.Equal(new Vector3(0, 2, 0), new Plane(Vector3.up, new Vector3(1, 2, 3)).GetPosition());
		Plane plane = new Plane(Vector3.up, Vector3.zero);
		Vector2 point;
		Assert.True(plane.ProjectToPlane(Vector3.zero, Vector3.right, new Ray(new Vector3(3, 5, 0), Vector3.down), out point));
		Assert.Equal(new Vector2(3, 0), point);
		Assert.True(plane.ProjectToPlane(new Vector3(1, 0, 0), Vector3.right, new Vector3(1, 0, 2), out point));
		// The second coordinate matches up × right = (0, 0, -1), so z = 2 measured from (1, 0, 0)
		// gives -2.
		Assert.Equal(new Vector2(0, -2), point);
		// An axis along the normal, an axis of length 2 and a ray parallel to the plane are each
		// refused.
		Assert.False(plane.ProjectToPlane(Vector3.zero, Vector3.up, new Vector3(1, 0, 2), out point));
		Assert.False(plane.ProjectToPlane(Vector3.zero, Vector3.right * 2, new Vector3(1, 0, 2), out point));
		Assert.False(plane.ProjectToPlane(Vector3.zero, Vector3.right, new Ray(Vector3.one, Vector3.right), out point));

		Player.Load("Empty");
		Camera camera = new GameObject().AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject button = new GameObject();
		button.AddComponent<BoxCollider>();
		button.layer = LayerMask.NameToLayer("NGUI");
		Vector3 centre = new Vector3(320, 240, 0);
		// The centre of the 640x480 screen looks from z = -10 straight at the button's collider; a
		// null entry in the camera list does not stop the hit.
		Assert.True(NGUIExt.IsGUI(centre, new[] { null, camera }));
		Assert.False(NGUIExt.IsGUI(centre + new Vector3(40, 0, 0), camera));
		button.layer = 0;
		Assert.False(NGUIExt.IsGUI(centre, camera));
	}

	[Fact]
	public void ModelDataIsLaidOutForTheOptimizer()
	{
		double[] some = { 1 };
		// Valid accepts the first and refuses the rest: a false last flag, a zero x resolution and
		// an empty second array each appear in one refused case.
		Assert.True(new ModelUpdate3D(default(VisualizationType), 0.5, new Vec3i(1, 0, 0), some, some, 0, Vec3i.zero, 1, new short[0], true).Valid());
		Assert.False(new ModelUpdate3D(default(VisualizationType), 0.5, new Vec3i(1, 1, 1), some, some, 0, Vec3i.zero, 1, new short[0], false).Valid());
		Assert.False(new ModelUpdate3D(default(VisualizationType), 0.5, new Vec3i(0, 1, 1), some, some, 0, Vec3i.zero, 1, new short[0], true).Valid());
		Assert.False(new ModelUpdate3D(default(VisualizationType), 0.5, new Vec3i(1, 1, 1), some, new double[0], 0, Vec3i.zero, 1, new short[0], true).Valid());

		List<PassiveElement3D> elements = new List<PassiveElement3D> {
			new PassiveElement3D { position = new Vec3i(1, 2, 3), material = PassiveElementType3D.Material },
			new PassiveElement3D { position = new Vec3i(4, 5, 6), material = PassiveElementType3D.Void },
			new PassiveElement3D { position = new Vec3i(7, 8, 9), material = (PassiveElementType3D)7 },
		};
		// The element of type 7 is left out; after three leading numbers come the Void element's
		// position, then the Material one's.
		Assert.Equal(new short[] { 1, 1, 0, 4, 5, 6, 1, 2, 3 }, PassiveElement3D.GetData(elements));

		Support3D support = new Support3D(new Vec3i(1, 2, 3), new Vec3i(1, 0, 1));
		int updates = 0;
		support.OnUpdate += s => updates++;
		Support3D clone = (Support3D)support.Clone();
		clone.Position = Vec3i.zero;
		// Changing the clone raises no update on the original.
		Assert.Equal(0, updates);
		// All positions come first, the clone's (0, 0, 0) second, then all fixed flags.
		Assert.Equal(new double[] { 1, 2, 3, 1, 0, 1, 0, 0, 0, 1, 0, 1 }, Support3D.ToData(new List<Support3D> { support, clone }));
	}

	[Fact]
	public void HelpersConvertAsTheSaveFormatNeeds()
	{
		Assert.Equal(new Color(0, 0, 0.5f), ColorExt.GetJetColor(0));
		Assert.Equal(new Color(0.5f, 1, 0.5f), ColorExt.GetJetColor(0.5f));
		Assert.Equal(new Color(0.5f, 0, 0), ColorExt.GetJetColor(1));

		Hashtable h = (Hashtable)MiniJSON.jsonDecode("{\"v\": [2.9, -1, 3], \"two\": [1, 2], \"half\": 2.5, \"text\": \"a\", \"none\": null}");
		// TryGetVec3i truncates 2.9 to 2; a two-element array gives the default.
		Assert.Equal(new Vec3i(2, -1, 3), h.TryGetVec3i("v", Vec3i.one));
		Assert.Equal(Vec3i.one, h.TryGetVec3i("two", Vec3i.one));
		Assert.Equal(2, h.TryGetInt("half", 0));
		Assert.Equal(2L, h.TryGetLong("half", 0));
		// A stored null comes back as null, not the default; a missing key gives the default.
		Assert.Null(h.TryGet("none", 1));
		Assert.Equal(1, h.TryGet("missing", 1));
		Assert.Equal(7.0, HashtableExt.TryGetDouble(null, "v", 7));
		Assert.Throws<System.InvalidCastException>(() => h.TryGetDouble("text", 0));
		h.AddVec3i("w", new Vec3i(4, 5, 6));
		Assert.Equal(new Vec3i(4, 5, 6), JSONExt.Vec3iJSON(h["w"]));

		Assert.Equal(2, JSONExt.Vector3ArrayJSON(MiniJSON.jsonDecode("[1,2,3,4,5,6,7]")).Length);
		// Here 2.5 gives 2 and 3.5 gives 4, halves going to the even integer, unlike the
		// truncating TryGetVec3i.
		Assert.Equal(new Vec3i(2, 4, 0), JSONExt.Vec3iJSON(MiniJSON.jsonDecode("[2.5, 3.5, 0]")));
		Quaternion q = JSONExt.QuaternionJSON(MiniJSON.jsonDecode(MiniJSON.jsonEncode(new Quaternion(1, 2, 3, 4).ToJSON())));
		Assert.Equal(new[] { 1f, 2f, 3f, 4f }, new[] { q.x, q.y, q.z, q.w });

		Assert.Equal("myfile.txt", IOUtil.RemoveInvalidChars("my file.txt"));
		Assert.Equal("ab", IOUtil.RemoveInvalidChars("a/b"));

		DB.SERVER = "x-1";
		// The key gets the server name with its hyphen removed: x-1 makes levelx1.
		Assert.Equal("levelx1", PlayerPrefsExt.GetKey("level"));
		Directory.CreateDirectory(Path.Combine(System.AppContext.BaseDirectory, "Resources"));
		File.WriteAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "level.txt"), "default");
		// A missing key falls back to the resource named by the second argument,
		// Resources/level.txt in the test output folder.
		Assert.Equal("default", PlayerPrefsExt.GetStringWithDefaultResource("other", "level"));
		Assert.Equal("default", PlayerPrefsExt.GetStringWithDefaultResource("level"));
		PlayerPrefsExt.SetString("level", "mine");
		Assert.Equal("mine", PlayerPrefsExt.GetStringWithDefaultResource("level"));
		Assert.Equal("mine", PlayerPrefs.GetString("levelx1"));
		Assert.Equal("", PlayerPrefsExt.GetStringWithDefaultResource("nothing"));
		DB.SERVER = "localhost";
	}
}
