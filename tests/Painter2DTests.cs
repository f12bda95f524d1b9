/*
 * Tests the 2D painter scene through the example's text commands. Strokes are sent as press, drag
 * and release over cell centres. Each check reads the printed grid summary: the top row comes
 * first, '#' marks material and 'o' marks void, and the count of results follows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Painter2DTests
{
	/// <summary>
	/// One frame lets the scene's behaviours start before the canvas is looked up.
	/// </summary>
	static PainterCanvas Start2D()
	{
		Player.Load("Painter2D");
		Player.Frame();
		return World.Find<PainterCanvas>();
	}

	/// <summary>Mouse commands over the centre of cell (x, y).</summary>
	static string At(string command, int x, int y)
	{
		// Cells are 80 pixels wide from pixel 80, so cell (1, 2) gives "press 200 280".
		return command + " " + (120 + 80 * x) + " " + (120 + 80 * y);
	}

	static string Stroke(int x0, int y0, int x1, int y1)
	{
		return World.Run(At("press", x0, y0), At("drag", x1, y1), At("release", x1, y1));
	}

	[Fact]
	public void TheGameStartsWithASizedCanvasABorderAndAResult()
	{
		PainterCanvas canvas = Start2D();
		Material material = canvas.GetComponent<MeshRenderer>().material;
		// The 6x4 grid sits in an 8x4 texture, so the scale across is 6/8 = 0.75.
		Assert.Equal(new[] { 8, 4 }, new[] { material.mainTexture.width, material.mainTexture.height });
		Assert.Equal(new Vector2(0.75f, 1), material.mainTextureScale);
		// The ring of cells around the 6x4 grid.
		Mesh border = canvas.transform.GetChild(0).GetComponent<MeshFilter>().mesh;
		// An 8x6 block less the 6x4 grid leaves 24 ring cells, four vertices each.
		Assert.Equal(24 * 4, border.vertices.Length);
		Assert.Equal(new Vector3(-1, -1, 0), border.vertices[0]);
		Assert.Equal(new TileInfo(-1, -1, canvas.passiveBlock).GetUV(2), border.uv[2]);
		Assert.Equal(1, canvas.updates);
		Assert.Equal("......\n......\n......\n......\nresults 1\n", Host.Summary());
	}

	[Fact]
	public void LinesArePaintedWithAWidthAndKeepForcedAndVoidCells()
	{
		PainterCanvas canvas = Start2D();
		World.Find<GameController>().forcedMaterials.Add(new Vec2i(3, 1));
		// Cell (3, 1), added as forced, stays '.' while the rest of the stroke along row 1 is
		// painted.
		Assert.Equal("......\n......\n.##.##\n......\nresults 2\n", Stroke(1, 1, 5, 1));
		World.Run("click Void");
		Stroke(0, 3, 0, 3);
		World.Run("click Material");
		World.Find<GUIPaintHandler>().lineWidth = 3;
		// Width 3 paints x 0 to 2 and y 1 to 3 around (1, 2), keeping the void at (0, 3).
		Assert.Equal("o##...\n###...\n###.##\n......\nresults 4\n", Stroke(1, 2, 1, 2));
		// A stroke that changes nothing gives no new result.
		Assert.EndsWith("results 4\n", Stroke(1, 2, 1, 2));

		Vec2i point;
		// Cell 5 starts at pixel 480 and row 3 at 320, so (559, 399) still falls in cell (5, 3).
		// The four points below lie past the grid's edges at 80, 560 and 400.
		Assert.True(canvas.GetPoint(new Vector3(559, 399, 0), out point));
		Assert.Equal(new Vec2i(5, 3), point);
		foreach (Vector3 outside in new[] { new Vector3(600, 200, 0), new Vector3(200, 420, 0), new Vector3(60, 200, 0), new Vector3(200, 60, 0) }) {
			Assert.False(canvas.GetPoint(outside, out point));
		}
		Assert.True(canvas.GetPoint(new Vector3(60, 200, 0), out point, 1));
	}

	[Fact]
	public void ThinningAndThickeningWorkWithTheMouse()
	{
		Start2D();
		Assert.Equal("......\n......\n.####.\n......\nresults 2\n", Stroke(1, 1, 4, 1));
		World.Run("click Thin");
		Assert.Equal("......\n......\n.o###.\n......\nresults 3\n", Stroke(1, 1, 1, 1));
		World.Run("click Thick");
		Assert.Equal("......\n......\n.####.\n......\nresults 4\n", Stroke(1, 1, 1, 1));

		// Only material beside void goes with a particle; a stroke over no edge changes nothing.
		World.Run("click Void");
		Stroke(2, 2, 2, 2);
		World.Run("click Thin");
		Assert.Equal("......\n..o...\n.#o#o.\n......\nresults 6\n", Stroke(2, 1, 4, 1));
		Assert.Equal(1, World.Find<ParticleSystem>().particleCount);
		Assert.EndsWith("results 6\n", Stroke(0, 0, 0, 0));
	}

	[Fact]
	public void ResultsColourTheStressTextureAndCountUpdates()
	{
		PainterCanvas canvas = Start2D();
		Stroke(0, 0, 0, 0);
		World.Run("click Void");
		Stroke(1, 0, 1, 0);
		Texture2D stress = canvas.GetComponent<MeshRenderer>().material.GetTexture("_StressTex");
		// Cell (0,0) has two neighbours outside and one void; (1,1) one void below it.
		Assert.Equal(ColorExt.GetJetColor(0.75f), stress.GetPixel(0, 0));
		Assert.Equal(ColorExt.GetJetColor(0.25f), stress.GetPixel(1, 1));
		Assert.Equal(ColorExt.GetJetColor(0), stress.GetPixel(1, 0));
		// Three updates: the one at start and one for each stroke.
		Assert.Equal(3, canvas.updates);
		Assert.True(canvas.updateTimeTotal >= canvas.updateTime);

		float[] values = new float[24];
		// Values are indexed x times the grid height plus y, so index 1 * 4 + 2 is cell (1, 2).
		values[1 * 4 + 2] = 1;
		canvas.UpdateMainTexture(values);
		Texture2D overlay = canvas.GetComponent<MeshRenderer>().material.mainTexture;
		Assert.Equal(1, overlay.GetPixel(1, 2).a);
		// The texture is read row by row here, and only that one pixel is opaque.
		Assert.Equal(1, Enumerable.Range(0, 24).Sum(i => overlay.GetPixel(i % 6, i / 6).a));
	}
}
