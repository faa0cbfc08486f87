using UnityEngine;

public class mananimate : MonoBehaviour 
{

	public GameObject man;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Any collider entering the trigger restarts the clip, including repeat entries.
	/// </summary>
	void  OnTriggerEnter ( Collider col  ) 
	{
		Debug.Log ("Entered");

			man.animation.Play("Take 001");
	}


}
