using UnityEngine;

/// <summary>
/// The main camera's script: it follows its target's position and turn each frame, and takes the
/// stages' messages.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public Transform target;
	public Transform nextTarget;
	/// <summary>
	/// Where the camera stands in the target's frame; SwitchTarget swaps it with otherView.
	/// </summary>
	public Vector3 view = new Vector3(0, 5, -10);
	public Vector3 otherView = new Vector3(0, 12, -4);
	public float finishDistance = 25f;
	public GameObject mycambutton;
	public Camera hcamera;
	RaycastHit hit;

	/// <summary>
	/// Hands the camera to the next vehicle.
	/// </summary>
	void ChangeTarget () {
		target = nextTarget;
	}

	void SwitchTarget () {
		Vector3 current = view;
		view = otherView;
		otherView = current;
	}

	/// <summary>
	/// Moves the camera out to its finish distance for the level's end.
	/// </summary>
	void ChangeDimensions () {
		view = view.normalized * finishDistance;
	}

	void LateUpdate () {
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(hcamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == mycambutton) {
			SwitchTarget();
		}
		transform.position = target.position + target.rotation * view;
		transform.rotation = target.rotation;
	}
}
