/// <summary>
/// What a 3D passive element marks: void, material or override material.
/// </summary>
public enum PassiveElementType3D
{
	Void,
	Material,
	OverrideMaterial
}
