/*
 * Describes which of a void cell's eight neighbours on a PassiveElements grid are not void, and
 * maps that pattern to UV coordinates in a texture split into a 4 by 4 grid of tiles. The
 * constructor sets isTile false for non-void cells inside the grid and for cells with no non-void
 * neighbour. GetUV then picks one tile for the pattern and returns the corner for a given vertex.
 */
using UnityEngine;

public class TileInfo
{
	public bool North;
	public bool NorthEast;
	public bool East;
	public bool SouthEast;
	public bool South;
	public bool SouthWest;
	public bool West;
	public bool NorthWest;

	public bool isTile;

	private PassiveElements 	passiveBlock;

	public TileInfo(int x, int y, PassiveElements passiveBlock)
	{
		this.passiveBlock = passiveBlock;

		isTile = true;
		// Positions off the grid skip this test, so a cell just outside the grid can still be a
		// tile when it borders material.
		if(x >= 0 && y >= 0 && x < passiveBlock.Width && y < passiveBlock.Height)
		{
			if(passiveBlock.GetElement(new Vec2i(x, y)) != PassiveElementType.PassiveVoid)
			{
				isTile = false;
				return;
			}
		}

		North 		= IsNotPassiveVoid(x, y + 1);
		NorthEast 	= IsNotPassiveVoid(x + 1, y + 1);
		East 		= IsNotPassiveVoid(x + 1, y);
		SouthEast 	= IsNotPassiveVoid(x + 1, y - 1);
		South 		= IsNotPassiveVoid(x, y - 1);
		SouthWest 	= IsNotPassiveVoid(x - 1, y - 1);
		West 		= IsNotPassiveVoid(x - 1, y);
		NorthWest 	= IsNotPassiveVoid(x - 1, y + 1);

		if(!North && !NorthEast && !East && !SouthEast && !South && !SouthWest && !West && !NorthWest)
		{
			isTile = false;
		}
	}

	private bool IsNotPassiveVoid(int x, int y)
	{
		// Anything off the grid counts as void.
		if(x < 0 || y < 0 || x >= passiveBlock.Width || y >= passiveBlock.Height) return false;

		return passiveBlock.GetElement(new Vec2i(x, y)) != PassiveElementType.PassiveVoid;
	}

	public Vector2 GetUV (int vertexId)
	{
		// isTile is reset here and cleared only in the final branch, so after a call it reflects
		// the last GetUV.
		isTile = true;

		Vector2 textureIndex;
		// The filler tile is offset by 0.01 and spans 0.23 instead of 0.25, so its vertex 3 gets x
		// = 1.01/4 + 0.23 = 0.4825, inside the 0.25..0.5 cell.
		Vector2 filler = new Vector2(1.01f, 3.01f);

		// Any side neighbour gives the filler; with diagonals only, two diagonals that share a
		// side also give the filler, and otherwise a corner tile is chosen.
		if(North ||
			South ||
			East ||
			West
			)
		{
			textureIndex = filler;
		}
		else if(NorthEast)
		{
			if(SouthEast || NorthWest)
			{
				textureIndex = filler;
			}
			else
			{
				textureIndex = new Vector2(0, 0);
			}
		}
		else if(SouthWest)
		{
			if(SouthEast || NorthWest)
			{
				textureIndex = filler;
			}
			else
			{
				textureIndex = new Vector2(3, 3);
			}
		}
		else if(NorthWest)
		{
			textureIndex = new Vector2(3, 0);
		}
		else if (SouthEast)
		{
			textureIndex = new Vector2(0, 3);
		}
		else
		{
			textureIndex = new Vector2(0, 0);
			isTile = false;
		}

		bool isFiller = textureIndex == filler;
		float result_x = textureIndex.x / 4f;
		float result_y = textureIndex.y / 4f;

		// Ids 0 to 3 give (x, y), (x, y+s), (x+s, y+s), (x+s, y); for example, tile (3, 0) at
		// vertex 2 gives (1.0, 0.25).
		if(vertexId == 1 || vertexId == 2)
		{
			result_y += isFiller ? .23f : .25f;
		}

		if(vertexId >= 2)
		{
			result_x += isFiller ? .23f : .25f;
		}

		return new Vector2(result_x, result_y);
	}

	public override string ToString ()
	{
		return " North "+North+" NorthEast "+NorthEast+" East "+East+" SouthEast "+SouthEast+" South "+South+" SouthWest "+SouthWest+" West "+West+" NorthWest "+NorthWest+" isTile "+isTile;
	}
}
