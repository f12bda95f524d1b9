// Stand-in for the engine's devices and views (UnityEngine), kept plain: cameras, ray casts,
// meshes, renderers, textures kept in memory, colliders, particles, logging, preferences and
// resources. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Picks the first enabled camera on an active object, where the engine's Camera.main is
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Player.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }

		/// <summary>An orthographic view: the screen's centre is the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward); }
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Casts against the box colliders of active objects in the layer mask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = distance };
			foreach (GameObject go in Player.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)) {
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null) continue;
				Matrix4x4 toWorld = go.transform.localToWorldMatrix, toLocal = toWorld.inverse;
				Vector3 o = toLocal.MultiplyPoint(origin) - box.center, d = toLocal.MultiplyVector(direction);
				// near starts at 0, so a box that holds the origin is hit at distance 0, where the
				// engine's Raycast skips colliders the ray starts inside.
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3 && near <= far; i++) {
					float h = box.size[i] / 2;
					if (Math.Abs(d[i]) < 1e-9f) {
						if (Math.Abs(o[i]) > h) far = -1;
						continue;
					}
					float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				float dist = toWorld.MultiplyVector(d * near).magnitude;
				if (near <= far && dist <= hitInfo.distance) hitInfo = new RaycastHit { distance = dist, collider = box };
			}
			return hitInfo.collider != null;
		}
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI", "ViewCubeNGUI" };
		public static int NameToLayer(string name) { return name == "" ? -1 : Array.IndexOf(names, name); }
	}

	public enum MeshTopology { Triangles = 0, Lines = 3 }

	public class Mesh : Object
	{
		Vector3[] vertexArray = new Vector3[0];
		int[] indices = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds;

		public Vector3[] vertices {
			get { return vertexArray; }
			set {
				vertexArray = value;
				bounds = new Bounds(value.Length > 0 ? value[0] : Vector3.zero, Vector3.zero);
				foreach (Vector3 v in value) bounds.Encapsulate(v);
			}
		}

		public int[] triangles { get { return indices; } set { indices = value; } }
		public int[] GetIndices(int submesh) { return indices; }
		/// <summary>
		/// The topology and submesh are ignored and one index list serves every submesh, unlike the
		/// engine, which keeps indices and topology per submesh.
		/// </summary>
		public void SetIndices(int[] indices, MeshTopology topology, int submesh) { this.indices = indices; }
		public void MarkDynamic() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Returns the shared mesh itself, where the engine's MeshFilter.mesh gives this filter its
		/// own copy of a shared mesh.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		public Color color = Color.white;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Texture2D mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string name, Texture2D texture) { textures[name] = texture; }
		public Texture2D GetTexture(string name) { Texture2D t; textures.TryGetValue(name, out t); return t; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3 }
	public enum FilterMode { Point }
	public enum TextureWrapMode { Clamp = 1 }

	public class Texture2D : Object
	{
		Color[] pixels;
		public readonly int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			// The format and mipmap flag are ignored, so each pixel keeps a full colour, where an
			// engine Alpha8 texture keeps alpha alone.
			pixels = new Color[width * height];
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					pixels[x + i + (y + j) * width] = colors[i + j * blockWidth];
		}

		/// <summary>
		/// Coordinates outside the texture index the array directly instead of being clamped or
		/// wrapped as in the engine.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[x + y * width]; }
		public void Apply() { }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }
		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color color) { particleCount++; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}

	/// <summary>Kept in memory; read from and written on Save to one JSON file of the user's.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "TopOpt", "prefs.json"); } }

		static Dictionary<string, string> Values {
			get {
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}

		public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A text asset from Resources/NAME.txt beside the program, or null.</summary>
		public static Object Load(string name, Type type)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
			return File.Exists(path) ? new TextAsset { name = name, text = File.ReadAllText(path) } : null;
		}
	}
}
