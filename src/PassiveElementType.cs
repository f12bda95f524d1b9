/// <summary>
/// What a cell of the 2D grid holds; None is a cell the optimizer decides.
/// </summary>
public enum PassiveElementType
{
	None,
	PassiveMaterial,
	PassiveVoid
}
