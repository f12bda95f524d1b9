// Stand-in for the engine's player loop (UnityEngine), driven by the host: scenes registered by
// name and built by code, frames of Start, Update, OnGUI and coroutines, deferred destroys, time,
// level loading and the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: it registers scene builders and runs frames.</summary>
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Component> waiting;
		static string levelToLoad;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float time;
		}

		public static int frameCount { get; private set; }
		public static string loadedLevel { get; private set; }

		public static void Register(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Destroys the scene and builds the one registered under name, as a scene file loads.</summary>
		public static void Load(string name)
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			routines.Clear();
			waiting = new List<Component>();
			loadedLevel = name;
			scenes[name]();
			List<Component> built = waiting;
			waiting = null;
			built.ForEach(Wake);
		}

		/// <summary>A prefab is an asset: it leaves the scene and its components never wake.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			objects.Remove(go);
			waiting?.RemoveAll(c => c.gameObject == go);
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
			return go;
		}

		internal static void Wake(Component c)
		{
			if (waiting != null) {
				waiting.Add(c);
				return;
			}
			c.awake = true;
			Call(c, "Awake");
			if (!(c is Behaviour) || ((Behaviour)c).enabled) Call(c, "OnEnable");
		}

		public static void Frame()
		{
			frameCount++;
			List<Behaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();
			Func<Behaviour, bool> running = b => b.enabled && b.awake && !b.destroyed && b.gameObject.activeInHierarchy;
			foreach (Behaviour b in live.Where(b => !b.started).ToList())
				if (running(b)) {
					b.started = true;
					if (Call(b, "Start") is IEnumerator e) StartCoroutine((MonoBehaviour)b, e);
				}
			foreach (string message in new[] { "Update", "OnGUI" })
				foreach (Behaviour b in live)
					if (b.started && running(b)) Call(b, message);
			foreach (Routine r in routines.ToList())
				if (r.frame < frameCount && Time.time >= r.time - 1e-4f) Step(r);
			Input.EndFrame();
			while (toDestroy.Count > 0) {
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		internal static void LoadLevel(string name) { levelToLoad = name; }

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			o.destroyed = true;
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components) {
					c.destroyed = true;
					Call(c, "OnDestroy");
				}
				objects.Remove(go);
				go.transform.parentTransform?.children.Remove(go.transform);
			} else if (o is Component) {
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				Call(c, "OnDestroy");
			}
			routines.RemoveAll(r => r.owner.destroyed);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static void Step(Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			// Only WaitForSeconds delays a routine here; any other yielded value, a yielded
			// Coroutine included, resumes it on the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount;
			r.time = wait == null ? 0 : Time.time + wait.seconds;
		}

		/// <summary>Calls the parameterless method of that name, as the engine sends its messages.</summary>
		internal static object Call(Component c, string name)
		{
			MethodInfo m;
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			try {
				return m?.Invoke(c, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 second in this stub; Unity reports the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
		/// <summary>
		/// Time advances only with frames, 60 to a second, not with elapsed play time as in Unity.
		/// </summary>
		public static float time { get { return Player.frameCount / 60f; } }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Player.LoadLevel(name); }
		public static string loadedLevelName { get { return Player.loadedLevel; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed, writable 640x480; Unity's width and height are read-only and give the real
		/// screen size.
		/// </summary>
		public static int width = 640, height = 480;
	}

	public static class Input
	{
		static bool button, lastButton;

		public static Vector3 mousePosition { get; private set; }

		/// <summary>Set by the host: the mouse position in pixels and whether button 0 is held.</summary>
		public static void SetMouse(Vector3 position, bool held)
		{
			mousePosition = position;
			button = held;
		}

		/// <summary>
		/// Only button 0 is tracked; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && button && !lastButton; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && !button && lastButton; }
		internal static void EndFrame() { lastButton = button; }
	}
}
