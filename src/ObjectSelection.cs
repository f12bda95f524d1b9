using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class ObjectSelection : MonoBehaviour
{
	private TopOpt3DApplication app;

	private void Start()
	{
		app = (TopOpt3DApplication)Object.FindObjectOfType(typeof(TopOpt3DApplication));
	}

	public void UpdateMesh()
	{
		MeshFilter meshFilter = GetComponent<MeshFilter>();
		Mesh mesh = meshFilter.sharedMesh;
		// The mesh is created on first use and reused afterwards.
		if (mesh == null)
		{
			mesh = new Mesh();
			mesh.name = "SelectionMesh";
			mesh.MarkDynamic();
			meshFilter.mesh = mesh;
		}
		PrimitiveWidget primitiveWidget = transform.parent.GetComponent<PrimitiveWidget>();
		Vector3[] boundingBoxVertices = primitiveWidget.GetBoundingBoxVertices();
		mesh.vertices = boundingBoxVertices;
		// Twelve box edges as index pairs: the 0-3 loop, then 0-4 to 3-7, then the 4-7 loop; eight
		// vertices in that order are assumed.
		int[] indices =
		{
			0, 1, 1, 2, 2, 3, 3, 0,
			0, 4, 1, 5, 2, 6, 3, 7,
			4, 5, 5, 6, 6, 7, 7, 4
		};
		mesh.SetIndices(indices, MeshTopology.Lines, 0);
	}
}
