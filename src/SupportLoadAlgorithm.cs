using System.Collections.Generic;
using UnityEngine;

public static class SupportLoadAlgorithm
{
	/// <summary>
	/// The elements that carry the loads: one step from each load element along the axis of the
	/// load direction's largest component, in its sign. Each is kept once, if it lies inside the
	/// resolution and is not a load element itself.
	/// </summary>
	public static List<Vec3i> FindSupportingElements(List<Vec3i> points, Vector3 loadDirection, Vec3i resolution)
	{
		int axis = 0;
		for (int i = 1; i < 3; i++) {
			if (Mathf.Abs(loadDirection[i]) > Mathf.Abs(loadDirection[axis])) {
				axis = i;
			}
		}
		List<Vec3i> res = new List<Vec3i>();
		foreach (Vec3i point in points) {
			Vec3i next = point;
			next[axis] += loadDirection[axis] < 0 ? -1 : 1;
			if (next[axis] >= 0 && next[axis] < resolution[axis] && !points.Contains(next) && !res.Contains(next)) {
				res.Add(next);
			}
		}
		return res;
	}
}
