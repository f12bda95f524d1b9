/*
 * Loads the "TopOptApp3D" scene at startup unless an error string is set. If one is set, it is
 * drawn across the whole screen instead.
 */
using UnityEngine;

public class PlatformIntegration : MonoBehaviour
{
	private string error;

	private void Awake()
	{
		// This private field is only ever set to null here, so Start always goes on to load the
		// scene.
		error = null;
	}

	private void Start()
	{
		if (error == null)
		{
			Application.LoadLevel("TopOptApp3D");
		}
	}

	private void OnGUI()
	{
		if (error != null)
		{
			GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height), error);
		}
	}

	private void Update()
	{
	}
}
