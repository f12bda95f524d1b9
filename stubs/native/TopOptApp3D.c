/* Stand-in for the native optimizer library TopOptApp3D: keeps the parameters it is sent. */
#include <stdio.h>

static float caps, needle, minAngle;
static int interpolation;

int setMeshOptimizationParameters(float capsThreshold, float needleThreshold, float minAngleThreshold)
{
	caps = capsThreshold;
	needle = needleThreshold;
	minAngle = minAngleThreshold;
	fprintf(stderr, "setMeshOptimizationParameters %g %g %g\n", caps, needle, minAngle);
	return 0;
}

int setMCInterpolation(int value)
{
	interpolation = value;
	fprintf(stderr, "setMCInterpolation %d\n", interpolation);
	return 0;
}
