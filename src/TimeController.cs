using UnityEngine;

/// <summary>
/// The level's timer. Its flags are static so CarController can read them; reset in Start because
/// statics outlive scene loads.
/// </summary>
public class TimeController : MonoBehaviour {

	public static bool isTimeOver = false;
	public static bool isGamePaused = false;

	/// <summary>
	/// Seconds left in the level; the clock stands still while the game is paused.
	/// </summary>
	public float timeLeft = 300f;

	void Start () {
		isTimeOver = false;
		isGamePaused = false;
	}

	void Update () {
		if (isTimeOver || isGamePaused) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			isTimeOver = true;
		}
	}
}
