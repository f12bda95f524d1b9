/// <summary>
/// Bresenham's line from p0 to p1, with a width x width square of pixels at each step.
/// </summary>
public class LineSquarePainter<T> : LinePainter<T>
{
	public LineSquarePainter(SetPixel setPixel) : base(setPixel)
	{
	}

	public override bool DrawLine(Vec2i p0, Vec2i p1, int width, T element)
	{
		bool changed = false;
		int dx = System.Math.Abs(p1.x - p0.x), dy = -System.Math.Abs(p1.y - p0.y);
		int sx = p0.x < p1.x ? 1 : -1, sy = p0.y < p1.y ? 1 : -1;
		int err = dx + dy;
		int from = -(width / 2);
		while (true) {
			for (int i = from; i < from + width; i++) {
				for (int j = from; j < from + width; j++) {
					changed |= setPixel(p0 + new Vec2i(i, j), element);
				}
			}
			if (p0.x == p1.x && p0.y == p1.y) {
				return changed;
			}
			int e2 = 2 * err;
			if (e2 >= dy) {
				err += dy;
				p0.x += sx;
			}
			if (e2 <= dx) {
				err += dx;
				p0.y += sy;
			}
		}
	}
}
