using UnityEngine;

/// <summary>
/// The input state while the file panel is open. Leaving it hides the panel.
/// </summary>
public class LoadSaveState3D : MonoBehaviour
{
	public static SimpleFilePanel panel;

	void OnDisable()
	{
		if (panel) {
			panel.panel.gameObject.SetActive(false);
		}
	}
}
