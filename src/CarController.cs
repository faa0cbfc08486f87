/*
 * Drives a wheeled vehicle from on-screen gas, brake and gear pads: each frame it raycasts the
 * mouse or touches through hcamera, latches pedal flags, and turns them into brake and motor
 * torque on four WheelColliders, spinning tyre meshes by wheel rpm. On an object tagged
 * "excavator", a joystick tap starts a load cycle: it spawns a hidden Sand object, plays
 * excAnimation, and FixedUpdate swings excavatorbody out and back. A coroutine chain,
 * particledelay → gamefinish → CrusherAnimationStart (an iTween callback) → ParticleActive →
 * finaldelay, shows the sand and ends with Dia_Success once at most one Sandcube remains. Pause,
 * called by Detection and Detection2, and isGameStarted gate Update's input block.
 */
using UnityEngine;
using System.Collections;

public class CarController :MonoBehaviour
{
	/// <summary>
	/// Extra tyre meshes, each spun by the rpm of collider 0, used only when isTractorTyres is set.
	/// </summary>
	public Transform[] tractorTyres;
	/// <summary>
	/// Second pair of steering pivots, turned like frdisks but only when isTractorTyres is set.
	/// </summary>
	public Transform[]  newfrdisks;
	public  bool isTractorTyres;
    private string gearstring="Forward";
    /// <summary>
    /// GetCollider reads the WheelCollider on wheels[n]. Indices 0 and 1 steer, and 2 and 3 always
    /// get drive torque, so at least four entries are needed.
    /// </summary>
    public Transform[] wheels;
    /// <summary>
    /// Two front steering pivots, whose yaw Update takes from the steer angle or from device tilt
    /// depending on the "steering" pref.
    /// </summary>
    public Transform [] frdisks;		
    /// <summary>
    /// Entries 0 to 3 follow their own collider's rpm. With isGameHasMoreTires, entries 4 and 5
    /// follow wheel 0, so six entries are then needed.
    /// </summary>
    public Transform [] tyre;
	/// <summary>
	/// X and Z offsets from the vehicle where each spawned Sand object is placed, at height 0.
	/// </summary>
	public float xval,yval;
	private  GameObject car;		
	public GameObject Drive;
	/// <summary>
	/// Update restores Center_of_Mass every frame and switches to Center_of_Mass_Break only on
	/// frames with the brake applied.
	/// </summary>
	public Vector3 Center_of_Mass,Center_of_Mass_Break;
	public float maxSteer = 30f;
	/// <summary>
	/// Scales the ±0.6 pedal value into motor torque; for example, enginePower 500 gives 300
	/// forward or -300 in reverse.
	/// </summary>
	public float enginePower;
	public float power;
	/// <summary>
	/// Rebuilt from zero in each Update; while the brake is latched it is 10% of the rigidbody
	/// mass, so mass 1500 gives 150.
	/// </summary>
	public float brake;
	/// <summary>
	/// Copied unchanged to the steerAngle of colliders 0 and 1 every Update.
	/// </summary>
	public float steer;
	/// <summary>
	/// Start replaces it with 270 divided by the "steer" pref, which defaults to 15 and so gives
	/// 18.
	/// </summary>
	public float divider = 30f;
	/// <summary>
	/// Per-step swing angle in degrees for excavatorbody, raised in steps of 0.005 while swinging
	/// out and lowered the same way when swinging back.
	/// </summary>
	private float yamount =0f;
	/// <summary>
	/// Flipped by each press on GearPad; it picks the sign of the pedal value.
	/// </summary>
	public bool isForwardGear;
	/// <summary>
	/// Tracks which joystick sprite is showing; flipped on each load tap and again in
	/// AnimationComplete.
	/// </summary>
	public bool isjoystickup;
	private int keypressed;

	private bool isCollisionEnable = true;
	/// <summary>
	/// On the mouse path the horn plays only while this is false.
	/// </summary>
	private bool EngineStart=false;
	public bool soundPlay= true;

	public bool soundStopFlag=true;
	
