using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The border tiles around the passive voids and the canvas, as one mesh on a child object.
/// </summary>
public class CanvasBorder : MonoBehaviour
{
	MeshFilter border;

	/// <summary>
	/// One quad for each cell, the ring around the grid included, whose TileInfo is a tile.
	/// </summary>
	public void DoStart()
	{
		PainterCanvas canvas = GetComponent<PainterCanvas>();
		if (!border) {
			GameObject go = new GameObject("Border");
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			border = go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
		}
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		for (int x = -1; x <= canvas.Width; x++) {
			for (int y = -1; y <= canvas.Height; y++) {
				TileInfo tile = new TileInfo(x, y, canvas.passiveBlock);
				if (!tile.isTile) {
					continue;
				}
				int first = vertices.Count;
				vertices.Add(new Vector3(x, y, 0));
				vertices.Add(new Vector3(x, y + 1, 0));
				vertices.Add(new Vector3(x + 1, y + 1, 0));
				vertices.Add(new Vector3(x + 1, y, 0));
				for (int i = 0; i < 4; i++) {
					uv.Add(tile.GetUV(i));
				}
				triangles.AddRange(new[] { first, first + 1, first + 2, first, first + 2, first + 3 });
			}
		}
		Mesh mesh = new Mesh();
		mesh.name = "Border";
		mesh.vertices = vertices.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		border.mesh = mesh;
	}
}
