/*
 * Draws wireframe debug shapes with Debug.DrawLine: a square patch of a plane with its normal, a
 * box between two corners, and a three-axis cross.
 */
using UnityEngine;

public static class DebugExt {
	public static void DrawPlane(Plane plane, Vector3 centerPosition, Color color, float duration = 0, float length = 10f) {
		// The helper axis is right unless the normal is nearly parallel to it, so the cross
		// product never collapses to zero; v is perpendicular to both, and with a unit normal it
		// has the same half-side length as u.
		Vector3 u = Vector3.Cross(plane.normal, Mathf.Abs(plane.normal.x) < 0.9f ? Vector3.right : Vector3.up).normalized * (length / 2);
		Vector3 v = Vector3.Cross(plane.normal, u);
		Vector3[] corners = { centerPosition + u + v, centerPosition - u + v, centerPosition - u - v, centerPosition + u - v };
		for (int i = 0; i < 4; i++) {
			Debug.DrawLine(corners[i], corners[(i + 1) % 4], color, duration);
		}
		Debug.DrawLine(centerPosition, centerPosition + plane.normal, color, duration);
	}

	public static void DrawBox(Vector3 from, Vector3 to, Color color, float duration = 0) {
		for (int i = 0; i < 8; i++) {
			// Bits 0, 1 and 2 of i pick from or to for x, y and z; each corner draws only to
			// neighbours with one more bit set, so each of the 12 edges is drawn once.
			Vector3 a = new Vector3((i & 1) == 0 ? from.x : to.x, (i & 2) == 0 ? from.y : to.y, (i & 4) == 0 ? from.z : to.z);
			for (int axis = 1; axis < 8; axis <<= 1) {
				if ((i & axis) == 0) {
					int j = i | axis;
					Debug.DrawLine(a, new Vector3((j & 1) == 0 ? from.x : to.x, (j & 2) == 0 ? from.y : to.y, (j & 4) == 0 ? from.z : to.z), color, duration);
				}
			}
		}
	}

	public static void DrawCross(Vector3 position, Color color, float size = 1, float duration = 0) {
		Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
		foreach (Vector3 axis in axes) {
			Debug.DrawLine(position - axis * (size / 2), position + axis * (size / 2), color, duration);
		}
	}
}
