/*
 * Confirmation dialog for a domain resize. Enabling the component shows the panel; OK applies
 * newRes and highres through ConfigPanel.SetDomain, and both buttons return to ConfigState3D.
 */
using UnityEngine;

public class ResizeConfirmPanel : MonoBehaviour
{
	public GameObject panel;
	TopOpt3DApplication app;
	ConfigPanel configPanel;
	public Vec3i newRes;
	public bool highres;
	
	void Awake()
	{
		app = (TopOpt3DApplication)GameObject.FindObjectOfType(typeof(TopOpt3DApplication));
		configPanel = (ConfigPanel)GameObject.FindObjectOfType(typeof(ConfigPanel));
	}
	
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
									
	/// <summary>
	/// Starts disabled, so the panel stays hidden until something enables the component.
	/// </summary>
	void Start () {
		enabled = false;
	}

	public void OnOk()
	{
		configPanel.SetDomain(newRes, highres);
		app.SetInputState(typeof(ConfigState3D));
	}
	
	public void OnCancel()
	{
		app.SetInputState(typeof(ConfigState3D));
	}
}
