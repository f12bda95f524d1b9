/*
 * Exposes setMCInterpolation from the native TopOptApp3D library through P/Invoke.
 */
using System.Runtime.InteropServices;

public static class TopOptimizer3D
{
	[DllImport("TopOptApp3D")]
	public static extern int setMCInterpolation(int interpolation);
}
