using UnityEngine;

/// <summary>
/// All three bodies are empty, so calls have no effect in any build.
/// </summary>
public static class DebugExt {
	public static void DrawPlane(Plane plane, Vector3 centerPosition, Color color, float duration = 0, float length = 10f) {
	}

	public static void DrawBox(Vector3 from, Vector3 to, Color color, float duration = 0) {
	}

	public static void DrawCross(Vector3 position, Color color, float size = 1, float duration = 0) {
	}
}
