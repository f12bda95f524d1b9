using UnityEngine;

public class OutlineRenderer : MonoBehaviour
{
	public Material material;

	private void Start()
	{
		GameObject gameObject = new GameObject("Outline");
		// Identity local transform makes the child follow this object exactly.
		gameObject.transform.parent = transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.AddComponent<MeshFilter>().sharedMesh = GetComponent<MeshFilter>().sharedMesh;
		gameObject.AddComponent<MeshRenderer>().material = material;
	}
}
