using UnityEngine;

/// <summary>
/// Keeps one instance across scenes; any later copy destroys itself in Awake.
/// </summary>
public class Forever : MonoBehaviour {
	public static Forever instance;

		void Awake() {
			
			
			
			// The static stays set after a scene change, so the copy in a reloaded scene is
			// dropped.
			if (instance) {
				Destroy (gameObject);
			} else
			{
				instance = this;
				DontDestroyOnLoad (gameObject);
			}
		}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
