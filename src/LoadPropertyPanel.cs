/*
 * Lets the user change the load scale of the load-painting tool. Show and Hide switch the panel
 * and the deselect layer together. The two button handlers step the scale only while the
 * application's current input state is an AddLoadPaint, then show the result on the label.
 */
using System;
using System.Globalization;
using UnityEngine;

public class LoadPropertyPanel : MonoBehaviour
{
	public UILabel loadScaleValue;

	public UIPanel loadScalePanel;

	private TopOpt3DApplication app;

	public DeselectLayer deselectLayer;

	private void Awake()
	{
		app = (TopOpt3DApplication)UnityEngine.Object.FindObjectOfType(typeof(TopOpt3DApplication));
		// Replaces any inspector assignment with the scene's DeselectLayer.
		deselectLayer = (DeselectLayer)UnityEngine.Object.FindObjectOfType(typeof(DeselectLayer));
	}

	public void Show()
	{
		deselectLayer.ManuelEnable(true);
		loadScalePanel.gameObject.SetActive(true);
	}

	public void Hide()
	{
		deselectLayer.ManuelEnable(false);
		loadScalePanel.gameObject.SetActive(false);
	}

	public void OnScaleLoadLess()
	{
		// In any other input state the cast gives null and the button does nothing.
		AddLoadPaint addLoadPaint = app.GetInputState() as AddLoadPaint;
		if (addLoadPaint != null)
		{
			float loadScale = addLoadPaint.DecreaseLoadScale();
			SetLoadScale(loadScale);
		}
	}

	public void OnScaleLoadMore()
	{
		AddLoadPaint addLoadPaint = app.GetInputState() as AddLoadPaint;
		if (addLoadPaint != null)
		{
			float loadScale = addLoadPaint.IncreaseLoadScale();
			SetLoadScale(loadScale);
		}
	}

	public void SetLoadScale(float loadScale)
	{
		// Uses one decimal place and the invariant culture, so the separator is always '.'; for
		// example, 2 shows as "2.0".
		loadScaleValue.text = loadScale.ToString("F1", CultureInfo.InvariantCulture);
	}
}
