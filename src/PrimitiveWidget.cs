/*
 * Places a cube, sphere or arbitrary mesh over the optimization grid and turns the grid cells it
 * covers into supports, loads or passive elements. UpdateModel starts UpdateModelAsync. That
 * coroutine destroys the child widgets from the last run, then samples grid points inside the
 * shape with GetEnclosedPoints. It asks the application for one support, load or passive widget
 * per point, and for loads it adds override-material passive elements from SupportLoadAlgorithm.
 * The reuse path skips resampling and only pushes new fixed flags and load vectors into the
 * existing children. ToJSON and FromJSON round-trip the transform, the type, the mesh and the load
 * settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PrimitiveWidget : MonoBehaviour
{
	/// <summary>
	/// Pending UpdateModel calls summed over all instances: raised in UpdateModel, lowered when
	/// UpdateModelAsync finishes, and lowered by thisModelIsUpdating in OnDestroy so a destroyed
	/// widget's unfinished updates stop counting.
	/// </summary>
	public static int modelIsUpdating = 0;
	/// <summary>
	/// Layers given to the widget's GameObject by the PrimitiveType setter; loads and supports get
	/// their own, every other type shares LAYER_OTHER_WIDGET.
	/// </summary>
	public const int LAYER_OTHER_WIDGET = 14;
	public const int LAYER_LOAD = 17;
	public const int LAYER_SUPPORT = 18;
	
	/// <summary>
	/// Child widgets built from the last enclosed point set; this widget destroys them on every
	/// full update and in OnDestroy.
	/// </summary>
	List<Support3DWidget> supports = new List<Support3DWidget>();
	List<Load3DWidget> loads = new List<Load3DWidget>();
	List<PassiveElementWidget> passiveElements = new List<PassiveElementWidget>();
	public PrimitiveWidgetType primitiveType = PrimitiveWidgetType.Void;
	TopOpt3DApplication app;
	MeshFilter meshFilter;
	
	/// <summary>
	/// This instance's share of modelIsUpdating, kept so OnDestroy can subtract exactly what it
	/// still owes.
	/// </summary>
	public int thisModelIsUpdating;
	/// <summary>
	/// Per-axis fixed flags handed to every support created; reset to Vec3i.one whenever the type
	/// becomes Support.
	/// </summary>
	Vec3i isFixed = Vec3i.one;
	float loadScale = 1;
	public ObjectSelection objectSelection;
	Vector3 loadDirection = Vector3.down;
	
	public GeometryType geometryType;
	
	/// <summary>
	/// Grid points from the last full update; while non-null, UpdateModel with reuseEnclosedPoints
	/// skips resampling.
	/// </summary>
	List<Vec3i> lastEnclosedPoints;
	
	/// <summary>
	/// Getter and setter for changing this objects type (support/load/passive/void)
	/// </summary>
	
	public PrimitiveWidgetType PrimitiveType {
		get { return primitiveType; }
		// Only layer, color and type defaults change here; no child widgets are rebuilt until
		// UpdateModel runs. It reads app, so it only works after Awake.
		set {
			primitiveType = value;
			// Reading renderer.material gives this renderer its own material instance, so the
			// color change leaves other widgets alone.
			Material material = renderer.material;
			switch (value) {
				
				// if load then set layer and color
				case PrimitiveWidgetType.Load: 
					gameObject.layer = PrimitiveWidget.LAYER_LOAD;
					loadDirection = Vector3.down;
					material.color = app.loadColor;
					break;
				
				// if support, set layer, color and fixed (boundary condition)
				case PrimitiveWidgetType.Support:
					gameObject.layer = PrimitiveWidget.LAYER_SUPPORT;
					material.color = app.supportColor;
					isFixed = Vec3i.one;
					break;
				
				// if passive material
				case PrimitiveWidgetType.PassiveElemMat:
					gameObject.layer = PrimitiveWidget.LAYER_OTHER_WIDGET;
					material.color = app.passiveElemMatColor;
					break;
				
				// if passive void
				case PrimitiveWidgetType.PassiveElemVoid:
					gameObject.layer = PrimitiveWidget.LAYER_OTHER_WIDGET;
					material.color = app.passiveElemVoidColor;
					break;
				
				// if void/other
				case PrimitiveWidgetType.Void:
					gameObject.layer = PrimitiveWidget.LAYER_OTHER_WIDGET;
					material.color = app.voidColor;
					break;
			}
		}
	}
	
	public Vec3i Fixed {
		get { return isFixed; }
		set { isFixed = value; }
	}
	
	public float LoadScale {
		get { return loadScale;}
		set { loadScale = value; }
	}
	
	/// <summary>
	/// Per-axis reciprocal of the mesh bounds, i.e. the local scale at which the mesh spans one
	/// world unit; a mesh 2 units wide on x gives 0.5 on x.
	/// </summary>
	public Vector3 MinimumScale {
		get {
			Vector3 meshSize = meshFilter.mesh.bounds.size;
			return new Vector3(1 / meshSize.x, 1 / meshSize.y, 1 / meshSize.z);
		}
	}

	/// <summary>
	/// False as soon as any axis of s falls below the matching MinimumScale axis, i.e. the shape
	/// would be narrower than one unit there.
	/// </summary>
	public bool IsValidScale(Vector3 s)
	{
		Vector3 min = MinimumScale;
		for (int i = 0; i<3; i++) {
			if (s[i] < min[i]) {
				return false;
			}			
		}
		return true;
	}
	
	/// <summary>
	/// Turns the default downward arrow to point along loadDirection; every load child widget gets
	/// this rotation.
	/// </summary>
	public Quaternion LoadRotation {
		get {
			return Quaternion.FromToRotation(Vector3.down, loadDirection.normalized);
		}
	}
	
	public Vector3 LoadDirection {
		get { return loadDirection; }
		// Equal values return early. A new direction rotates the existing load widgets at once,
		// but their load vectors only change on the next UpdateModel.
		set {
			if (loadDirection == value) return;
			loadDirection = value;
			if (primitiveType == PrimitiveWidgetType.Load) {
				Quaternion rotation = LoadRotation;
				foreach (Load3DWidget load in loads) {
					load.transform.rotation = rotation;
				}
			}
		}
	}
	
	/// <summary>
	/// Caches the application and the mesh filter that the PrimitiveType setter, MinimumScale and
	/// GetEnclosedPoints depend on.
	/// </summary>
	void Awake()
	{
		app = (TopOpt3DApplication) FindObjectOfType(typeof(TopOpt3DApplication));
		meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
	}
	
	/// <summary>
	/// Transforms the eight local bounding-box corners to world space and encloses them, giving an
	/// axis-aligned box around the rotated shape.
	/// </summary>
	Bounds GetWorldBounds()
	{
		Bounds res = new Bounds();
		bool first = false;
		Matrix4x4 worldTransform = transform.localToWorldMatrix;
		foreach (var p in GetBoundingBoxVertices()) {
			// The first corner seeds a zero-size box, because encapsulating into the default
			// Bounds would also take in the world origin.
			if (!first) {
				first = true;
				res = new Bounds(worldTransform.MultiplyPoint(p), Vector3.zero);
			} else {
				res.Encapsulate(worldTransform.MultiplyPoint(p));
			}
		}
		return res;
	}
	
	void OnDestroy()
	{
		// Children already destroyed elsewhere test false and are skipped.
		foreach (var support in supports) {
			if (support) {
				Destroy(support.gameObject);				
			}
		}
		foreach (var load in loads) {
			if (load) {
				Destroy(load.gameObject);
			}
		}
		foreach (var passive in passiveElements) {
			if (passive) {
				Destroy(passive.gameObject);
			}
		}
		supports.Clear();
		loads.Clear();
		passiveElements.Clear();
		modelIsUpdating -= thisModelIsUpdating;
	}
	
	/// <summary>
	/// Finds candidates that are possibly enclosed by this mesh
	/// </summary>
		
	List<Vec3i> GetEnclosedPoints()
	{
		List<Vec3i> res = new List<Vec3i>();
		TopOpt3DModel model = app.GetModel();
		float boundingBoxRadius = Mathf.Sqrt(3) + float.Epsilon;
		
		// get transformed bounding box
		Bounds worldBounds = GetWorldBounds();
		Vector3 worldMin = worldBounds.min;
		Vector3 worldMax = worldBounds.max;
		
		// calculate with what range of values to iterate over
		Vec3i min = new Vec3i(Mathf.Max(0, Mathf.FloorToInt(worldMin.x)), 
		                      Mathf.Max(0, Mathf.FloorToInt(worldMin.y)), 
		                      Mathf.Max(0, Mathf.FloorToInt(worldMin.z)));
		
		Vec3i modelResolution = model.ModelResolution;
		bool isPassiveWidget = (primitiveType == PrimitiveWidgetType.PassiveElemMat || 
			primitiveType == PrimitiveWidgetType.PassiveElemVoid);
		bool isLoadWidget = (primitiveType == PrimitiveWidgetType.Load);
		
		// Supports sample integer grid points up to ModelResolution. Passive and load widgets
		// sample cell centres (offset 0.5 below) and stop one index earlier.
		if (isPassiveWidget || isLoadWidget) {
			modelResolution -= Vec3i.one;	// The last column of elements are not represented as a 3D object
		}
		
		// Highest index per axis: the ceiling of the world maximum, capped by the resolution.
		// Bounds 2.3 to 4.7 on x give ix 2 through 5, inclusive.
		Vec3i max = new Vec3i(Mathf.Min(modelResolution.x, Mathf.CeilToInt(worldMax.x)),
		                      Mathf.Min(modelResolution.y, Mathf.CeilToInt(worldMax.y)),
		                      Mathf.Min(modelResolution.z, Mathf.CeilToInt(worldMax.z)));
		
		// offset sample positions at this point, since the 3D objects origo is in [0,0,0]
		Vector3 sampleOffset = (isPassiveWidget || isLoadWidget) ? new Vector3(0.5f, 0.5f, 0.5f) : Vector3.zero;
		
		// raycaster only used for arbitrary meshes
		AdvancedRaycaster raycaster = GetComponent<AdvancedRaycaster>();

		// For an axis-aligned cube thinner than one unit plus the offset on an axis, the range
		// collapses to an index whose sample coordinate lies strictly inside the bounds. A load
		// cube over x 3.2 to 3.8 gives min 3 and max 4; 3.5 lies inside, so only ix 3 is tested.
		// If no index qualifies, the range stays as it was.
		bool aligned = IsAxisAlignedRotation(transform);
	   if (aligned && geometryType == GeometryType.Cube) {
			DebugExt.DrawCross(worldBounds.center, Color.green, 1, 5);
			for (int i = 0; i < 3; i++) {
				if (worldBounds.size[i] < 1+sampleOffset[i]) {
					for (int c = min[i]; c < max[i]; c++) {
						if (c + sampleOffset[i] > worldMin[i] && c + sampleOffset[i] < worldMax[i]) {
							min[i] = c;
							max[i] = c;
						}
					}
				}
			}
        }

		BoxCollider bc = GetComponent<BoxCollider>();
		SphereCollider sc = GetComponent<SphereCollider>();
		
		// iterate over points
		for (int ix=min.x; ix<=max.x; ix++) {
			for (int iy=min.y; iy<=max.y; iy++) {
				for (int iz=min.z; iz<=max.z; iz++) {
					Vector3 point = new Vector3(ix, iy, iz) + sampleOffset;
					
					// check if sample positions are within mesh using respective method
					if (geometryType == GeometryType.Other) {
						if (raycaster.IsPointInsideMesh(point, Vector3.one*-200)) {
							res.Add(new Vec3i(ix, iy, iz));
						}
					}
					else if (geometryType == GeometryType.Cube) {

						DebugExt.DrawCross(point, Color.cyan, 1, 5);
						if (CollisionTest.IsPointInCube(bc, transform, point)) {
							res.Add(new Vec3i(ix, iy, iz));
						}
					}
					else if (geometryType == GeometryType.Sphere) {
						if (CollisionTest.IsPointInSphere(sc, transform, point)) {
							res.Add(new Vec3i(ix, iy, iz));
						}
					}
				}
			}
		}
		return res;
	}

	/// <summary>
	/// True when the rotated left vector has a component above 0.95 in magnitude, meaning it lies
	/// within about 18 degrees of some world axis.
	/// </summary>
	bool IsAxisAlignedRotation(Transform t)
	{
		Vector3 r = t.rotation * Vector3.left;
		return Mathf.Abs(r.x) > 0.95f || Mathf.Abs(r.y) > 0.95f || Mathf.Abs(r.z) > 0.95f;
	}
	
	/// <summary>
	/// Corners of the shared mesh's local bounds: the four at min y, then the four at max y, in the
	/// same order around.
	/// </summary>
	public Vector3[] GetBoundingBoxVertices()
	{
		Mesh mesh = meshFilter.sharedMesh;
		Bounds bounds = mesh.bounds;
	    Vector3 min = bounds.min;
	    Vector3 max = bounds.max;
	    Vector3[] points = new Vector3[8];
	    points[0] = new Vector3(min.x, min.y, min.z);
	    points[1] = new Vector3(max.x, min.y, min.z);
	    points[2] = new Vector3(max.x, min.y, max.z);
	    points[3] = new Vector3(min.x, min.y, max.z);
	    points[4] = new Vector3(min.x, max.y, min.z);
	    points[5] = new Vector3(max.x, max.y, min.z);
	    points[6] = new Vector3(max.x, max.y, max.z);
	    points[7] = new Vector3(min.x, max.y, max.z);
	    return points;
	}
	
	/// <summary>
	/// Both counters rise before the coroutine starts, so the pending update shows at once;
	/// onUpdate runs when the coroutine ends. StartCoroutine needs an active GameObject.
	/// </summary>
	public void UpdateModel(Action onUpdate, bool reuseEnclosedPoints=false)
	{
		modelIsUpdating++;
		thisModelIsUpdating++;
		StartCoroutine(UpdateModelAsync(reuseEnclosedPoints, onUpdate));
	}
	
	/// <summary>
	/// Asynchronous method for updating simulation model from this primitive widget
	/// </summary>
	
	IEnumerator UpdateModelAsync(bool reuseEnclosedPoints, Action onUpdate)
	{
		// This path has no yield before its yield break, so it finishes inside the StartCoroutine
		// call made by UpdateModel.
		if (reuseEnclosedPoints && lastEnclosedPoints != null) {
			foreach (Support3DWidget support in supports) {
				support.GetSupport3D().Fixed = Fixed;
			}
			
			// Components under 0.01 in magnitude are zeroed, so (0.005, -1, 0) becomes (0, -1, 0).
			Vector3 clampedLoadDirection = loadDirection;
			for (int i=0; i<3; i++) {
				if (Mathf.Abs(clampedLoadDirection[i]) < 0.01) {
					clampedLoadDirection[i] = 0;
				}
			}
			// The total loadScale is split evenly over the load widgets: a scale of 1 over 4 loads
			// gives each 0.25 times the direction.
			Vector3 loadScaled = clampedLoadDirection * (loadScale / loads.Count);
			
			List<Vec3i> loadPoints = new List<Vec3i>();
			foreach (Load3DWidget load in loads) {
				load.GetLoad3D().Load = loadScaled;
				loadPoints.Add(load.GetPosition());
			}
			
			// The supporting passive elements are rebuilt from the current load positions and
			// direction.
			if (primitiveType == PrimitiveWidgetType.Load) {
				foreach (PassiveElementWidget passiveElem in passiveElements) {
					Destroy(passiveElem.gameObject);
				}
				passiveElements.Clear();
				
				List<Vec3i> requiredSupportElements 
					= SupportLoadAlgorithm.FindSupportingElements(loadPoints, loadDirection, 
				                                                     app.GetModel().ModelResolution);
				foreach (Vec3i elem in requiredSupportElements) {
					PassiveElementWidget passiveElem = app.CreatePassiveElementWidget(elem, PassiveElementType3D.OverrideMaterial);
					passiveElements.Add(passiveElem);
				}
			}
			
			// The counters drop before onUpdate, so the callback sees this update as finished.
			modelIsUpdating--;
			thisModelIsUpdating--;
			onUpdate();
			yield break;
		}
		
	  	foreach (Support3DWidget support in supports) {
			Destroy(support.gameObject);
		}
		foreach (Load3DWidget load in loads) {
			Destroy(load.gameObject);
		}
		foreach (PassiveElementWidget passiveElem in passiveElements) {
			Destroy(passiveElem.gameObject);
		}
		supports.Clear();
		loads.Clear();
		passiveElements.Clear();
		// Destroy takes effect at the end of the frame, so waiting one frame lets the old
		// children's OnDestroy run (Support3DWidget removes its support from the model) before new
		// widgets are created.
		yield return null;
		
		// get points that potentially could be inside the mesh
		List<Vec3i> points = GetEnclosedPoints();
		// Kept for later calls with reuseEnclosedPoints.
		lastEnclosedPoints = points;
		foreach (Vec3i pos in points) {
			if (primitiveType == PrimitiveWidgetType.Load) {
				// Each load gets loadScale divided by the point count, so the loads sum to
				// loadScale along loadDirection; a scale of 2 over 8 points gives 0.25 each.
				Load3DWidget load = app.CreateLoadWidget(loadDirection * (loadScale/points.Count), 
				                                         pos);
				load.transform.rotation = LoadRotation;
				loads.Add(load);
			} 
			else if (primitiveType == PrimitiveWidgetType.Support) {
				Support3DWidget support = app.CreateSupportWidget(isFixed, pos);
				supports.Add(support);
			}
			else if (primitiveType == PrimitiveWidgetType.PassiveElemMat) {
				PassiveElementWidget passive = app.CreatePassiveElementWidget(pos, PassiveElementType3D.Material);
				passiveElements.Add(passive);
			}
			else if (primitiveType == PrimitiveWidgetType.PassiveElemVoid) {
				PassiveElementWidget passive = app.CreatePassiveElementWidget(pos, PassiveElementType3D.Void);
				passiveElements.Add(passive);
			}
			else if (primitiveType == PrimitiveWidgetType.Void) {
				// do nothing
			}
			else {
				Debug.Log("Unknown  type " + primitiveType);
			}
		}
		
		// find additional elements required for supporting loads
		if (primitiveType == PrimitiveWidgetType.Load) {
			List<Vec3i> requiredSupportElements 
				= SupportLoadAlgorithm.FindSupportingElements(points, loadDirection, 
			                                                  app.GetModel().ModelResolution);
			foreach (Vec3i elem in requiredSupportElements) {
				PassiveElementWidget passiveElem = app.CreatePassiveElementWidget(elem, PassiveElementType3D.OverrideMaterial);
				passiveElements.Add(passiveElem);
			}
		}
		modelIsUpdating--;
		thisModelIsUpdating--;
		onUpdate();
	}
	
	/// <summary>
	/// Set the mesh to be used to filter emptiness. 
	/// </summary>
	/// <param name="mesh">
	/// A <see cref="Mesh"/>
	/// </param>
	
	public void SetMesh(Mesh mesh)
	{
		GetComponent<MeshFilter>().mesh = mesh;
		geometryType = GeometryType.Other;
		
		BoxCollider bc = GetComponent<BoxCollider>();
		SphereCollider sc = GetComponent<SphereCollider>();
		if (bc) Destroy(bc);
		if (sc) Destroy(sc);
		
		MeshCollider mc = gameObject.AddComponent<MeshCollider>();
		mc.sharedMesh = mesh;
		
		gameObject.AddComponent<AdvancedRaycaster>(); // attach AdvancedRaycaster to test inside emptiness
	}
	
	public Hashtable ToJSON()
	{
		Hashtable h = new Hashtable();
		h["primitiveType"] = (int)primitiveType;
		h["geometryType"] = (int)geometryType;
		h["position"] = transform.position.ToJSON();
		h["rotation"] = transform.rotation.ToJSON();
		h["scale"] = transform.localScale.ToJSON();
		// Mesh data is only written for arbitrary meshes; cubes and spheres are rebuilt from the
		// transform alone.
		if (geometryType == GeometryType.Other) {
			Mesh mesh = GetComponent<MeshFilter>().mesh;
			h["vertices"] = mesh.vertices.ToJSON();
			h["normals"] = mesh.normals.ToJSON();
			h["indices"] = mesh.GetIndices(0).ToJSON();
			h["uv"] = mesh.uv.ToJSON();
		}
		h["loadDirection"] = LoadDirection.ToJSON();
		h["fixed"] = Fixed.ToJSON();
		h["loadScale"] = (double)LoadScale;
		return h;
	}
	
	/// <summary>
	/// Reads back what ToJSON wrote: transform, mesh for arbitrary meshes, type, load direction,
	/// fixed flags and load scale.
	/// </summary>
	public void FromJSON(Hashtable h)
	{
		transform.position = h.TryGetVec3("position", transform.position);
		transform.rotation = JSONExt.QuaternionJSON(h.TryGet("rotation", transform.rotation.ToJSON()));
		transform.localScale = h.TryGetVec3("scale", transform.localScale);
		// The mesh is rebuilt from vertices, normals, uv and a triangle index list, then handed to
		// SetMesh.
		if ((GeometryType)h.TryGetInt("geometryType", (int)geometryType) == GeometryType.Other) {
			Mesh mesh = new Mesh();
			mesh.vertices = JSONExt.Vector3ArrayJSON(h["vertices"]);
			mesh.normals = JSONExt.Vector3ArrayJSON(h["normals"]);
			mesh.uv = JSONExt.Vector2ArrayJSON(h["uv"]);
			mesh.SetIndices(JSONExt.IntArrayJSON(h["indices"]), MeshTopology.Triangles, 0);
			SetMesh(mesh);
		}
		// The type is set before LoadDirection and Fixed because its setter resets them to down
		// and all-ones for loads and supports. No UpdateModel runs here.
		PrimitiveType = (PrimitiveWidgetType)h.TryGetInt("primitiveType", (int)primitiveType);
		LoadDirection = h.TryGetVec3("loadDirection", LoadDirection);
		Fixed = h.TryGetVec3i("fixed", Fixed);
		LoadScale = h.TryGetFloat("loadScale", LoadScale);
	}
}
