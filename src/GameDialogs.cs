using UnityEngine;

/// <summary>
/// The level's dialogs, on the main camera; the success dialog's menu button goes back to the menu.
/// </summary>
public class GameDialogs : MonoBehaviour {

	public GameObject successDialog;
	public GameObject menuButton;
	public Camera hcamera;
	RaycastHit hit;

	/// <summary>
	/// Shows the success dialog and stops the level's clock.
	/// </summary>
	public void Dia_Success () {
		successDialog.SetActive(true);
		TimeController.isGamePaused = true;
	}

	void Update () {
		if (successDialog.activeSelf && Input.GetMouseButtonDown(0) && Physics.Raycast(hcamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == menuButton) {
			Application.LoadLevel(0);
		}
	}
}