	/// <summary>
	/// Pads are hit-tested by raycasts from hcamera; Start moves each one horizontally to a fixed
	/// distance from the right screen edge.
	/// </summary>
	public GameObject GasPad;
	public GameObject BreakPad;
	public GameObject GearPad;
	public GameObject joystick;
	public GameObject timeTextMesh;
	
	/// <summary>
	/// Shown while the boom swings out and hidden as soon as particledelay starts.
	/// </summary>
	public GameObject excavatorinsand;
	/// <summary>
	/// Replaced on every load tap by a new instance of the "Sand" resource, kept hidden until
	/// particledelay shows and grows it.
	/// </summary>
	public GameObject sandindumper;
	
	//add paticle effect
	public GameObject paticlesofsnow;

	public Sprite gearForward;
	public Sprite gearReverse;
	public Sprite joyForward;
	public Sprite joyReverse;
	
	/// <summary>
	/// FixedUpdate rotates it about Y; AnimationComplete snaps its local yaw back to 7 degrees.
	/// </summary>
	public GameObject excavatorbody;
	/// <summary>
	/// Used for every screen-to-ray conversion and for placing the pads in Start.
	/// </summary>
	public Camera hcamera;
	bool front = false;
	bool back  = false;
	/// <summary>
	/// Pedal flags are latched. A press sets them, and they persist across frames until released
	/// over a pad, the other pedal is pressed, or, on phones, no finger is down.
	/// </summary>
	bool apply_gas = false;
	bool apply_brakes = false;
	bool isPaused = false;
	bool animat;
	CarController carscript;
	Vector3 v3StartRot;
	Vector2 v2Axis;
	float fStartAngle;
	bool flag;
	Vector2 lastMousePosition;
	public float totalRotation = 0.0f;
	private bool reachedMaxRotation = false;
	private bool isMouseUp;
	
	
	RuntimePlatform platform;
	RaycastHit hitt;
	public int i;
	RaycastHit hit;
	RaycastHit hit2;
	
	
	Ray ray;
	/// <summary>
	/// Set only through SetGameOverWithCrash; when true, Update skips input and torque, and both
	/// touch loops stop.
	/// </summary>
	private  bool isGameOver = false;
	string previousCollider = string.Empty;
	WheelHit whit;
	
	/// <summary>
	/// Loaded in Start from the "fourwheeldrive" pref, where 1 means on. When on, the front
	/// colliders get the same motor torque as the rear.
	/// </summary>
	public bool isFourWheelDrive;
	
	public bool isGameStart;

	//car idle sound
	public AudioClip   sound_carIdle;
	public AudioClip   sound_raceUp;
	public AudioClip   sound_raceDown;
	public AudioClip   crashsound;
	
	//car idle audio source
	public AudioSource carIdle_audio;
	public AudioSource raceUp_audio;
	/// <summary>
	/// Start of the 0.5 s window after which Update sets isCollisionEnable again.
	/// </summary>
	float timeToCollide;
	
	Texture2D handleTexture;
	
	RaycastHit hitinside;

	//Start the car
	bool StartTheCar =true;
	public AudioClip Carignition;
	public GameObject StartTheCarText;
	
	public  GameObject hornButton;
	public  AudioClip hornSound;

	public float Brake;
	
	bool iscollided=false;

	/// <summary>
	/// Toggled by each load tap and cleared by particledelay. While false, FixedUpdate unwinds the
	/// swing.
	/// </summary>
	bool isSwingingOut=false;
	bool isGameFinished = false;

	/// <summary>
	/// When set, the tyre array must hold at least six meshes.
	/// </summary>
	public bool isGameHasMoreTires;

	public AnimationClip excAnimation;

	public GameObject icecube;
	/// <summary>
	/// Main camera found by tag in Start; finaldelay needs a GameDialogs component on it.
	/// </summary>
	Camera cam;
	int timetopick=3;

 	/// <summary>
 	/// True while a load animation runs; it blocks further joystick taps until AnimationComplete
 	/// clears it.
 	/// </summary>
 	public bool isAnimationFinished=false;

