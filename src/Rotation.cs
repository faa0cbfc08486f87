using UnityEngine;

/// <summary>
/// The steering wheel: turning it round its centre steers the vehicle; let go, it comes back to
/// the centre.
/// </summary>
public class Rotation : MonoBehaviour {

	public GameObject steeringWheel;
	public float maxRotation = 270f;
	/// <summary>
	/// Degrees a second at which the released wheel comes back.
	/// </summary>
	public float returnSpeed = 360f;
	CarController car;
	RaycastHit hit;
	bool held = false;
	float lastAngle;

	void Start () {
		car = GetComponent<CarController>();
	}

	void Update () {
		Vector3 centre = car.hcamera.WorldToScreenPoint(steeringWheel.transform.position);
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(car.hcamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == steeringWheel) {
			held = true;
			lastAngle = PointerAngle(centre);
		}
		if (!Input.GetMouseButton(0)) {
			held = false;
		}
		if (held) {
			// A clockwise turn lowers the pointer's angle and steers right.
			float angle = PointerAngle(centre);
			car.totalRotation = Mathf.Clamp(car.totalRotation + Mathf.DeltaAngle(angle, lastAngle), -maxRotation, maxRotation);
			lastAngle = angle;
		} else {
			car.totalRotation = Mathf.MoveTowards(car.totalRotation, 0f, returnSpeed * Time.deltaTime);
		}
		steeringWheel.transform.localRotation = Quaternion.Euler(0, 0, -car.totalRotation);
		car.steer = Mathf.Clamp(car.totalRotation / car.divider, -car.maxSteer, car.maxSteer);
	}

	float PointerAngle (Vector3 centre) {
		return Mathf.Atan2(Input.mousePosition.y - centre.y, Input.mousePosition.x - centre.x) * Mathf.Rad2Deg;
	}
}
