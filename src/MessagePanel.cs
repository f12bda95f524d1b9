/*
 * Shows a message with a background sprite, holds it for showDuration seconds, then fades both out
 * over fadeDuration seconds. Each call starts a new coroutine with a new id; an older coroutine
 * that sees a newer id stops fading and leaves the label and sprite alone.
 */
using System.Collections;
using UnityEngine;

public class MessagePanel : MonoBehaviour
{
	public UILabel label;

	public UISprite sprite;

	private int currentId;

	public float showDuration = 2f;

	public float fadeDuration = 1f;

	public void ShowMessage(string message)
	{
		currentId++;
		StartCoroutine(ShowMessage(message, currentId));
	}

	private IEnumerator ShowMessage(string message, int id)
	{
		label.color = Color.white;
		// Resets to opaque white, since a fade that was cut short may have left partial alpha.
		sprite.color = Color.white;
		label.enabled = true;
		label.text = message;
		sprite.enabled = true;
		yield return new WaitForSeconds(showDuration);
		float timer = 0f;
		while (timer < fadeDuration)
		{
			if (id == currentId)
			{
				float fraction = timer / fadeDuration;
				// Alpha falls linearly from 1 to 0; for example, with fadeDuration 1 and timer
				// 0.25, alpha is 0.75.
				Color c = new Color(1f, 1f, 1f, 1f - fraction);
				label.color = c;
				sprite.color = c;
				yield return null;
				timer += Time.deltaTime;
			}
			else
			{
				// A newer message has taken over, so the loop ends without changing its colours.
				timer = fadeDuration;
			}
		}
		if (id == currentId)
		{
			label.enabled = false;
			sprite.enabled = false;
		}
	}
}