	/// <summary>
	/// Set each frame when the gas pad is under the pointer or a finger; it drives the idle sound's
	/// pitch.
	/// </summary>
	bool touchDown=false;
	public float forceStrength;
	/// <summary>
	/// Applied only after Detection sets Joystickbool. A brake press or Pause sets it, and a gas
	/// press on the mouse path clears it.
	/// </summary>
	bool showJoystick=false;

	void Start()
	{
		cam = GameObject.FindWithTag("MainCamera").camera;
		timetopick = 3;
		
		
		isSwingingOut = false;
		isAnimationFinished = false;
		
		 isGameStart = true;
		yamount = 0f;
		
		
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		
		// A value of 0 means the body has not yet been made dynamic. The first joystick tap sets
		// it to 1, so that switch happens once per level.
		PlayerPrefs.SetInt("CarKinemtic" , 0);
		
		
		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		iscollided = false;
		rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear = true;
		isjoystickup = true;
		apply_gas = false;
		apply_brakes = false;
		platform = Application.platform;
		carscript= GetComponent<CarController>();
		flag = false;
		
		
		//resizing of Pads
		Vector3 screenPosition = hcamera.WorldToScreenPoint (GasPad.transform.position);
		// A round trip through screen space changes only x, keeping the pad's depth and height;
		// Utils.getX(70) gives the distance from the right edge.
		screenPosition.x = Screen.width - Utils.getX(70);
		
		Vector3 worldPosition = hcamera.ScreenToWorldPoint (screenPosition);
		GasPad.transform.position = worldPosition;
		
		screenPosition = hcamera.WorldToScreenPoint (BreakPad.transform.position);
		// The brake pad sits further in from the edge (180 against 70), to the left of the gas
		// pad.
		screenPosition.x = Screen.width - Utils.getX(180);
		
		worldPosition = hcamera.ScreenToWorldPoint (screenPosition);
		BreakPad.transform.position = worldPosition;
		
		screenPosition = hcamera.WorldToScreenPoint (GearPad.transform.position);
		screenPosition.x = Screen.width - Utils.getX(70);
		
		worldPosition = hcamera.ScreenToWorldPoint (screenPosition);
		GearPad.transform.position = worldPosition;
		
		divider = 270f/PlayerPrefs.GetInt("steer", 15);
		
		isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
		
		handleTexture = Resources.Load("handle", typeof(Texture2D)) as Texture2D;
		
		//car idle sound audio source
		carIdle_audio= gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode= AudioRolloffMode.Logarithmic;
		carIdle_audio.volume = 1f;
		carIdle_audio.loop =true;
		// The idle loop starts after 2 seconds. Update later raises its pitch toward 1.4 while gas
		// is held and eases it back toward 1.
		carIdle_audio.PlayDelayed(2);
		
		raceUp_audio = gameObject.AddComponent<AudioSource>();
		raceUp_audio.clip= sound_raceUp;
		raceUp_audio.playOnAwake= false;
		raceUp_audio.pitch=0f;
	
		
		
		
		
	}
	
	
/// <summary>
/// Only flips the two sound flags; nothing is played here.
/// </summary>
public void SoundPlayOneTime()
	{
		soundPlay = false;
		soundStopFlag = true;
	}
	/// <summary>
	/// Stops the idle loop and reverses the flags that SoundPlayOneTime sets.
	/// </summary>
	public void SoundStop()
	{
		carIdle_audio.Stop();
		soundStopFlag=false;
		soundPlay = true;
		}
  	/// <summary>
  	/// Sets the isGameStart gate checked before Update's input block.
  	/// </summary>
  	public void isGameStarted(bool started){
		isGameStart = started;
	}
	
	/// <summary>
	/// Shows the forward gear sprite without changing isForwardGear.
	/// </summary>
	public void Default()
	{
		GearPad.GetComponent<SpriteRenderer>().sprite=gearForward;
		
	}
	
