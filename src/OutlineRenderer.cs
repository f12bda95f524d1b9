/*
 * Adds a child named "Outline" that draws the same mesh as its parent with a separate material. It
 * is placed with identity local position, rotation and scale, so it lines up exactly with the
 * parent.
 */
using UnityEngine;

public class OutlineRenderer : MonoBehaviour
{
	public Material material;

	private void Start()
	{
		GameObject outline = new GameObject("Outline");
		outline.transform.parent = transform;
		outline.transform.localPosition = Vector3.zero;
		outline.transform.localScale = Vector3.one;
		outline.transform.localRotation = Quaternion.identity;
		// The mesh is looked up once, in Start, so later replacing the parent's sharedMesh does
		// not reach the outline.
		outline.AddComponent<MeshFilter>().sharedMesh = GetComponent<MeshFilter>().sharedMesh;
		outline.AddComponent<MeshRenderer>().material = material;
	}
}
