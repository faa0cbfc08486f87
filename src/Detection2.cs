/*
 * Casts a ray up to 20 units along the object's local down. On first meeting a collider named
 * "Parking2", it snaps the body to parkingRef's x, z and rotation while keeping its height, makes
 * it kinematic, and hides Arrow and parking. Delay then pauses the car with input blocked,
 * disables Rotation, and after t seconds shows Excavator_parking and sends ChangeTarget to the
 * main camera.
 */
using UnityEngine;
using System.Collections;

public class Detection2 : MonoBehaviour {

	RaycastHit hit;
	
	public GameObject parking;
	public GameObject parkingRef;
	bool parked=false;
	public GameObject Arrow;
	public GameObject Excavator_parking;
	Camera cam;
	void Start() {
		cam = GameObject.FindWithTag("MainCamera").camera;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 fwd = transform.TransformDirection(Vector3.up);
		if (Physics.Raycast (transform.position, -fwd, out hit, 20.0f)) {
			if (hit.collider.name == "Parking2" && !parked) {
				rigidbody.isKinematic = true;
				transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
				transform.rotation = parkingRef.transform.rotation;
				Arrow.SetActive(false);
				parked = true;				
				parking.SetActive(false);
				StartCoroutine("Delay",3);
			}
			
			
		}
		
	}
	IEnumerator Delay(float t)
	{
		GetComponent<CarController>().Pause(true);
		GetComponent<Rotation>().enabled = false;
		yield return new WaitForSeconds(t);
		
		Excavator_parking.SetActive(true);
		
		GameObject.FindGameObjectWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
	}
}
