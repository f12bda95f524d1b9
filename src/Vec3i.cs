/// <summary>
/// A whole-numbered 3D position or size, such as a voxel cell or a model resolution.
/// </summary>
public struct Vec3i
{
	public int x, y, z;

	public static readonly Vec3i zero = new Vec3i(0, 0, 0);
	public static readonly Vec3i one = new Vec3i(1, 1, 1);

	public Vec3i(int x, int y, int z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public int this[int i] {
		get { return i == 0 ? x : i == 1 ? y : i == 2 ? z : throw new System.IndexOutOfRangeException(); }
		set {
			if (i == 0) x = value;
			else if (i == 1) y = value;
			else if (i == 2) z = value;
			else throw new System.IndexOutOfRangeException();
		}
	}

	public static Vec3i operator -(Vec3i a, Vec3i b)
	{
		return new Vec3i(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ", " + z + ")";
	}
}
