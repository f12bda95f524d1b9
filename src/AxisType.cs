/// <summary>
/// The three coordinate axes, declared in x, y, z order.
/// </summary>
public enum AxisType
{
	X,
	Y,
	Z
}
