/// <summary>
/// An enum of visualization kinds, declared with no members.
/// </summary>
public enum VisualizationType
{
}
