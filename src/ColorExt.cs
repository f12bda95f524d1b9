/*
 * Turns a value into an opaque color that runs from dark blue at 0, through green, to dark red at
 * 1.
 */
using UnityEngine;

public static class ColorExt {
	public static Color GetJetColor(float val) {
		float fourValue = 4 * val;
		
		float red   = Mathf.Min(fourValue - 1.5f, -fourValue + 4.5f);
		float green = Mathf.Min(fourValue - 0.5f, -fourValue + 3.5f);
		float blue  = Mathf.Min(fourValue + 0.5f, -fourValue + 2.5f);
		
		return new Color {
			r = Mathf.Clamp01(red),
			g = Mathf.Clamp01(green),
			b = Mathf.Clamp01(blue),
			a = 1f
		};
	}
}
