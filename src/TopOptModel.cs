/// <summary>
/// The 2D model: a width by height passive-element grid with one subdivision.
/// </summary>
public class TopOptModel
{
	public PassiveElements PassiveElements { get; private set; }

	public TopOptModel(int width, int height)
	{
		PassiveElements = new PassiveElements(width, height, 1, width * height);
	}
}
