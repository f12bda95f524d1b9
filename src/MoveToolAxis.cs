/*
 * Describes one handle of the move tool: which world axis it stands for and a tangent vector.
 */
using UnityEngine;

public class MoveToolAxis : MonoBehaviour
{
	public AxisType axis;

	public GameObject child;

	public Vector3 tangentAxis = Vector3.up;

	public Vector3 getWorldAxis()
	{
		// Any value other than X or Y maps to the world forward axis.
		switch (axis)
		{
		case AxisType.X:
			return Vector3.right;
		case AxisType.Y:
			return Vector3.up;
		default:
			return Vector3.forward;
		}
	}

	public Vector3 getWorldAxisRotated()
	{
		// Rotates Vector3.left by this handle's rotation, so the result follows the object's
		// orientation rather than the axis field.
		return transform.rotation * Vector3.left;
	}

	public Vector3 getWorldTangentAxis()
	{
		// Returned as set in the inspector, without applying the transform's rotation.
		return tangentAxis;
	}
}
