using UnityEngine;

public static class RayExt {
	/// <summary>
	/// The point t units along the ray.
	/// </summary>
	public static Vector3 Evaluate(this Ray ray, float t) {
		return ray.origin + ray.direction * t;
	}
}