	void FixedUpdate()
	{
		
		// Because Rotate is relative, each step turns the body by yamount degrees. The increments
		// 0.005, 0.010 and so on pass 0.69 after about 139 steps, adding up to roughly 49 degrees.
		if(this.gameObject.tag == "excavator"){
			// While digging, the per-step turn grows by 0.005 up to about 0.7, so the swing speeds
			// up; past 0.69 the load coroutine is started, once, as it freezes the dig animation
			// at its start.
			if(isSwingingOut && yamount <= 0.7)
			{
				excavatorinsand.SetActive(true);
				yamount = yamount + 0.005f;
				if(yamount>0.69 && animation[excAnimation.name].speed>0)
				{
					
					StartCoroutine("particledelay",2.5f);
				}
				excavatorbody.transform.Rotate(0f, yamount, 0f);
			}
			
			// Swing-back mirrors the outward swing: the step shrinks by 0.005 each time and turns
			// the other way, unwinding about the same angle until yamount drops below zero.
			if(!isSwingingOut && yamount >= 0)
			{
				yamount = yamount -0.005f;
				excavatorbody.transform.Rotate(0f, -yamount, 0f);
			}
		}
	}
	
	/// <summary>
	/// Stops the vehicle with a full brake on all four wheels and no drive torque;
	/// showJoystick is set so the joystick shows once parked.
	/// </summary>
	public void Pause(bool val)
	{	
		// One argument sets both flags. Detection passes false, so the car stops but input stays
		// live; Detection2 passes true, which also blocks Update's input block.
		isGameFinished = val;
		isPaused=val;
		power=0;
		brake=0;
		apply_brakes = true;
		apply_gas = false;
	showJoystick =true;
	    Drive.SetActive(false);
		// Parking brake is 0.9 times the mass, nine times the pedal brake; mass 1000 gives 900.
		// Because Update skips torque while paused, this value stays in place.
		GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(0).motorTorque = 0;
		GetCollider(1).motorTorque = 0;
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0;
	
	}
	void Update()
	{
		// Update manages joystick visibility only after Detection has parked the car and set the
		// static flag.
		if(Detection.Joystickbool)
		{
			if(showJoystick){joystick.SetActive(true);}
			else{joystick.SetActive(false);}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{

		}
		
		// While paused, over, not started, or when TimeController reports time over or a pause,
		// the whole block is skipped and the colliders keep their last torque.
		if(!isPaused && !isGameOver && isGameStart && !TimeController.isTimeOver && !TimeController.isGamePaused)
		{
			
			ray = hcamera.ScreenPointToRay (Input.mousePosition);
		
			if(Input.touchCount > 0)
				ray = hcamera.ScreenPointToRay (Input.GetTouch(0).position);
			// Reset every frame so the braking centre of mass lasts only while the brake is
			// applied.
			rigidbody.centerOfMass = Center_of_Mass;
			GasPad.transform.localRotation = Quaternion.Euler(0,0,0);
			BreakPad.transform.localRotation = Quaternion.Euler(0,0,0);
			// Both start at zero and are rebuilt below from the latched apply_gas and
			// apply_brakes.
			power=0;
			brake=0;
			int i = 0;
				
			Touch touche;
			int touchCount = Input.touchCount;
			
			if(touchCount == 0)
			{
				// On phones, having no finger down releases both latched pedals.
				if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
				{
					power = 0.0f;
					brake = 0.0f;
					apply_brakes = false;
					apply_gas = false;
				}
			}
			touchDown = false;
			// Editor and Android use mouse calls, since Unity reports the first touch as mouse
			// button 0 by default; other platforms, such as iPhone, use the touch loops below.
			if( platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.Android)
			{
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit)) 
				{
					
					// GetMouseButton is true on every held frame, so gas works as a hold control
					// here. Brake, joystick and gear below use GetMouseButtonDown and fire only on
					// the press frame.
					if(Input.GetMouseButton(0))
					{
						 if(hit.collider.gameObject == hornButton && !EngineStart)
						{
							audio.PlayOneShot(hornSound);
						}
						
						if(hit.collider.gameObject == GasPad)
						{
						
							apply_gas = true;
							apply_brakes = false;
							touchDown = true;
							showJoystick =false;
							
						}
						}
					if(Input.GetMouseButtonDown(0))
					{
						if(hit.collider.gameObject == BreakPad)
						{
						showJoystick = true;
							apply_brakes = true;
							apply_gas = false;
						}
						// A load tap is accepted only when no load animation is running and gas is
						// not latched.
						if(hit.collider.gameObject == joystick && !isAnimationFinished && !apply_gas)
						{
							
							// The first load tap of the level makes the body dynamic; the pref
							// keeps later taps from repeating this.
							if(PlayerPrefs.GetInt("CarKinemtic") == 0)
							{
								rigidbody.isKinematic = false;
								Drive.SetActive(true);
								PlayerPrefs.SetInt("CarKinemtic" ,1);
							}
								timetopick --; 
								// Removes one object tagged Sandcube per tap; particledelay later
								// ends the level when at most one remains.
								Destroy(GameObject.FindWithTag("Sandcube"));
								isAnimationFinished = true;
									
								// Drive stays hidden for the whole cycle, even right after the
								// first tap enables it, until AnimationComplete shows it again.
								Drive.SetActive(false);
								
							
						
							Debug.Log(hit.collider.gameObject.name);
							// Flipping isSwingingOut starts the swing in FixedUpdate.
							isSwingingOut = !isSwingingOut;
							
							
							// A new Sand object per tap, placed at x+xval and z+yval at height 0,
							// shrunk by 0.1 on each axis, and hidden until particledelay.
							sandindumper = (GameObject)Object.Instantiate(Resources.Load("Sand"));
							sandindumper.transform.position = new Vector3(transform.position.x + xval,
										0, transform.position.z+yval); 
							sandindumper.transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);
							
							sandindumper.SetActive(false);
							animation.Stop();
							
							GetComponent<Animation>().clip= excAnimation;
							animation.Play(excAnimation.name);
							// Brakes are latched so the vehicle holds still during the load.
							apply_brakes = true;
							apply_gas = false;
							if(isjoystickup)
							{hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyReverse;}
							else{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyForward;}
							isjoystickup = !isjoystickup;
							
							// AnimationComplete runs one second after the clip's length.
							StartCoroutine(AnimationComplete(animation[excAnimation.name].length+1f));
						}
						if(hit.collider.gameObject == GearPad)
						{
							if(isForwardGear)
							{hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearReverse;}
							else
							{hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearForward;}
							
							isForwardGear = !isForwardGear;
							
						}
					}
					// A fresh raycast on release decides: only letting go over the gas or brake
					// pad clears the pedals, so releasing elsewhere leaves them latched.
					if(Input.GetMouseButtonUp(0))
					if (Physics.Raycast(ray, out hit)) 
					{
						if(hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
						{
							power = 0.0f;
							brake = 0.0f;
							apply_brakes = false;
							apply_gas = false;
						}
					}
				}
				// Idle pitch rises by 0.01 per frame up to about 1.41 while gas is held, for
				// example about 40 frames from 1.0. Otherwise it falls by 0.02 per frame back to
				// 1.
				if(touchDown){
					if(carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch += 0.01f;
					}
				}
				else if(!touchDown)
				{
					if(carIdle_audio.pitch > 1f)
					{
						carIdle_audio.pitch -= 0.02f;
					}
					else if(carIdle_audio.pitch < 0f)
					{
						carIdle_audio.pitch = 0f;
					}
					
				}
			}
			else
			{
				bool down = false;
				// Each finger is tested separately. Began events set pedals and toggles, and Ended
				// events over a pad clear both pedals.
				for ( i = 0; i < touchCount && !isGameOver; i++ )
				{
					touche = Input.GetTouch ( i );
					
					ray = hcamera.ScreenPointToRay(touche.position);
				
				    
				
					if (Physics.Raycast(ray, out hit)) 
					{
						if ( touche.phase == TouchPhase.Began) 
						{
							// On the touch path the horn is gated by StartTheCar instead of
							// EngineStart.
							if(hit.collider.gameObject == hornButton && StartTheCar )
							{
								audio.PlayOneShot(hornSound);
							}
						    if(hit.collider.gameObject == GasPad)
							{
								apply_gas = true;
								apply_brakes = false;
								touchDown = true;
							}
							if(hit.collider.gameObject == BreakPad)
							{
								apply_brakes = true;
								apply_gas = false;
							}
							if(hit.collider.gameObject == joystick && !isAnimationFinished && !apply_gas){
							// The same load cycle as on the mouse path.
							if(PlayerPrefs.GetInt("CarKinemtic") == 0)
							{
								rigidbody.isKinematic = false;
								// Unlike the mouse path, Drive is not switched on here before
								// being hidden.
								PlayerPrefs.SetInt("CarKinemtic" ,1);
							}
							timetopick --; 
							Destroy(GameObject.FindWithTag("Sandcube"));
							isAnimationFinished = true;
							Drive.SetActive(false);
							isSwingingOut = !isSwingingOut;
							sandindumper = (GameObject)Object.Instantiate(Resources.Load("Sand"));
							sandindumper.transform.position = new Vector3(transform.position.x + xval,
										0, transform.position.z+yval); 
							sandindumper.transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);
							sandindumper.SetActive(false);
							animation.Stop();
							GetComponent<Animation>().clip= excAnimation;
							animation.Play(excAnimation.name);
							apply_brakes = true;
							apply_gas = false;
							if(isjoystickup)
							{hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyReverse;}
							else{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyForward;}
							isjoystickup = !isjoystickup;
							StartCoroutine(AnimationComplete(animation[excAnimation.name].length+1f));
							
							}
							if(hit.collider.gameObject == GearPad)
							{
								if(isForwardGear)
								{hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearReverse;}
								else
								{hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearForward;}
								
								isForwardGear = !isForwardGear;
								
							}
						}
						if ( touche.phase == TouchPhase.Ended) 
						{
							if(hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
							{
								power = 0.0f;
								brake = 0.0f;
								apply_brakes = false;
								apply_gas = false;
							}
						}
				
				}
				}
				
				touchDown = false;
			// Second pass: touchDown is true if any current finger, in any phase, is over the gas
			// pad.
			for ( i = 0; i < touchCount && !isGameOver; i++ )
				{
					touche = Input.GetTouch ( i );
					ray = hcamera.ScreenPointToRay(touche.position);
				
				    if (Physics.Raycast(ray, out hit)) 
					{
						if(hit.collider.gameObject == GasPad)
						{
							touchDown = true;
							break;
						}
					}
				           
				}
				// Gas is re-latched only while the idle loop plays and pitch is at most 1.4. Above
				// that the latch from the Began event still holds.
				if(carIdle_audio.isPlaying && touchDown){
					if(carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch += 0.01f;
						apply_gas = true;
						apply_brakes = false;
					}
				}
				else if(carIdle_audio.isPlaying && !touchDown)
				{
					// With no finger on gas and pitch at or above 1, gas is released. Below pitch
					// 1, the latch is left as it is.
					if(carIdle_audio.pitch >= 1f)
					{
					carIdle_audio.pitch -= 0.02f;
						power = 0;
						brake = 0;
						apply_gas = false;
					}
					
					
				}
			}
			
			// Gas wins when both flags are latched. The pedal value is +0.6 or -0.6 by gear, then
			// scaled by enginePower below.
			if(apply_gas)
			{
				GasPad.transform.localRotation = Quaternion.Euler(30,0,0);
				
				if(isForwardGear)
				{
					power = 0.6f;
				}				
				else
				{
					power = -0.6f;
				}
			}	
			else if(apply_brakes)
			{
				BreakPad.transform.localRotation = Quaternion.Euler(30,0,0);
				rigidbody.centerOfMass = Center_of_Mass_Break;
				// For example, mass 1200 gives a brake torque of 120 on every wheel.
				brake = rigidbody.mass * 0.1f;
			}
			
			power = power * enginePower;

			GetCollider(0).steerAngle = steer;
			GetCollider(1).steerAngle = steer;
			
			// Any brake cuts drive torque on all wheels, so gas and brake never act together.
			if(brake > 0)
			{
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake;
				GetCollider(2).brakeTorque = brake;
				GetCollider(3).brakeTorque = brake;
				GetCollider(0).motorTorque = 0;
				GetCollider(1).motorTorque = 0;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
			}	
			else
			{	
				
				// The rear colliders 2 and 3 always get drive torque; the front pair gets it only
				// with four-wheel drive.
				GetCollider(0).brakeTorque = 0;
				GetCollider(1).brakeTorque = 0;
				GetCollider(2).brakeTorque = 0;
				GetCollider(3).brakeTorque = 0;
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
				
				if(isFourWheelDrive)
				{
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
			}
			
			
			// With the "steering" pref at 0, the meshes follow the colliders' steerAngle. Any
			// other value uses tilt at 20 degrees per unit of acceleration.x, so 0.5 gives 10
			// degrees. This affects meshes only.
			if(PlayerPrefs.GetInt("steering") == 0)
			{
				frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle , 0);
				frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle , 0);
			}else
			{
				frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x*20,0);
				frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x*20,0);
			}
			
			if(isTractorTyres)
			{	
				foreach(var tyre in tractorTyres)
				{
					// rpm times 6 gives degrees per second (360/60), and scaling by deltaTime
					// gives this frame's turn; 100 rpm over 0.02 s is 12 degrees.
					tyre.Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0); 
				}
				
				if(PlayerPrefs.GetInt("steering") == 0)
				{
					newfrdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle , 0);
					newfrdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle , 0);
				}else
				{
					newfrdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x*20,0);
					newfrdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x*20,0);
				}
			}
			
			tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);
			
			
			
			if(isGameHasMoreTires)
			{
				tyre[4].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0); 
				tyre[5].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0); 
			}
			// Sets the flag again once more than 0.5 s have passed since timeToCollide.
			if((Time.timeSinceLevelLoad - timeToCollide) > 0.5f  && !isCollisionEnable)
			{
				isCollisionEnable = true;
			}
		}
	}
	
	public void stopAllSounds()
	{
		carIdle_audio.Stop();
	
	}
	/// <summary>
	/// Ends a load cycle: clears the busy flag so the joystick accepts the next tap, shows Drive,
	/// snaps the body to 7 degrees and resets the joystick sprite.
	/// </summary>
	IEnumerator AnimationComplete(float t)
	{
		yield return new WaitForSeconds(t);
		isAnimationFinished = false;
		
		Drive.SetActive(true);
		excavatorbody.transform.localRotation = Quaternion.Euler(0, 7, 0);
		joystick.GetComponent<SpriteRenderer>().sprite=joyForward;
		isjoystickup = !isjoystickup;
	}
	
	/// <summary>
	/// Freezes the dig clip and swaps the bucket sand for particles, then reveals and grows the
	/// dumper sand. After t seconds it resumes the clip, clears isSwingingOut so FixedUpdate swings
	/// back, and checks for the level's end.
	/// </summary>
	IEnumerator particledelay(float t)
	{
		animation[excAnimation.name].speed=0;
		excavatorinsand.SetActive(false);
		paticlesofsnow.SetActive(true);
		paticlesofsnow.GetComponent<ParticleRenderer>().enabled= true;
		sandindumper.SetActive(true);
		// loop is an int, so loop/6 and loop/2 use integer division; loop 6 would give a target of
		// (3, 7, 1.5) reached over 3 seconds.
		iTween.ScaleTo(sandindumper,iTween.Hash("scale",new Vector3((2f+(loop/6)),(4f+(loop/2)),1.5f),"time", 3f,"easeType", iTween.EaseType.easeOutSine));
		yield return new WaitForSeconds(t);
		isSwingingOut = false;
		animation[excAnimation.name].speed=1;
		paticlesofsnow.GetComponent<ParticleRenderer>().enabled= false;
		print(GameObject.FindGameObjectsWithTag("Sandcube").Length);
		
		// At most one Sandcube left counts as finished; the tap's Destroy has completed by the
		// time this check runs.
		if(GameObject.FindGameObjectsWithTag("Sandcube").Length<=1)
		{
			StartCoroutine("gamefinish",3);	
		}
	}
	/// <summary>
	/// Hides the four controls so no more input can reach them.
	/// </summary>
	void DisableObjects()
	{
		GearPad.SetActive(false);
		BreakPad.SetActive(false);
		joystick.SetActive(false);
		GasPad.SetActive(false);
	}
	GameObject follow  ;
	/// <summary>
	/// After hiding the controls and waiting t seconds, it turns "follow" to y -170 over 1 s;
	/// iTween then calls CrusherAnimationStart on this object.
	/// </summary>
	IEnumerator gamefinish (float t)
	{
		DisableObjects();
		yield return new WaitForSeconds(t);
		Debug.Log("IN THE MAIN");
	follow =GameObject.FindGameObjectWithTag("follow");
		iTween.RotateTo(follow,iTween.Hash("y",-170,"time",1,"onCompleteTarget",this.gameObject,"onComplete","CrusherAnimationStart") );
		// SendMessageUpwards reaches the camera's object and its parents.
		Camera.main.gameObject.SendMessageUpwards("ChangeDimensions");
		
	}
	
	/// <summary>
	/// Target of the iTween onComplete callback, which looks it up by name.
	/// </summary>
	void CrusherAnimationStart ()
	{
		StartCoroutine("ParticleActive",2);
	}
	/// <summary>
	/// After t seconds, shrinks the dumper sand to (2-loop/6, 4-loop/2, 1), then finaldelay shows
	/// success one second later.
	/// </summary>
	IEnumerator ParticleActive(float t)
	{
		
	yield return new WaitForSeconds(t);
		iTween.ScaleTo(sandindumper,iTween.Hash("scale",new Vector3((2f-(loop/6)),(4f-(loop/2)),1f),
		"time", 3f,"easeType", iTween.EaseType.easeOutSine));
		StartCoroutine("finaldelay",1);
	}
	IEnumerator finaldelay(float t)
	{
		yield return new WaitForSeconds(t);
		cam.GetComponent<GameDialogs>().Dia_Success();
	}
	
	/// <summary>
	/// Looks up the component on every call, and Update calls it many times per frame.
	/// </summary>
	WheelCollider GetCollider(int n)
	{
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	
	/// <summary>
	/// Only logs; the colliders are not touched.
	/// </summary>
	public void ApplyBreaks()
	{
		Debug.Log(transform.name +" breaks");
	}
	
	void SetGameOverWithCrash(bool val)
	{
		// Setting true stops Update's input block and both touch loops.
		isGameOver = val;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		
	}
	/// <summary>
	/// Private and never assigned in this class, so it holds 0, and the sand scale targets are (2,
	/// 4, 1.5) and (2, 4, 1).
	/// </summary>
	int loop;
	void OnCollisionStay(Collision collision)
	{
		
	}
	
	bool isTouchDown()
	{
		// Only the first touch, index 0, is checked.
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				return(true);
			}
		}
		
		return(false);
	}
	
	//
	// Description: Check whether any finger is moved.
	// Parameter: void
	// Return: boolean type
	//
	bool isTouchMoved()
	{
		// Only touch index 0 is examined, so movement of a second finger does not count.
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				return(true);
			}
		}
		
		return(false);
	}
	
	//
	// Description: Check whether any finger is lifted up from touch pad.
	// Parameter: void
	// Return: boolean type
	//
	bool isTouchEnded()
	{
		// Only touch index 0 is examined, so lifting a second finger does not count.
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				return(true);
			}
		}
		
		return(false);
	}
}
