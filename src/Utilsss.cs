using UnityEngine;

/// <summary>
/// Screen helpers for a layout designed on an 800-pixel-wide screen.
/// </summary>
public class Utilsss {
	public static float getX (float x) {
		return x * Screen.width / 800f;
	}
}
