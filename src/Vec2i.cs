/// <summary>
/// A cell of the 2D grid.
/// </summary>
public struct Vec2i
{
	public int x, y;

	public Vec2i(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public static Vec2i operator +(Vec2i a, Vec2i b)
	{
		return new Vec2i(a.x + b.x, a.y + b.y);
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ")";
	}
}
