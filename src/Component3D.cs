/// <summary>
/// A part of the 3D model that sits at one voxel cell.
/// </summary>
public abstract class Component3D : System.ICloneable
{
	public abstract Vec3i Position { get; set; }

	public abstract object Clone();
}
