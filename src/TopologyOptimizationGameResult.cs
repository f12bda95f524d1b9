using UnityEngine;

public class TopologyOptimizationGameResult
{
	public Color[] stressColor;

	/// <summary>
	/// Seconds the optimization took.
	/// </summary>
	public float time;
}
