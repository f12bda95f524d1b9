using UnityEngine;

/// <summary>
/// The input state for the domain settings: the config panel shows while it is active.
/// </summary>
public class ConfigState3D : MonoBehaviour
{
	public GameObject panel;

	void OnEnable()
	{
		if (panel) {
			panel.SetActive(true);
		}
	}

	void OnDisable()
	{
		if (panel) {
			panel.SetActive(false);
		}
	}
}
