/// <summary>
/// The roles a primitive widget can fill in the 3D model.
/// </summary>
public enum PrimitiveWidgetType
{
	Void,
	Load,
	Support,
	PassiveElemMat,
	PassiveElemVoid
}
