/*
 * Adds helpers to Plane for intersecting a ray with it and for expressing a point on it as 2D
 * coordinates along a unit tangent and the axis perpendicular to it. The ray overload of
 * ProjectToPlane intersects first and passes the hit to the point overload.
 */
using UnityEngine;

public static class PlaneExt {
	public static bool RaycastToPoint(this Plane plane, Ray ray, out Vector3 point) {
		float enter;
		// Plane.Raycast is false for rays parallel to the plane or pointing away from it, and
		// point is then zero.
		if(plane.Raycast(ray, out enter)) {
			point = ray.Evaluate(enter);
			return true;
		}
		point = Vector3.zero;
		return false;
	}

	public static bool ProjectToPlane(this Plane plane, Vector3 planeCenter, Vector3 tangent, Ray ray, out Vector2 point) {
		Vector3 rayPoint = Vector3.zero;
		point = Vector2.zero;
		if(RaycastToPoint(plane, ray, out rayPoint)) {
			return ProjectToPlane(plane, planeCenter, tangent, rayPoint, out point);
		}
		return false;
	}

	public static bool ProjectToPlane(this Plane plane, Vector3 planeCenter, Vector3 tangent, Vector3 pointOnPlane, out Vector2 point) {
		Vector3 relativePoint = pointOnPlane - planeCenter;
		point = Vector2.zero;
		// These checks run only in debug builds, and each failure logs an error and returns false
		// with point at zero.
		if(Debug.isDebugBuild) {
			float dot = Vector3.Dot(plane.normal, tangent);
			if(dot > 0.01) {
				Debug.LogError("Tangent is not orthogonale to normal direction");
				return false;
			}
			if(Mathf.Abs(tangent.magnitude - 1f) > 0.01f) {
				Debug.LogError("Tangent-vector is not normalized");
				return false;
			}
			if(relativePoint != Vector3.zero) {
				dot = Vector3.Dot(relativePoint, plane.normal);
				if(dot > 0.01) {
					Debug.LogError("Tangent is not orthogonale to normal direction");
					return false;
				}
			}
		}

		// The plane centre itself maps to (0, 0).
		if(relativePoint == Vector3.zero) {
			return true;
		}
		// The result is a distance along each axis, so a point 3 units along the tangent gives (3,0).
		Vector3 p2n = Vector3.Cross(plane.normal, tangent).normalized;
		point.x = Vector3.Dot(relativePoint, tangent);
		point.y = Vector3.Dot(relativePoint, p2n);

		return true;
	}

	public static Vector3 GetPosition(this Plane plane) {
		// Unity planes satisfy dot(normal, p) + distance = 0, so -normal*distance is the point of
		// the plane nearest the origin.
		return -plane.normal * plane.distance;
	}
}
