/// <summary>
/// The grid of passive elements that the player paints; every cell starts as None.
/// </summary>
public class PassiveElements
{
	/// <summary>
	/// Stored row by row: cell (x, y) is at x + y * Width, so on a 6-wide grid cell (2, 1) is index
	/// 8.
	/// </summary>
	PassiveElementType[] elements;

	public int Width { get; private set; }
	public int Height { get; private set; }
	public int Subdivisions { get; private set; }
	public int Ndopt { get; private set; }

	public PassiveElements(int width, int height, int subdivisions, int ndopt)
	{
		Width = width;
		Height = height;
		Subdivisions = subdivisions;
		Ndopt = ndopt;
		elements = new PassiveElementType[width * height];
	}

	public PassiveElementType GetElement(Vec2i p)
	{
		// No bounds check here; callers test positions with isValid first.
		return elements[p.x + p.y * Width];
	}

	public void SetElement(Vec2i p, PassiveElementType element)
	{
		elements[p.x + p.y * Width] = element;
	}

	public bool isValid(Vec2i p)
	{
		return p.x >= 0 && p.y >= 0 && p.x < Width && p.y < Height;
	}

	public bool IsEmpty()
	{
		// Also true for a grid with zero cells.
		return System.Array.TrueForAll(elements, e => e == PassiveElementType.None);
	}

	public void CopyTo(PassiveElements other)
	{
		// Copies into the other grid starting at index 0, so the other grid must hold at least as
		// many cells.
		elements.CopyTo(other.elements, 0);
	}
}
