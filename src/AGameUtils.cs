using UnityEngine;

/// <summary>
/// Helpers that the menus share.
/// </summary>
public class AGameUtils {

	/// <summary>
	/// Where feedback goes; the game's real address is not in this repository.
	/// </summary>
	public static string feedbackAddress = "feedback@example.com";

	/// <summary>
	/// Opens the player's mail app on a feedback mail to the game.
	/// </summary>
	public static void SendFeedbackMail () {
		Application.OpenURL("mailto:" + feedbackAddress + "?subject=Feedback");
	}
}
