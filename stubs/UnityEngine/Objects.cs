// Stand-in for the engine's object model (UnityEngine): objects, game objects, components,
// transforms and behaviours. The player loop that drives them is in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// False once destroyed, as the engine's objects are.
		public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }

		public static Object FindObjectOfType(Type type)
		{
			// Inactive objects are searched too, unlike the engine's FindObjectOfType, which skips
			// them.
			foreach (GameObject go in Player.objects.ToList())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		/// <summary>Every component of the type on an active object.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public static void Destroy(Object o)
		{
			if (o && !Player.toDestroy.Contains(o)) Player.toDestroy.Add(o);
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			clone.transform.localRotation = source.transform.rotation;
			foreach (var pair in map) {
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				// Every instance field is copied, private ones included, while arrays and
				// references outside the map are shared; the engine copies only serialized fields
				// and gives the clone its own arrays.
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			}
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) Player.Wake(c);
			return original is GameObject ? clone : map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform) {
				Transform t = Clone(child.gameObject, map).transform;
				t.parentTransform = go.transform;
				go.transform.children.Add(t);
				t.localPosition = child.localPosition;
				t.localRotation = child.localRotation;
			}
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.ContainsKey(o)) return map[o];
			if (value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		public override string ToString() { return name; }
	}

	public enum PrimitiveType { Sphere = 0, Cube = 3 }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Player.objects.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Player.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T GetComponentInChildren<T>() where T : Component
		{
			// Inactive children are searched too, where the engine's GetComponentInChildren finds
			// components on active objects only.
			T c = GetComponent<T>();
			foreach (Transform child in transform)
				if (c == null) c = child.gameObject.GetComponentInChildren<T>();
			return c;
		}

		public void SendMessage(string method)
		{
			foreach (Component c in components.ToList()) Player.Call(c, method);
		}

		/// <summary>
		/// Only the whole name matches, where the engine's GameObject.Find also takes a
		/// slash-separated path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			Mesh mesh = new Mesh();
			// The engine's primitives have finer meshes with normals and UVs; here the sphere is
			// an octahedron and the cube has eight shared corners, with no normals or UVs.
			if (type == PrimitiveType.Sphere) {
				// Six poles of a sphere of radius 0.5, joined in eight triangles.
				mesh.vertices = new[] { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, -Vector3.forward }.Select(v => v * 0.5f).ToArray();
				mesh.triangles = new[] { 0, 2, 4, 4, 2, 1, 1, 2, 5, 5, 2, 0, 0, 4, 3, 4, 1, 3, 1, 5, 3, 5, 0, 3 };
				go.AddComponent<SphereCollider>();
			} else {
				mesh.vertices = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)).ToArray();
				mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
				go.AddComponent<BoxCollider>();
			}
			go.AddComponent<MeshFilter>().mesh = mesh;
			go.AddComponent<MeshRenderer>();
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awake, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				// OnEnable and OnDisable are sent even when the game object is inactive, where the
				// engine sends them only while it is active.
				isEnabled = value;
				// As in a scene file, a component not yet awake gets no OnEnable or OnDisable.
				if (awake) Player.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				// The world position and rotation are kept.
				Vector3 p = position;
				Quaternion r = rotation;
				// Scale is not kept, where the engine's parent setter keeps the world scale as
				// well.
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Matrix4x4 localToWorldMatrix {
			get {
				Num.Matrix4x4 m = Num.Matrix4x4.CreateScale(localScale.N) * Num.Matrix4x4.CreateFromQuaternion(localRotation.N) * Num.Matrix4x4.CreateTranslation(localPosition.N);
				return new Matrix4x4(parentTransform == null ? m : m * parentTransform.localToWorldMatrix.m);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.localToWorldMatrix.MultiplyPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 InverseTransformPoint(Vector3 p) { return localToWorldMatrix.inverse.MultiplyPoint(p); }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
