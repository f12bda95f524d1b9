/*
 * Grows or shrinks passive material at its edges while the left mouse button is held. At mouse
 * down it snapshots the grid, and every edge test during the stroke reads that snapshot, so cells
 * changed earlier in the same stroke do not count as edges and a drag changes each cell at most
 * once. A cell flips only if one of its four neighbours in the snapshot differs from it. Writes go
 * through the supplied setPixel, and a stroke that changed anything is marked final on mouse up.
 */
using UnityEngine;

public class ThinThickTool {

	private PainterCanvas 		painterCanvas;
	private PassiveElements 	passiveBlock;
	private PassiveElements 	passiveBlockCopy;
	private GameController      gameController;

	public  bool                Thickening;
	private GUIPaintHandler     guiPaintHandler;
	private LinePainter<PassiveElementType>.SetPixel setPixel;
	private bool                strokeModifiedCanvas;


	public ThinThickTool(PainterCanvas painterCanvas, GameController gameController, GUIPaintHandler guiPaintHandler, LinePainter<PassiveElementType>.SetPixel setPixel) {
		this.guiPaintHandler = guiPaintHandler;
		this.gameController = gameController;
		this.painterCanvas = painterCanvas;
		this.setPixel = setPixel;
		passiveBlock = painterCanvas.passiveBlock;
		// The snapshot buffer is allocated once with passiveBlock's dimensions and refilled at
		// each mouse down.
		passiveBlockCopy = new PassiveElements(passiveBlock.Width, passiveBlock.Height, passiveBlock.Subdivisions, passiveBlock.Ndopt);
	}

	public void Update() {
		Vector3 mousePos = Input.mousePosition;

		if(Input.GetMouseButtonDown(0)) {
			passiveBlock.CopyTo(passiveBlockCopy);
			strokeModifiedCanvas = false;
		}

		PassiveElementType element = Thickening ? PassiveElementType.PassiveMaterial : PassiveElementType.PassiveVoid;
		Vec2i unflippedPoint;
		if(Input.GetMouseButton(0) && painterCanvas.GetPoint (mousePos, out unflippedPoint)) {
			// With radius 0 the loops visit only the cell under the cursor; for larger radii
			// isNeighbour limits them to a plus shape.
			int radius = 0;
			for(int i = -radius; i <= radius; i++) {
				for(int j = -radius; j <= radius; j++) {
					Vec2i currentPos = unflippedPoint + new Vec2i(i, j);
					bool isNeighbour = j == 0 || i == 0;
					bool inBounds = currentPos.x >= 0 && currentPos.x < (painterCanvas.Width) && currentPos.y >= 0 && currentPos.y < (painterCanvas.Height);

					if (isNeighbour && inBounds)
					{
						PassiveElementType curElement = passiveBlockCopy.GetElement(currentPos);
						// Thickening looks only at void cells, and thinning only at material
						// cells.
						if ((Thickening && curElement == PassiveElementType.PassiveVoid) || (!Thickening && curElement == PassiveElementType.PassiveMaterial)) {
							PassiveElementType[] neighbours = {
								GetElement(currentPos + new Vec2i(0, 1)),
								GetElement(currentPos + new Vec2i(0, -1)),
								GetElement(currentPos + new Vec2i(-1, 0)),
								GetElement(currentPos + new Vec2i(1, 0))
							};
							bool modifiedCanvas = false;
							// The first differing neighbour decides; the live-grid check skips a
							// cell already set this stroke, and the loop breaks either way.
							foreach(PassiveElementType n in neighbours) {
								if (n != curElement) {
									if (passiveBlock.GetElement(currentPos) != n) {
										// While thickening the cell itself is void, so a void
										// neighbour only occurs while thinning, and particles mark
										// material being removed.
										if (n == PassiveElementType.PassiveVoid)
											DestroyParticleSystem.instance.AddParticle(currentPos);
										setPixel(currentPos, element);
										modifiedCanvas = true;
										strokeModifiedCanvas = true;
									}
									break;
								}
							}
							if (modifiedCanvas) {
								guiPaintHandler.UpdateMaterial();
								painterCanvas.Apply();
							}
						}
					}
				}
			}
		}

		// Only strokes that changed the canvas are recorded as a final action.
		if(Input.GetMouseButtonUp(0) && strokeModifiedCanvas) {
			strokeModifiedCanvas = false;
			guiPaintHandler.MarkLastActionFinal();
		}
	}

	/// <summary>
	/// Cells off the grid read as the same type the tool is replacing, so the grid border never
	/// counts as an edge and cannot start growth or erosion.
	/// </summary>
	private PassiveElementType GetElement(Vec2i elemPos) {
		if (!passiveBlockCopy.isValid(elemPos)) {
			return Thickening ? PassiveElementType.PassiveVoid : PassiveElementType.PassiveMaterial;
		} else {
			return passiveBlockCopy.GetElement(elemPos);
		}
	}

}
