// Stand-in for the 2D topology optimizer: a stress value in [0,1] per cell, row by row from the
// bottom, from the cells' passive voids alone.
public static class Solver2D
{
	/// <summary>
	/// For a cell that is not passive void, the share of its four neighbours that are passive void
	/// or outside the grid; 0 for passive void.
	/// </summary>
	public static float[] Solve(PassiveElements elements)
	{
		int width = elements.Width, height = elements.Height;
		float[] stress = new float[width * height];
		Vec2i[] steps = { new Vec2i(1, 0), new Vec2i(-1, 0), new Vec2i(0, 1), new Vec2i(0, -1) };
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				Vec2i cell = new Vec2i(x, y);
				if (elements.GetElement(cell) == PassiveElementType.PassiveVoid) continue;
				foreach (Vec2i step in steps) {
					Vec2i n = cell + step;
					if (!elements.isValid(n) || elements.GetElement(n) == PassiveElementType.PassiveVoid) stress[x + y * width] += 0.25f;
				}
			}
		}
		return stress;
	}
}
