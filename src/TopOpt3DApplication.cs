/*
 * Owns the 3D voxel model, created on Awake at 20 by 10 by 10, the list of primitive widgets and
 * the current input state. The state is one Behaviour on this object, and only the current one is
 * kept enabled. Start selects NullState3D. Each switch disables the previous state before enabling
 * the next, so the enabled flags track the current state. Save and Load turn the resolution and
 * the primitives to and from JSON text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 3D program: the model, the primitives that fill it, the input states (components on this
/// object, one enabled at a time) and saving and opening.
/// </summary>
public class TopOpt3DApplication : MonoBehaviour
{
	public Color loadColor = Color.red;
	public Color supportColor = Color.blue;
	public Color passiveElemMatColor = Color.gray;
	public Color passiveElemVoidColor = Color.black;
	public Color voidColor = Color.white;

	TopOpt3DModel model;
	/// <summary>
	/// Null until Start. Every type passed to SetInputState must exist as a component on this
	/// object.
	/// </summary>
	Behaviour inputState;
	public List<PrimitiveWidget> primitives = new List<PrimitiveWidget>();

	void Awake()
	{
		model = new TopOpt3DModel(new Vec3i(20, 10, 10));
	}

	void Start()
	{
		SetInputState(typeof(NullState3D));
	}

	public TopOpt3DModel GetModel()
	{
		return model;
	}

	public Behaviour GetInputState()
	{
		return inputState;
	}

	public void SetInputState(Type t)
	{
		if (inputState) {
			inputState.enabled = false;
		}
		inputState = (Behaviour)GetComponent(t);
		inputState.enabled = true;
	}

	public void ToggleInputState(Type t)
	{
		// Clicking Config while ConfigState3D is active returns to NullState3D; otherwise the app
		// switches to the requested state.
		SetInputState(inputState && inputState.GetType() == t ? typeof(NullState3D) : t);
	}

	public Load3DWidget CreateLoadWidget(Vector3 load, Vec3i position)
	{
		Load3DWidget widget = new GameObject("Load").AddComponent<Load3DWidget>();
		widget.model = model;
		widget.SetLoad(new Load3D(position, load));
		return widget;
	}

	public Support3DWidget CreateSupportWidget(Vec3i fixedSupport, Vec3i position)
	{
		Support3DWidget widget = new GameObject("Support").AddComponent<Support3DWidget>();
		widget.Model = model;
		widget.SetSupport(new Support3D(position, fixedSupport));
		return widget;
	}

	public PassiveElementWidget CreatePassiveElementWidget(Vec3i position, PassiveElementType3D material)
	{
		PassiveElementWidget widget = new GameObject("PassiveElement").AddComponent<PassiveElementWidget>();
		widget.model = model;
		widget.SetPassiveElement3D(new PassiveElement3D { position = position, material = material });
		return widget;
	}

	public PrimitiveWidget CreatePrimitiveWidget(GeometryType geometryType)
	{
		// Only Sphere gives a sphere mesh; Cube and Other both give a cube.
		GameObject go = GameObject.CreatePrimitive(geometryType == GeometryType.Sphere ? PrimitiveType.Sphere : PrimitiveType.Cube);
		PrimitiveWidget widget = go.AddComponent<PrimitiveWidget>();
		widget.geometryType = geometryType;
		// Only primitive widgets join this list. The load, support and passive-element widgets
		// made above do not, so Save covers only primitives.
		primitives.Add(widget);
		return widget;
	}

	/// <summary>
	/// The model as JSON text: its resolution and every primitive.
	/// </summary>
	public string Save()
	{
		ArrayList list = new ArrayList();
		foreach (PrimitiveWidget primitive in primitives) {
			list.Add(primitive.ToJSON());
		}
		Hashtable h = new Hashtable();
		h["resolution"] = model.ModelResolution.ToJSON();
		h["primitives"] = list;
		return MiniJSON.jsonEncode(h);
	}

	/// <summary>
	/// Replaces all primitives by those of the text that Save wrote. Text that is not a JSON
	/// object leaves the model as it was.
	/// </summary>
	public void Load(string text)
	{
		// A failed parse, or JSON that is an array or a plain value, is not a Hashtable and gives
		// null.
		Hashtable h = MiniJSON.jsonDecode(text) as Hashtable;
		if (h == null) {
			Debug.LogError("Cannot load model: not a JSON object");
			return;
		}
		// The old widgets are destroyed and the list is cleared before the new ones are made, so
		// the list never mixes old and loaded primitives.
		foreach (PrimitiveWidget primitive in primitives) {
			Destroy(primitive.gameObject);
		}
		primitives.Clear();
		// A missing "resolution" keeps the current resolution, and a missing "primitives" leaves
		// the model with none. A missing "geometryType" defaults to 0, which is Cube.
		model.ModelResolution = h.TryGetVec3i("resolution", model.ModelResolution);
		foreach (object o in (h.TryGet("primitives", new ArrayList()) as ArrayList)) {
			Hashtable ph = (Hashtable)o;
			PrimitiveWidget primitive = CreatePrimitiveWidget((GeometryType)ph.TryGetInt("geometryType", 0));
			primitive.FromJSON(ph);
			// The resolution is set before this loop, so each UpdateModel call runs with the
			// loaded resolution.
			primitive.UpdateModel(() => { });
		}
	}

	public void ShowLoadDialog()
	{
		// LoadSaveState3D.panel is static and must hold the file panel before either dialog opens.
		SetInputState(typeof(LoadSaveState3D));
		LoadSaveState3D.panel.ShowLoadDialog();
	}

	public void ShowSaveDialog()
	{
		SetInputState(typeof(LoadSaveState3D));
		LoadSaveState3D.panel.ShowSaveDialog(model.name);
	}
}
