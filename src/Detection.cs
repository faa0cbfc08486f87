/*
 * Casts a ray up to 20 units along the object's local down each frame. On the first hit of a
 * collider named "Parking", it snaps the body to parkingRef, makes it kinematic with X and Y
 * rotation frozen, and shows the parking controls. It then calls CarController.Pause(false) and
 * sets the static Joystickbool that CarController checks before showing its joystick.
 */
using UnityEngine;

public class Detection : MonoBehaviour {

	
	/// <summary>
	/// Static, so it is shared by every instance and reset to false whenever one starts.
	/// </summary>
	public static bool Joystickbool= false;
	
	void Start () {
		Joystickbool = false;
	}
	
	public GameObject parking;
	public GameObject joystick;
	public GameObject mycambutton;
    
	public GameObject parkingRef;
	RaycastHit hit;
	
	public GameObject excavatorinsand;
	public GameObject Arrow;
	bool parked=false;
	void Update () {
		
		Vector3 fwd = transform.TransformDirection(Vector3.up);
			if (Physics.Raycast (transform.position, -fwd, out hit, 20.0f)) {
			// parked keeps the snap to a single run even though the ray keeps hitting.
			if (hit.collider.name == "Parking" && !parked) {
				
				Joystickbool = true;
				
				rigidbody.isKinematic = true;
				rigidbody.constraints =RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.position = parkingRef.transform.position;
				transform.rotation = parkingRef.transform.rotation;
				Arrow.SetActive(false);
				
				parked = true;
				parking.SetActive(true);
				mycambutton.SetActive(true);
				GetComponent<CarController>().Pause(false);
				joystick.SetActive(false);
				
				Camera.main.gameObject.SendMessageUpwards("SwitchTarget");
			}
		}

		
	}
}
