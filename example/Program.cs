// The start. The game's scenes are Unity scenes and are not in this repository, so this program
// does the host's part and no more: it builds the three levels from the project's own components,
// with blank placeholders for art, and plays them through with a player's touches.
using UnityEngine;

/// <summary>
/// The scenes' builders, what they built, and a player's touches.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Placeholder sprites that Vehicle hands to every CarController; each carries a name, so Main
	/// can print which one the gear pad shows.
	/// </summary>
	public static readonly Sprite gearForward = new Sprite { name = "gear forward" }, gearReverse = new Sprite { name = "gear reverse" },
		joyForward = new Sprite { name = "joystick forward" }, joyReverse = new Sprite { name = "joystick reverse" };
	/// <summary>
	/// These statics hold the objects of the scene built last; after a level load the old objects
	/// are destroyed, and any field the new builder does not set still points at them.
	/// </summary>
	public static GameObject play, moreapps, feedback, exit, prompt, yes, no, forever;
	public static Camera hudCamera;
	public static GameObject gas, brake, gear, joystick, wheel, cambutton, dialog, menuButton;
	public static TimeController timer;
	public static CarController dumper, excavator, mixer;
	public static GameObject parking2, parking, follow, worker, smoke, tractor, tractorfollow, concrete;
	/// <summary>
	/// The screen point of the last touch, so Release and Steer's final hold lift or rest the
	/// finger where it last was.
	/// </summary>
	static Vector2 finger;

	/// <summary>
	/// Must run before the first Application.LoadLevel: the player loop calls levels[index]() at
	/// the end of the loading frame, and an index with no builder throws there.
	/// </summary>
	public static void Register ()
	{
		PlayerLoop.levels[0] = Menu;
		PlayerLoop.levels[1] = Level1;
		PlayerLoop.levels[2] = Level2;
	}

	public static void Menu ()
	{
		Camera cam = NewCamera("Main Camera", new Vector3(0, 0, -10), "MainCamera");
		play = Button(cam, "play", 400, 400, 160, 60);
		moreapps = Button(cam, "moreapps", 400, 320, 160, 60);
		feedback = Button(cam, "feedback", 400, 240, 160, 60);
		exit = Button(cam, "exit", 400, 160, 160, 60);
		// The exit prompt has no collider, so a tap over it can only hit yes or no; Main reads its
		// activeSelf after Back.
		prompt = Button(cam, "dialogexit", 400, 240, 400, 300, false);
		prompt.SetActive(false);
		yes = Button(cam, "yes", 300, 60, 120, 60);
		no = Button(cam, "no", 500, 60, 120, 60);
		// The fields are filled right after AddComponent: Awake has already run, but Start only
		// runs on the next frame, when all of them are set.
		mainmenu menu = cam.gameObject.AddComponent<mainmenu>();
		menu.dialogexit = prompt;
		menu.fb = feedback;
		menu.exit = exit;
		menu.play = play;
		menu.moreapps = moreapps;
		menu.yes = yes;
		menu.no = no;
		forever = new GameObject("forever");
		forever.AddComponent<Forever>();
	}

	/// <summary>
	/// The dumper drives onto Parking2, then the excavator onto Parking and digs the sand into it.
	/// </summary>
	public static void Level1 ()
	{
		// Hud comes first because Vehicle and Detection copy hudCamera, the pads, the joystick and
		// the camera button; built later, they would get null or the previous scene's destroyed
		// objects.
		Hud();
		parking2 = Box("Parking2", new Vector3(0, 0, 50), new Vector3(8, 1, 8));
		parking = Box("Parking", new Vector3(20, 0, 50), new Vector3(8, 1, 8));
		parking.SetActive(false);
		dumper = Vehicle("dumper", new Vector3(0, 2, 0));
		Detection2 detection2 = dumper.gameObject.AddComponent<Detection2>();
		detection2.parking = parking2;
		detection2.parkingRef = Part("dumper parking", new Vector3(0, 0, 52)).gameObject;
		detection2.Arrow = Part("dumper arrow", Vector3.up).gameObject;
		detection2.Excavator_parking = parking;
		excavator = Vehicle("excavator", new Vector3(20, 2, 0));
		excavator.gameObject.tag = "excavator";
		excavator.excAnimation = new AnimationClip { name = "dig", length = 6 };
		excavator.excavatorbody = Part("excavator body", Vector3.up).gameObject;
		excavator.excavatorinsand = Part("sand in bucket", Vector3.up).gameObject;
		excavator.paticlesofsnow = Part("sand particles", Vector3.up).gameObject;
		excavator.paticlesofsnow.AddComponent<ParticleRenderer>();
		excavator.xval = -3;
		Detection detection = excavator.gameObject.AddComponent<Detection>();
		detection.parking = parking;
		detection.joystick = joystick;
		detection.mycambutton = cambutton;
		detection.parkingRef = Part("excavator parking", new Vector3(20, 2, 52)).gameObject;
		detection.Arrow = Part("excavator arrow", Vector3.up).gameObject;
		// Four cubes tagged Sandcube at x 40 to 43; Main's dig loop counts the active ones.
		for (int i = 0; i < 4; i++) Part("sand cube", new Vector3(40 + i, 0, 60)).gameObject.tag = "Sandcube";
		// The excavator's parking point, given to the camera as its next target.
		follow = Part("follow", new Vector3(20, 2, 52)).gameObject;
		follow.tag = "follow";
		LevelCamera(dumper.transform, follow.transform);
		worker = Part("worker", new Vector3(6, 0, 50)).gameObject;
		worker.AddComponent<Animation>();
		// A 12 by 4 by 12 trigger round Parking2; the player loop's overlap pass calls
		// mananimate's OnTriggerEnter when a collider such as the dumper's first overlaps it.
		GameObject trigger = Box("worker trigger", new Vector3(0, 3, 50), new Vector3(12, 4, 12));
		trigger.GetComponent<Collider>().isTrigger = true;
		trigger.AddComponent<mananimate>().man = worker;
		smoke = Part("smoke", Vector3.up).gameObject;
		smoke.AddComponent<DelItSelf>();
	}

	/// <summary>
	/// The concrete mixer drives onto Parking2 and pours.
	/// </summary>
	public static void Level2 ()
	{
		Hud();
		parking2 = Box("Parking2", new Vector3(0, 0, 50), new Vector3(8, 1, 8));
		mixer = Vehicle("concrete mixer", new Vector3(0, 2, 0));
		detection3 detection = mixer.gameObject.AddComponent<detection3>();
		detection.parking = parking2;
		detection.parkingRef = Part("mixer parking", new Vector3(0, 0, 52)).gameObject;
		detection.Arrow = Part("mixer arrow", Vector3.up).gameObject;
		detection.particles = Part("concrete particles", Vector3.up).gameObject;
		detection.particles.SetActive(false);
		detection.concreteinexcavator = Part("concrete in mixer", Vector3.up).gameObject;
		// Kept in Scenes.concrete so Main can read the floor concrete's scale after the pour.
		detection.concreteinfloor = concrete = Part("concrete on floor", new Vector3(4, 0, 52)).gameObject;
		tractor = Part("tractor", new Vector3(-6, 0, 52)).gameObject;
		tractor.tag = "tractor";
		tractor.AddComponent<Animation>();
		tractorfollow = Part("tractorfollow", new Vector3(0, 2, 52)).gameObject;
		tractorfollow.tag = "tractorfollow";
		// In this level the camera follows the fixed tractorfollow point, not the mixer, and has
		// no next target.
		LevelCamera(tractorfollow.transform, null);
	}

	/// <summary>
	/// The pads, joystick, steering wheel, camera button and success dialog, seen by their own camera.
	/// </summary>
	static void Hud ()
	{
		// Left untagged so that Camera.main finds the level's MainCamera; the HUD buttons are
		// placed from this camera's screen points, in pixels of an 800 by 480 screen.
		hudCamera = NewCamera("hud camera", new Vector3(0, 10000, 0), "Untagged");
		gas = Button(hudCamera, "gas", 730, 80, 80, 100);
		brake = Button(hudCamera, "brake", 620, 80, 80, 80);
		gear = Button(hudCamera, "gear", 730, 200, 60, 60);
		joystick = Button(hudCamera, "joystick", 400, 100, 100, 100);
		joystick.SetActive(false);
		wheel = Button(hudCamera, "steering wheel", 120, 120, 180, 180);
		cambutton = Button(hudCamera, "camera button", 740, 420, 60, 60);
		cambutton.SetActive(false);
		// The dialog has no collider, so only the menu button, active all along, can be hit;
		// GameDialogs reacts to it only while the dialog is shown.
		dialog = Button(hudCamera, "success dialog", 400, 240, 400, 300, false);
		dialog.SetActive(false);
		menuButton = Button(hudCamera, "menu button", 400, 300, 160, 60);
		// Each level gets a new TimeController whose Start clears the static flags the previous
		// level left.
		timer = new GameObject("timer").AddComponent<TimeController>();
	}

	static CarController Vehicle (string name, Vector3 at)
	{
		// The parts below are all placed at the body's position; nothing parents them, so they
		// stay there when the body moves.
		GameObject body = Box(name, at, new Vector3(2, 2, 4));
		body.AddComponent<Rigidbody>().mass = 2000;
		body.AddComponent<Animation>();
		CarController car = body.AddComponent<CarController>();
		car.wheels = new Transform[4];
		car.tyre = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			car.wheels[i] = Part(name + " wheel " + i, at);
			car.wheels[i].gameObject.AddComponent<WheelCollider>();
			car.tyre[i] = Part(name + " tyre " + i, at);
		}
		car.frdisks = new[] { Part(name + " disk 0", at), Part(name + " disk 1", at) };
		car.Drive = Part(name + " drive", at).gameObject;
		car.enginePower = 300;
		// Rotation projects the steering wheel and casts its rays through this camera every
		// Update.
		car.hcamera = hudCamera;
		car.GasPad = gas;
		car.BreakPad = brake;
		car.GearPad = gear;
		car.joystick = joystick;
		car.gearForward = gearForward;
		car.gearReverse = gearReverse;
		car.joyForward = joyForward;
		car.joyReverse = joyReverse;
		// Rotation finds the CarController in Start, a frame later, so the order of these
		// AddComponent calls does not matter.
		body.AddComponent<Rotation>().steeringWheel = wheel;
		return car;
	}

	static void LevelCamera (Transform target, Transform nextTarget)
	{
		GameObject cam = NewCamera("Main Camera", Vector3.up, "MainCamera").gameObject;
		CameraFollow follow = cam.AddComponent<CameraFollow>();
		follow.target = target;
		follow.nextTarget = nextTarget;
		follow.mycambutton = cambutton;
		follow.hcamera = hudCamera;
		GameDialogs dialogs = cam.AddComponent<GameDialogs>();
		dialogs.successDialog = dialog;
		dialogs.menuButton = menuButton;
		dialogs.hcamera = hudCamera;
	}

	static Camera NewCamera (string name, Vector3 at, string tag)
	{
		Transform cam = Part(name, at);
		cam.gameObject.tag = tag;
		return cam.gameObject.AddComponent<Camera>();
	}

	static Transform Part (string name, Vector3 at)
	{
		Transform part = new GameObject(name).transform;
		part.position = at;
		return part;
	}

	static GameObject Box (string name, Vector3 at, Vector3 size)
	{
		Transform box = Part(name, at);
		box.localScale = size;
		box.gameObject.AddComponent<Collider>();
		return box.gameObject;
	}

	static GameObject Button (Camera cam, string name, float x, float y, float width, float height, bool collider = true)
	{
		// Unless collider is false the button is a box scaled to its pixel size; either way it
		// then moves to the world point under (x, y) at depth 10.
		GameObject button = collider ? Box(name, Vector3.up, new Vector3(width, height, 1)) : Part(name, Vector3.up).gameObject;
		button.transform.position = cam.ScreenToWorldPoint(new Vector3(x, y, 10));
		button.AddComponent<SpriteRenderer>();
		return button;
	}

	/// <summary>
	/// Runs frames of 0.02 s with no touch.
	/// </summary>
	public static void Wait (float seconds)
	{
		// Runs seconds times 50 frames, a part frame counting as whole: Wait(0.5f) runs 25 frames,
		// Wait(1) 50, Wait(0) none.
		for (int i = 0; i < seconds * 50; i++) PlayerLoop.Frame(0.02f);
	}

	public static void Touch (Vector2 at, TouchPhase phase)
	{
		finger = at;
		// The first touch acts as mouse button 0, so Began makes GetMouseButtonDown true for this
		// frame only; the touches are cleared afterwards, so later frames see no finger.
		Input.touches = new[] { new Touch { position = at, phase = phase } };
		PlayerLoop.Frame(0.02f);
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Puts a finger on the button, as the player sees it, and keeps it there.
	/// </summary>
	public static void Press (GameObject button, float seconds)
	{
		// The implicit bool is false for a null or destroyed camera, so in the menu, before the
		// first level or after one is unloaded, Camera.main projects the point.
		Vector2 at = (hudCamera ? hudCamera : Camera.main).WorldToScreenPoint(button.transform.position);
		Touch(at, TouchPhase.Began);
		// Press(gas, 1) runs one Began frame and 50 Stationary ones; once it returns no touch
		// remains, so frames run before Release see the finger lifted.
		for (int i = 0; i < seconds * 50; i++) Touch(at, TouchPhase.Stationary);
	}

	public static void Release ()
	{
		Touch(finger, TouchPhase.Ended);
	}

	public static void Tap (GameObject button)
	{
		// A tap is two frames: Began, then Ended at the same point.
		Press(button, 0);
		Release();
	}

	/// <summary>
	/// Turns the steering wheel clockwise by the given degrees, and keeps holding it.
	/// </summary>
	public static void Steer (float degrees)
	{
		Vector2 centre = hudCamera.WorldToScreenPoint(wheel.transform.position);
		// Touches step clockwise round a 60 pixel circle from the wheel's right side, 10 degrees a
		// frame: Steer(90) gives 10 touches, 0 to -90 degrees, each adding 10 to totalRotation, 90
		// in all.
		for (float a = 0; a <= degrees; a += 10)
			Touch(new Vector2(centre.x + 60 * Mathf.Cos(-a * Mathf.Deg2Rad), centre.y + 60 * Mathf.Sin(-a * Mathf.Deg2Rad)), a == 0 ? TouchPhase.Began : TouchPhase.Moved);
		// One more held frame; after it no touch is left, and Rotation returns the wheel at 360
		// degrees a second, so 90 degrees take a quarter second.
		Touch(finger, TouchPhase.Stationary);
	}

	public static void Key (KeyCode key)
	{
		Input.keyDown = key;
		PlayerLoop.Frame(0.02f);
		Input.keyDown = KeyCode.None;
	}
}

