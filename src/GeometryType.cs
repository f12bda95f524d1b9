/// <summary>
/// Primitive shapes; CreatePrimitiveWidget builds Other as a cube.
/// </summary>
public enum GeometryType
{
	Cube,
	Sphere,
	Other
}
