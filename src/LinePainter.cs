/// <summary>
/// Draws lines of elements through a pixel setter.
/// </summary>
public abstract class LinePainter<T>
{
	public delegate bool SetPixel(Vec2i point, T element);

	protected SetPixel setPixel;

	protected LinePainter(SetPixel setPixel)
	{
		this.setPixel = setPixel;
	}

	/// <summary>
	/// True if any pixel changed.
	/// </summary>
	public abstract bool DrawLine(Vec2i p0, Vec2i p1, int width, T element);
}