public static class Program
{
	static void Say (string line)
	{
		Debug.Log("[player] " + line);
	}

	/// <summary>
	/// Reports wheel 0 as front and wheel 2 as rear.
	/// </summary>
	static string Wheels (CarController car)
	{
		WheelCollider front = car.wheels[0].GetComponent<WheelCollider>(), rear = car.wheels[2].GetComponent<WheelCollider>();
		return "front motor " + front.motorTorque + " brake " + front.brakeTorque + " steer " + front.steerAngle.ToString("F1")
			+ ", rear motor " + rear.motorTorque + " brake " + rear.brakeTorque + ", engine pitch " + car.carIdle_audio.pitch.ToString("F2");
	}

	public static void Main ()
	{
		Scenes.Register();
		// LoadLevel only schedules; the menu is built at the end of Wait's first frame and its
		// scripts start on the next one.
		Application.LoadLevel(0);
		Scenes.Wait(0.1f);
		Say("taps Feedback");
		Scenes.Tap(Scenes.feedback);
		Say("taps More apps");
		Scenes.Tap(Scenes.moreapps);
		Say("presses Back");
		Scenes.Key(KeyCode.Escape);
		Say("exit prompt shown: " + Scenes.prompt.activeSelf + ", Play shown: " + Scenes.play.activeSelf);
		Say("taps No");
		Scenes.Tap(Scenes.no);
		Say("exit prompt shown: " + Scenes.prompt.activeSelf + ", Play shown: " + Scenes.play.activeSelf);
		Say("taps Play");
		Scenes.Tap(Scenes.play);
		Scenes.Wait(0.5f);

		Say("level 1: holds Gas for a second");
		Scenes.Press(Scenes.gas, 1);
		Say("dumper: " + Wheels(Scenes.dumper));
		Scenes.Release();
		Scenes.Wait(0.5f);
		Say("lets go: " + Wheels(Scenes.dumper));
		Say("taps Gear, holds Gas");
		Scenes.Tap(Scenes.gear);
		Scenes.Press(Scenes.gas, 0.2f);
		Say("gear " + Scenes.gear.GetComponent<SpriteRenderer>().sprite.name + ": " + Wheels(Scenes.dumper));
		Scenes.Release();
		Scenes.Tap(Scenes.gear);
		Say("holds Brake");
		Scenes.Press(Scenes.brake, 0.2f);
		Say("dumper: " + Wheels(Scenes.dumper));
		Scenes.Release();
		Say("turns the steering wheel 90 degrees");
		Scenes.Steer(90);
		Say("dumper: " + Wheels(Scenes.dumper));
		Scenes.Release();
		Scenes.Wait(1);
		Say("lets go of the wheel: " + Wheels(Scenes.dumper));

		Say("drives the dumper onto Parking2, past the worker");
		// The vehicle is put straight onto the pad rather than driven; the short wait lets the
		// trigger pass see the overlap.
		Scenes.dumper.transform.position = new Vector3(0, 2, 50);
		Scenes.Wait(0.1f);
		Say("dumper at " + Scenes.dumper.transform.position + ", worker plays Take 001: " + Scenes.worker.animation.IsPlaying("Take 001"));
		Scenes.Wait(3.1f);
		Say("excavator's parking shown: " + Scenes.parking.activeSelf + ", camera at " + Camera.main.transform.position);
		Say("drives the excavator onto Parking");
		Scenes.excavator.transform.position = new Vector3(20, 2, 50);
		Scenes.Wait(0.1f);
		Say("excavator at " + Scenes.excavator.transform.position + ", joystick shown: " + Scenes.joystick.activeSelf + ", camera at " + Camera.main.transform.position);
		Say("taps the camera button");
		Scenes.Tap(Scenes.cambutton);
		Say("camera at " + Camera.main.transform.position);
		// At most 5 digs, each a joystick tap then 8 seconds, longer than the 6 second dig clip;
		// it ends early once at most one sand cube is active.
		for (int digs = 0; GameObject.FindGameObjectsWithTag("Sandcube").Length > 1 && digs < 5; digs++)
		{
			Say("taps the joystick");
			Scenes.Tap(Scenes.joystick);
			Scenes.Wait(8);
			Say("sand heap " + Scenes.excavator.sandindumper.transform.localScale + ", sand cubes left " + GameObject.FindGameObjectsWithTag("Sandcube").Length);
		}
		Scenes.Wait(6);
		Say("gas pad shown: " + Scenes.gas.activeSelf + ", camera at " + Camera.main.transform.position + ", success dialog shown: " + Scenes.dialog.activeSelf);
		Say("taps the dialog's menu button");
		Scenes.Tap(Scenes.menuButton);
		Scenes.Wait(0.5f);

		Say("the example loads level 2");
		// Level 2 is loaded directly, not through the menu's Play; the level 1 fields in Scenes
		// still refer to destroyed objects.
		Application.LoadLevel(2);
		Scenes.Wait(0.5f);
		Say("drives the concrete mixer onto Parking2");
		Scenes.mixer.transform.position = new Vector3(0, 2, 50);
		Scenes.Wait(1.5f);
		Say("mixer at " + Scenes.mixer.transform.position + ", tractor plays Take 001: " + Scenes.tractor.animation.IsPlaying("Take 001"));
		Scenes.Wait(3.5f);
		Say("concrete " + Scenes.concrete.transform.localScale + ", success dialog shown: " + Scenes.dialog.activeSelf);
		Say("taps the dialog's menu button");
		Scenes.Tap(Scenes.menuButton);
		Scenes.Wait(0.5f);
		Say("taps Exit");
		// hudCamera went with level 2, so these taps are placed through the menu's Camera.main.
		Scenes.Tap(Scenes.exit);
		Say("taps Yes");
		Scenes.Tap(Scenes.yes);
	}
}
