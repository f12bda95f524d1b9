// Stand-in for the engine's math types (UnityEngine): vectors, quaternions, colours, bounds,
// matrices, planes and rays, with the engine's left-handed semantics. Arithmetic is handed to
// System.Numerics where it fits.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		/// <summary>
		/// The comparison is exact, where the engine's Vector2 equality holds within a small
		/// tolerance, as Vector3's does here.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }

		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : i == 2 ? z : throw new IndexOutOfRangeException(); }
			set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else throw new IndexOutOfRangeException(); }
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return N.Length(); } }
		public float sqrMagnitude { get { return N.LengthSquared(); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }

		public static float Dot(Vector3 a, Vector3 b) { return Num.Vector3.Dot(a.N, b.N); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(Num.Vector3.Cross(a.N, b.N)); }
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Num.Vector3.Min(a.N, b.N)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Num.Vector3.Max(a.N, b.N)); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		// Equal when closer than 1e-5, as in the engine.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return N.GetHashCode(); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		internal Quaternion(Num.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
		internal Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(Num.Quaternion.Inverse(q.N)); }
		public static Quaternion AngleAxis(float angle, Vector3 axis) { return new Quaternion(Num.Quaternion.CreateFromAxisAngle(axis.normalized.N, angle * Mathf.Deg2Rad)); }

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = from.normalized, b = to.normalized;
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f) {
				// Opposite directions: half a turn about any axis orthogonal to from.
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return new Quaternion(Num.Quaternion.Normalize(new Num.Quaternion(c.x, c.y, c.z, 1 + d)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.N * b.N); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(Num.Vector3.Transform(v.N, q.N)); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max, where the engine's
		/// Mathf.Clamp returns a value without throwing.
		/// </summary>
		public static float Clamp(float v, float min, float max) { return Math.Clamp(v, min, max); }
		public static float Clamp01(float v) { return Math.Clamp(v, 0f, 1f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		// Halves round to even, as in the engine.
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int NextPowerOfTwo(int v) { int p = 1; while (p < v) p <<= 1; return p; }
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get { return extents * 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public void Encapsulate(Vector3 p)
		{
			Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p);
			center = (lo + hi) * 0.5f;
			extents = (hi - lo) * 0.5f;
		}
	}

	/// <summary>Held as a System.Numerics matrix, which multiplies row vectors.</summary>
	public struct Matrix4x4
	{
		internal Num.Matrix4x4 m;
		internal Matrix4x4(Num.Matrix4x4 m) { this.m = m; }
		public Vector3 MultiplyPoint(Vector3 p) { return new Vector3(Num.Vector3.Transform(p.N, m)); }
		public Vector3 MultiplyVector(Vector3 v) { return new Vector3(Num.Vector3.TransformNormal(v.N, m)); }
		public Matrix4x4 inverse { get { Num.Matrix4x4 i; Num.Matrix4x4.Invert(m, out i); return new Matrix4x4(i); } }
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, normal);
			float ndot = -Vector3.Dot(ray.origin, normal) - distance;
			if (Math.Abs(vdot) < 1e-6f) {
				enter = 0;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
