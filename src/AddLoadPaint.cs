using UnityEngine;

/// <summary>
/// The input state for loads. While it is active the load-scale panel shows its scale.
/// </summary>
public class AddLoadPaint : MonoBehaviour
{
	float loadScale = 1;

	LoadPropertyPanel Panel {
		get { return (LoadPropertyPanel)FindObjectOfType(typeof(LoadPropertyPanel)); }
	}

	void OnEnable()
	{
		LoadPropertyPanel panel = Panel;
		panel.SetLoadScale(loadScale);
		panel.Show();
	}

	void OnDisable()
	{
		Panel.Hide();
	}

	public float IncreaseLoadScale()
	{
		loadScale += 0.1f;
		return loadScale;
	}

	/// <summary>
	/// The scale does not fall below 0.1.
	/// </summary>
	public float DecreaseLoadScale()
	{
		loadScale = Mathf.Max(0.1f, loadScale - 0.1f);
		return loadScale;
	}
}
