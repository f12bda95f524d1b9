/*
 * A component whose ManuelEnable shows or hides its own game object.
 */
using UnityEngine;

public class DeselectLayer : MonoBehaviour
{
	public void ManuelEnable(bool enable)
	{
		gameObject.SetActive(enable);
	}
}
