/*
 * Sends the three mesh-quality thresholds, as set in the inspector, to the native TopOptApp3D
 * library once, when the component starts. Changes made to the fields later are not sent.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class MeshOptimizationParameters : MonoBehaviour
{
	public float capsThreshold = 0.9f;

	public float needleThreshold = 0.05f;

	public float minAngleThreshold = 0.99f;

	[DllImport("TopOptApp3D")]
	private static extern int setMeshOptimizationParameters(float capsThreshold, float needleThreshold, float minAngleThreshold);

	private void Start()
	{
		setMeshOptimizationParameters(capsThreshold, needleThreshold, minAngleThreshold);
	}
}
