/*
 * Runs the main menu. Awake sets up a top-left banner and loads three interstitial ads, and Start
 * shows the banner plus the game-end interstitial if play was pressed earlier in this session.
 * Each frame, Escape opens the exit dialog and shows the exit interstitial, and a left click
 * raycasts from the mouse and acts on the hit collider's name or object. Clicked buttons turn gray
 * until changecolor restores white 0.2 seconds later, and the dialog's yes and no objects quit or
 * bring the menu buttons back.
 */
using UnityEngine;
using System.Collections;

public class mainmenu : MonoBehaviour 
{
	Ray ray;
	RaycastHit hit;
	public GameObject dialogexit;
	public GameObject fb;
	public GameObject exit;
	public GameObject play;
	public GameObject moreapps;

	public GameObject yes;
	public GameObject no;
	private bool Exitadd;


	/// <summary>
	/// Static, so it survives scene loads; once play is clicked, a later return to this scene shows
	/// the game-end interstitial in Start.
	/// </summary>
	private static bool isBackToMainMenu = false;

	void Awake() {
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);

		MoPubAds.loadAd(MoPubAds._interstitialOnExit);

		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
	}

	void Start () 
	{
		MoPubAds.showBanner(); 

		if(isBackToMainMenu)
		{
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}

		Exitadd=false;
	}

	void Update () 
	{
		 if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			dialogexit.SetActive(true);
			fb.SetActive(false);
			exit.SetActive(false);
			play.SetActive(false);
			moreapps.SetActive(false);

			MoPubAds.showAd(MoPubAds._interstitialOnExit); // we are showing interstial ads

			if(!Exitadd)
			{
				// Exitadd flips on each Escape press: false becomes true, true becomes false.
				Exitadd=true;
				if(Application.platform !=RuntimePlatform.Android)
				if (Application.platform == RuntimePlatform.IPhonePlayer) 
				{
					
				}
			}
			else
			{
				Exitadd=false;
			}
		} 

		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// The ray is cast every frame, but buttons only react on the frame the left mouse button
		// goes down.
		if (Physics.Raycast (ray, out hit)) 
		{
			if (Input.GetMouseButtonDown (0))
			{
				Debug.Log(hit.collider.name);

				if(hit.collider.name=="play")
				{
					isBackToMainMenu = true;
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					Application.LoadLevel(1);
				}
				
				if(hit.collider.name=="moreapps" || hit.collider.gameObject==moreapps)
				{
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					Application.OpenURL ("market://search?q=meltenex&c=apps");
				}
				
				if(hit.collider.name=="feedback")
				{
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					AGameUtils.SendFeedbackMail();
				}
				
				if(hit.collider.name=="exit")
				{
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
					StartCoroutine(changecolor(hit.collider.gameObject));
					dialogexit.SetActive(true);
					fb.SetActive(false);
					exit.SetActive(false);
					play.SetActive(false);
					moreapps.SetActive(false);


				}

				if(hit.collider.gameObject==yes)
				{
					Application.Quit();
				}
				
				if(hit.collider.gameObject==no)
				{
					Debug.Log("quit");
					dialogexit.SetActive(false);
					fb.SetActive(true);
					exit.SetActive(true);
					play.SetActive(true);
					moreapps.SetActive(true);
				}

			}

			
		}
	}
	
	IEnumerator changecolor(GameObject gob)
	{
		yield return new WaitForSeconds(.2f);
		gob.GetComponent<SpriteRenderer>().color=Color.white;
	}



	void OnApplicationQuit() 
	{

	}

	 void onApplicationPause (bool isPaused) 
	{
		
		
	}


	 void onApplicationResume(bool isPaused)
	{
		if(isPaused)
		{
		}

	}

}
