using UnityEngine;

/// <summary>
/// Tests whether points lie inside this object's mesh.
/// </summary>
public class AdvancedRaycaster : MonoBehaviour
{
	/// <summary>
	/// True when the segment from point to outsidePoint crosses the mesh's triangles, in world
	/// space, an odd number of times.
	/// </summary>
	public bool IsPointInsideMesh(Vector3 point, Vector3 outsidePoint)
	{
		Mesh mesh = GetComponent<MeshFilter>().sharedMesh;
		Matrix4x4 toWorld = transform.localToWorldMatrix;
		Vector3[] vertices = mesh.vertices;
		int[] indices = mesh.GetIndices(0);
		// The far end is nudged off the grid's diagonals, so that the segment does not run through
		// an edge shared by two triangles and count twice.
		Vector3 dir = outsidePoint + new Vector3(0.0123f, 0.0371f, 0.0517f) - point;
		int crossings = 0;
		for (int i = 0; i + 2 < indices.Length; i += 3) {
			Vector3 a = toWorld.MultiplyPoint(vertices[indices[i]]);
			Vector3 e1 = toWorld.MultiplyPoint(vertices[indices[i + 1]]) - a;
			Vector3 e2 = toWorld.MultiplyPoint(vertices[indices[i + 2]]) - a;
			// Moller-Trumbore: the crossing lies at t along the segment, inside the triangle.
			Vector3 p = Vector3.Cross(dir, e2);
			float det = Vector3.Dot(e1, p);
			if (Mathf.Abs(det) < 1e-9f) {
				continue;
			}
			Vector3 s = point - a;
			float u = Vector3.Dot(s, p) / det;
			Vector3 q = Vector3.Cross(s, e1);
			float v = Vector3.Dot(dir, q) / det;
			float t = Vector3.Dot(e2, q) / det;
			if (u >= 0 && v >= 0 && u + v <= 1 && t >= 0 && t <= 1) {
				crossings++;
			}
		}
		return crossings % 2 == 1;
	}
}
