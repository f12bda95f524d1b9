/*
 * Puts this object radius units from the target, placed by the inverse of the given rotation, with
 * its forward axis pointing at the target.
 */
using UnityEngine;

public class RotateAroundTarget : MonoBehaviour
{
	public Transform targetTransform;
	public float radius = 1;
	

	public void SetRotation(Quaternion quat)
	{
		transform.localRotation = Quaternion.Inverse(quat);

		Vector3 correctLoadDirectionJustBefore = Vector3.one*0.00000001f;
		transform.position = targetTransform.position + correctLoadDirectionJustBefore - Quaternion.Inverse(quat)*Vector3.forward*radius;
	}
}
