using UnityEngine;

/// <summary>
/// Point-in-collider tests in the object's local space; the boundary counts as inside.
/// </summary>
public static class CollisionTest
{
	public static bool IsPointInCube(BoxCollider box, Transform transform, Vector3 point)
	{
		Vector3 local = transform.InverseTransformPoint(point) - box.center;
		for (int i = 0; i < 3; i++) {
			if (Mathf.Abs(local[i]) > box.size[i] / 2 + 1e-5f) {
				return false;
			}
		}
		return true;
	}

	public static bool IsPointInSphere(SphereCollider sphere, Transform transform, Vector3 point)
	{
		Vector3 local = transform.InverseTransformPoint(point) - sphere.center;
		return local.magnitude <= sphere.radius + 1e-5f;
	}
}
