using UnityEngine;

/// <summary>
/// The domain settings: the resolution typed into three inputs, confirmed in the
/// ResizeConfirmPanel state.
/// </summary>
public class ConfigPanel : MonoBehaviour
{
	public UIInput resolutionX;
	public UIInput resolutionY;
	public UIInput resolutionZ;
	public bool highres;
	TopOpt3DApplication app;
	ResizeConfirmPanel resizeConfirmPanel;

	void Awake()
	{
		app = (TopOpt3DApplication)FindObjectOfType(typeof(TopOpt3DApplication));
		resizeConfirmPanel = (ResizeConfirmPanel)FindObjectOfType(typeof(ResizeConfirmPanel));
	}

	/// <summary>
	/// Whole numbers above 0 are sent to be confirmed; anything else is ignored.
	/// </summary>
	public void OnApply()
	{
		UIInput[] inputs = { resolutionX, resolutionY, resolutionZ };
		Vec3i res = Vec3i.zero;
		for (int i = 0; i < 3; i++) {
			int value;
			if (!int.TryParse(inputs[i].value, out value) || value <= 0) {
				return;
			}
			res[i] = value;
		}
		resizeConfirmPanel.newRes = res;
		resizeConfirmPanel.highres = highres;
		app.SetInputState(typeof(ResizeConfirmPanel));
	}

	public void SetDomain(Vec3i res, bool highres)
	{
		this.highres = highres;
		app.GetModel().ModelResolution = res;
		foreach (PrimitiveWidget primitive in app.primitives) {
			primitive.UpdateModel(() => { });
		}
	}
}
