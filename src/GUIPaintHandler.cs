using UnityEngine;

/// <summary>
/// Paints the canvas with the mouse: lines of the chosen element, or the thin/thick tool.
/// </summary>
public class GUIPaintHandler : MonoBehaviour
{
	public PainterCanvas painterCanvas;
	public GameController gameController;
	public bool thinThick;
	public bool thickening;
	public PassiveElementType element = PassiveElementType.PassiveMaterial;
	public int lineWidth = 1;

	ThinThickTool thinThickTool;
	Vec2i lastPoint;
	bool drawing;
	bool materialChanged;

	void Update()
	{
		if (thinThick) {
			if (thinThickTool == null) {
				thinThickTool = new ThinThickTool(painterCanvas, gameController, this, painterCanvas.ThinThickSetPixel);
			}
			thinThickTool.Thickening = thickening;
			thinThickTool.Update();
			return;
		}
		Vec2i point;
		if (Input.GetMouseButton(0) && painterCanvas.GetPoint(Input.mousePosition, out point)) {
			if (!drawing) {
				lastPoint = point;
				drawing = true;
			}
			if (painterCanvas.DrawLine(lastPoint, point, lineWidth, element)) {
				UpdateMaterial();
			}
			lastPoint = point;
		}
		if (Input.GetMouseButtonUp(0)) {
			drawing = false;
			MarkLastActionFinal();
		}
	}

	/// <summary>
	/// Notes that the current stroke changed the material.
	/// </summary>
	public void UpdateMaterial()
	{
		materialChanged = true;
	}

	/// <summary>
	/// Ends the stroke: if it changed the material, a new result is computed.
	/// </summary>
	public void MarkLastActionFinal()
	{
		if (materialChanged) {
			materialChanged = false;
			gameController.Optimize();
		}
	}
}
