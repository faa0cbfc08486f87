/*
 * Each frame this casts a 20-unit ray along the object's local down axis. The first time the ray
 * hits the collider named Parking2, it freezes the object's physics, snaps it onto parkingRef's
 * position and rotation, and hides the arrow and parking marker. Delay then pauses driving, turns
 * the follow target, plays the tractor animation and grows the concrete. After that, finaldelay
 * ends the pour and shows the success dialog.
 */
using UnityEngine;
using System.Collections;

public class detection3 : MonoBehaviour 
{

	RaycastHit hit;
	public GameObject parking;

	public GameObject parkingRef;
	/// <summary>
	/// Set on first contact with Parking2 and never reset, so the parking sequence runs only once.
	/// </summary>
	private bool parked;
	public GameObject Arrow;
	public GameObject particles;

	public GameObject concreteinexcavator;
	public GameObject concreteinfloor;
	Camera cam;
	
	// Use this for initialization
	void Start () 
	{
		cam = GameObject.FindWithTag("MainCamera").camera;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 fwd = transform.TransformDirection(Vector3.up);
		
		if (Physics.Raycast(transform.position, -fwd, out hit,20))
		{
			if(hit.collider.name=="Parking2")
			{
				if(parked == false)
				{
					rigidbody.isKinematic=true;
					// Keeps the current height, so only x and z snap to the reference object.
					transform.position= new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
					transform.rotation = parkingRef.transform.rotation;
					Arrow.SetActive(false);
					parked = true;
					parking.SetActive(false);
					StartCoroutine("Delay",1);
					
				}
			}

		}
		
	}
	
	
	IEnumerator Delay(float t)
	{
		GetComponent<CarController>().Pause(true);
		GetComponent<Rotation>().enabled=false;
		iTween.RotateTo(GameObject.FindGameObjectWithTag("tractorfollow"),iTween.Hash("y", -60,"time",1));
		cam.SendMessageUpwards("ChangeDimensions");
		yield return new WaitForSeconds(t);
		GameObject.FindGameObjectWithTag("tractor").animation.Play("Take 001");
		particles.SetActive(true);
		// Both scales run for 3 seconds, the same delay handed to finaldelay, so the success
		// dialog appears when pouring ends.
		iTween.ScaleTo(concreteinexcavator,iTween.Hash("scale",new Vector3(1,1,.2f), "time",3f,"easeType",iTween.EaseType.easeOutSine));
		iTween.ScaleTo(concreteinfloor,iTween.Hash("scale",new Vector3(2,4,1.5f), "time",3f,"easeType",iTween.EaseType.easeOutSine));
		StartCoroutine("finaldelay",3f);
	}
	
	IEnumerator finaldelay(float t)
	{
		yield return new WaitForSeconds(t);
		particles.SetActive(false);
		concreteinexcavator.SetActive(false);
		cam.GetComponent<GameDialogs>().Dia_Success();
	}
}
