/*
 * Sends the interpolation field to TopOptimizer3D whenever it changes; the starting value of 1 is
 * taken as already sent.
 */
using UnityEngine;

public class SetMCInterpolation : MonoBehaviour
{
	public int interpolation = 1;
	
	int usedInterpolation = 1;
	
	void Update()
	{
		if (usedInterpolation != interpolation) {
			usedInterpolation = interpolation;
			TopOptimizer3D.setMCInterpolation(interpolation);
		}
	}
}
