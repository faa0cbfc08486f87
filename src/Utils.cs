using UnityEngine;

/// <summary>
/// Layout helpers; the game's on-screen lengths are laid out for a screen 800 pixels wide.
/// </summary>
public class Utils {

	public const float referenceWidth = 800f;

	/// <summary>
	/// Scales a length in pixels from the reference width to the current screen width.
	/// </summary>
	public static float getX (float x) {
		return x * Screen.width / referenceWidth;
	}
}
