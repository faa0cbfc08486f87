using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scenes, one test for each thing the player does; the engine stand-in is
/// static, so tests run one by one.
/// </summary>
public class GameTest
{
	/// <summary>
	/// xUnit builds a new GameTest for each fact, so every test starts with an empty log. Within
	/// one test the log keeps growing across Loads.
	/// </summary>
	StringWriter log = new StringWriter();

	/// <summary>
	/// Sets the screen width and platform before loading, so the level is loaded with them in
	/// place; 800 and Android are the defaults most tests use.
	/// </summary>
	void Load (int level, int screenWidth = 800, RuntimePlatform platform = RuntimePlatform.Android)
	{
		Screen.width = screenWidth;
		Application.platform = platform;
		// Console is rerouted on every load because each test owns a new writer while Console.Out
		// is process-wide.
		Console.SetOut(log);
		Scenes.Register();
		Application.LoadLevel(level);
		// Runs a tenth of a second of frames so the loaded level's objects are live before the
		// test acts.
		Scenes.Wait(0.1f);
	}

	/// <summary>
	/// Index n picks an entry of the car's wheels. The tests treat 0 and 1 as the steered front
	/// pair, and 2 and 3 as the rear pair that is driven by default.
	/// </summary>
	static WheelCollider Wheel (CarController car, int n)
	{
		return car.wheels[n].GetComponent<WheelCollider>();
	}

	/// <summary>
	/// Parks the dumper and waits past the 3 s that the dumper test shows before the parking spot
	/// reopens. Then it parks the excavator beside it and runs one more tenth of a second so that
	/// arrival is handled.
	/// </summary>
	static void ParkBoth ()
	{
		Scenes.dumper.transform.position = new Vector3(0, 2, 50);
		Scenes.Wait(3.2f);
		Scenes.excavator.transform.position = new Vector3(20, 2, 50);
		Scenes.Wait(0.1f);
	}

	[Fact]
	public void MenuOpensWithAdsAndShowsTheEndInterstitialOnReturn ()
	{
		Load(0);
		Assert.Contains("MoPub: banner banner set up at TopLeft", log.ToString());
		Assert.Contains("MoPub: banner shown", log.ToString());
		Assert.Contains("MoPub: interstitial-gameplay-end loaded", log.ToString());
		Assert.Contains("MoPub: interstitial-exit loaded", log.ToString());
		Assert.Contains("MoPub: interstitial-selection loaded", log.ToString());
		Scenes.Tap(Scenes.play);
		// Loading the menu again is the return from level 1, after which the end interstitial is
		// expected in the log.
		Load(0);
		Assert.Contains("MoPub: interstitial-gameplay-end shown", log.ToString());
	}

	[Fact]
	public void PlayGreysAndLoadsLevel1 ()
	{
		Load(0);
		GameObject play = Scenes.play;
		Scenes.Tap(play);
		Assert.Equal(Color.gray, play.GetComponent<SpriteRenderer>().color);
		// A destroyed engine object converts to false, so this checks that the menu was unloaded
		// and that level 1's dumper exists.
		Assert.False(play);
		Assert.True(Scenes.dumper);
	}

	[Fact]
	public void MoreAppsOpensTheStoreSearch ()
	{
		Load(0);
		Scenes.Tap(Scenes.moreapps);
		Assert.Contains("Application.OpenURL market://search?q=", log.ToString());
	}

	[Fact]
	public void FeedbackOpensTheFeedbackMail ()
	{
		Load(0);
		Scenes.Tap(Scenes.feedback);
		Assert.Contains("Application.OpenURL mailto:" + AGameUtils.feedbackAddress + "?subject=", log.ToString());
	}

	[Fact]
	public void ExitPromptHidesTheButtonsNoBringsThemBackYesQuits ()
	{
		Load(0);
		Scenes.Tap(Scenes.exit);
		Assert.True(Scenes.prompt.activeSelf);
		Assert.False(Scenes.play.activeSelf || Scenes.moreapps.activeSelf || Scenes.feedback.activeSelf || Scenes.exit.activeSelf);
		Scenes.Tap(Scenes.no);
		Assert.False(Scenes.prompt.activeSelf);
		Assert.True(Scenes.play.activeSelf && Scenes.moreapps.activeSelf && Scenes.feedback.activeSelf && Scenes.exit.activeSelf);
		Assert.DoesNotContain("Application.Quit", log.ToString());
		Scenes.Tap(Scenes.yes);
		Assert.Contains("Application.Quit", log.ToString());
	}

	[Fact]
	public void BackKeyOpensTheExitPromptWithTheExitInterstitial ()
	{
		Load(0);
		Scenes.Key(KeyCode.Escape);
		Assert.True(Scenes.prompt.activeSelf);
		Assert.False(Scenes.play.activeSelf);
		Assert.Contains("MoPub: interstitial-exit shown", log.ToString());
	}

	[Fact]
	public void ATapOnNoButtonDoesNothing ()
	{
		Load(0);
		// A began and an ended touch at a screen point where no button lies. Nothing may change
		// and no Application call may be logged.
		Scenes.Touch(new Vector2(30, 460), TouchPhase.Began);
		Scenes.Touch(new Vector2(30, 460), TouchPhase.Ended);
		Assert.True(Scenes.play && Scenes.play.activeSelf);
		Assert.False(Scenes.prompt.activeSelf);
		Assert.DoesNotContain("Application.", log.ToString());
	}

	[Fact]
	public void GasDrivesTheRearWheelsTiltsThePadAndRaisesThePitch ()
	{
		Load(1);
		Scenes.Press(Scenes.gas, 1);
		// Expected torque is 0.6 × 300 = 180 on each rear wheel, compared to three decimals.
		Assert.Equal(0.6f * 300, Wheel(Scenes.dumper, 2).motorTorque, 3);
		Assert.Equal(0.6f * 300, Wheel(Scenes.dumper, 3).motorTorque, 3);
		Assert.Equal(0, Wheel(Scenes.dumper, 0).motorTorque);
		Assert.Equal(0, Wheel(Scenes.dumper, 2).brakeTorque);
		Assert.Equal(30, Scenes.gas.transform.localRotation.eulerAngles.x, 1);
		Assert.Equal(1.41f, Scenes.dumper.carIdle_audio.pitch, 2);
		Scenes.Release();
		Scenes.Wait(0.5f);
		Assert.Equal(0, Wheel(Scenes.dumper, 2).motorTorque);
		Assert.True(Scenes.dumper.carIdle_audio.pitch <= 1);

		PlayerPrefs.SetInt("fourwheeldrive", 1);
		Load(1);
		PlayerPrefs.SetInt("fourwheeldrive", 0);
		Scenes.Press(Scenes.gas, 0.1f);
		// With four-wheel drive a front wheel gets the same 180.
		Assert.Equal(0.6f * 300, Wheel(Scenes.dumper, 0).motorTorque, 3);
	}

	[Fact]
	public void GearPadSwitchesToReverseAndBack ()
	{
		Load(1);
		Scenes.Tap(Scenes.gear);
		Assert.Same(Scenes.gearReverse, Scenes.gear.GetComponent<SpriteRenderer>().sprite);
		Scenes.Press(Scenes.gas, 0.1f);
		// In reverse the same press gives −180.
		Assert.Equal(-0.6f * 300, Wheel(Scenes.dumper, 2).motorTorque, 3);
		Scenes.Release();
		Scenes.Tap(Scenes.gear);
		Assert.Same(Scenes.gearForward, Scenes.gear.GetComponent<SpriteRenderer>().sprite);
		Scenes.Press(Scenes.gas, 0.1f);
		Assert.Equal(0.6f * 300, Wheel(Scenes.dumper, 2).motorTorque, 3);
	}

	[Fact]
	public void BrakeHoldsAllWheelsWithNoDrive ()
	{
		Load(1);
		Scenes.dumper.Center_of_Mass_Break = new Vector3(0, -1, 0);
		Scenes.Press(Scenes.brake, 0.1f);
		// The brake expectation scales with the 0.1 passed to Press: 2000 × 0.1 = 200 on every
		// wheel. Gas torque, by contrast, stays 180 whether Press gets 1 or 0.1.
		for (int n = 0; n < 4; n++) Assert.Equal(2000 * 0.1f, Wheel(Scenes.dumper, n).brakeTorque, 3);
		Assert.Equal(0, Wheel(Scenes.dumper, 2).motorTorque);
		Assert.Equal(-1, Scenes.dumper.rigidbody.centerOfMass.y);

		PlayerPrefs.SetInt("fourwheeldrive", 1);
		Load(1);
		PlayerPrefs.SetInt("fourwheeldrive", 0);
		Scenes.Press(Scenes.gas, 0.1f);
		Scenes.Press(Scenes.brake, 0.1f);
		// Braking also clears the front-wheel drive torque that the gas press had set.
		Assert.Equal(0, Wheel(Scenes.dumper, 0).motorTorque);
	}

	[Fact]
	public void SteeringWheelTurnsTheFrontWheelsAndComesBack ()
	{
		Load(1);
		Scenes.Steer(90);
		// Steer angle is the steering wheel's rotation divided by 18, so 90 gives 5 degrees on
		// both front wheels and on the front disk.
		Assert.Equal(90 / 18f, Wheel(Scenes.dumper, 0).steerAngle, 2);
		Assert.Equal(90 / 18f, Wheel(Scenes.dumper, 1).steerAngle, 2);
		Assert.Equal(90 / 18f, Scenes.dumper.frdisks[1].localRotation.eulerAngles.y, 1);
		Scenes.Release();
		Scenes.Wait(0.5f);
		Assert.Equal(0, Wheel(Scenes.dumper, 0).steerAngle);
		Assert.Equal(0, Scenes.dumper.totalRotation);

		// A 350-degree turn is expected to stop at 270, giving 270 / 18 = 15 degrees.
		Scenes.Steer(350);
		Assert.Equal(270, Scenes.dumper.totalRotation);
		Assert.Equal(270 / 18f, Wheel(Scenes.dumper, 0).steerAngle, 2);
	}

	[Fact]
	public void PadsDoNothingOnceTimeIsOver ()
	{
		Load(1);
		// Cutting the timer to 0.1 s and then waiting 0.2 s runs it out.
		Scenes.timer.timeLeft = 0.1f;
		Scenes.Wait(0.2f);
		Assert.True(TimeController.isTimeOver);
		Scenes.Press(Scenes.gas, 0.1f);
		Assert.Equal(0, Wheel(Scenes.dumper, 2).motorTorque);
	}

	[Fact]
	public void TyresTurnWithTheirWheelsAndPadsKeepTheirOffsetFromTheRightEdge ()
	{
		// At 1600 px, twice the default width, the pads' offsets from the right edge double: 70
		// becomes 140 and 180 becomes 360 px.
		Load(1, 1600);
		Assert.Equal(1600 - 70 * 2, Scenes.hudCamera.WorldToScreenPoint(Scenes.gas.transform.position).x, 2);
		Assert.Equal(1600 - 180 * 2, Scenes.hudCamera.WorldToScreenPoint(Scenes.brake.transform.position).x, 2);
		// 60 rpm is one turn a second, so 0.1 s of frames turns the tyre 360 × 0.1 = 36 degrees
		// about x. The front tyre's wheel has no rpm and stays at 0.
		Wheel(Scenes.dumper, 2).rpm = 60;
		Scenes.Wait(0.1f);
		Assert.Equal(36, Scenes.dumper.tyre[2].localRotation.eulerAngles.x, 1);
		Assert.Equal(0, Scenes.dumper.tyre[0].localRotation.eulerAngles.x);
	}

	[Fact]
	public void DumperParksThenTheExcavatorStageOpens ()
	{
		PlayerPrefs.SetInt("fourwheeldrive", 1);
		Load(1);
		PlayerPrefs.SetInt("fourwheeldrive", 0);
		Scenes.Press(Scenes.gas, 0.1f);
		// Placing the dumper at z 50 parks it. The next press checks that front drive is cut once
		// it stands at the spot.
		Scenes.dumper.transform.position = new Vector3(0, 2, 50);
		Scenes.Press(Scenes.gas, 0.1f);
		Assert.Equal(0, Wheel(Scenes.dumper, 0).motorTorque);
		Scenes.Release();
		Scenes.Wait(0.1f);
		// Vector3 prints one decimal per axis, so the string pins the snapped position at z 52.
		Assert.Equal("(0.0, 2.0, 52.0)", Scenes.dumper.transform.position.ToString());
		Assert.True(Scenes.dumper.rigidbody.isKinematic);
		Assert.False(Scenes.parking2.activeSelf);
		Assert.False(Scenes.dumper.GetComponent<Rotation>().enabled);
		Scenes.Press(Scenes.gas, 0.1f);
		Assert.Equal(0, Wheel(Scenes.dumper, 2).motorTorque);
		Scenes.Release();
		Assert.False(Scenes.parking.activeSelf);
		// The parking spot reappears 3 s after the dumper parks, and the main camera then follows
		// the follow target.
		Scenes.Wait(3);
		Assert.True(Scenes.parking.activeSelf);
		Assert.Same(Scenes.follow.transform, Camera.main.GetComponent<CameraFollow>().target);
	}

	[Fact]
	public void ExcavatorParksShowsItsControlsAndSwitchesTheCamera ()
	{
		Load(1);
		Scenes.dumper.transform.position = new Vector3(0, 2, 50);
		Scenes.Wait(3.2f);
		Vector3 view = Camera.main.transform.position;
		Scenes.excavator.transform.position = new Vector3(20, 2, 50);
		// Single 0.02 s frames show the order of events: the park, brake and camera move happen
		// first, and the joystick appears only on the next frame.
		PlayerLoop.Frame(0.02f);
		Assert.Equal("(20.0, 2.0, 52.0)", Scenes.excavator.transform.position.ToString());
		Assert.Equal(2000 * 0.9f, Wheel(Scenes.excavator, 3).brakeTorque, 3);
		Assert.True(Scenes.parking.activeSelf && Scenes.cambutton.activeSelf);
		Assert.False(Scenes.joystick.activeSelf);
		Assert.NotEqual(view, Camera.main.transform.position);
		PlayerLoop.Frame(0.02f);
		Assert.True(Scenes.joystick.activeSelf);
		Scenes.Tap(Scenes.cambutton);
		// The camera button returns the main camera to the view saved before the excavator parked.
		Assert.Equal(view, Camera.main.transform.position);
	}

	[Fact]
	public void JoystickDigsAndLoadsOneCube ()
	{
		Load(1);
		ParkBoth();
		Scenes.Tap(Scenes.joystick);
		Assert.True(Scenes.excavator.animation.IsPlaying("dig"));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Sandcube").Length);
		GameObject heap = Scenes.excavator.sandindumper;
		Scenes.Tap(Scenes.joystick);
		// A second tap during a dig keeps the same heap, so taps do not start overlapping digs.
		Assert.Same(heap, Scenes.excavator.sandindumper);
		Scenes.Wait(3);
		Assert.True(heap.activeSelf && Scenes.excavator.paticlesofsnow.activeSelf);
		Assert.InRange(Scenes.excavator.excavatorbody.transform.rotation.eulerAngles.y, 30, 90);
		Scenes.Wait(3.5f);
		// Between 6 and 6.5 s the heap has grown to scale (2, 4, 1.5), placed at the excavator's x
		// plus xval.
		Assert.Equal("(2.0, 4.0, 1.5)", heap.transform.localScale.ToString());
		Assert.Equal(20 + Scenes.excavator.xval, heap.transform.position.x);
		Assert.True(Scenes.excavator.isAnimationFinished);
		Scenes.Wait(0.6f);
		Assert.False(Scenes.excavator.isAnimationFinished);
		Scenes.Wait(1.5f);
		Assert.InRange(Mathf.DeltaAngle(0, Scenes.excavator.excavatorbody.transform.rotation.eulerAngles.y), -10, 10);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Sandcube").Length);

		// The same first dig is checked on iPhone, since Load takes the platform.
		Load(1, 800, RuntimePlatform.IPhonePlayer);
		ParkBoth();
		Scenes.Tap(Scenes.joystick);
		Assert.True(Scenes.excavator.animation.IsPlaying("dig"));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Sandcube").Length);
	}

	[Fact]
	public void LastCubeEndsTheLevelWithTheSuccessDialog ()
	{
		Load(1);
		ParkBoth();
		// Three digs of 8 s each use up the cubes, and the dialog must stay hidden before each
		// one.
		for (int dig = 0; dig < 3; dig++)
		{
			Assert.False(Scenes.dialog.activeSelf);
			Scenes.Tap(Scenes.joystick);
			Scenes.Wait(8);
		}
		Assert.False(Scenes.gas.activeSelf || Scenes.brake.activeSelf || Scenes.gear.activeSelf);
		Scenes.Wait(6.5f);
		// After the end sequence the follow target has turned to 190 degrees, and the main camera
		// sits 25 units from it.
		Assert.Equal(190, Scenes.follow.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(25, (Camera.main.transform.position - Scenes.follow.transform.position).magnitude, 2);
		Assert.Equal(1, Scenes.excavator.sandindumper.transform.localScale.z, 2);
		Assert.True(Scenes.dialog.activeSelf && TimeController.isGamePaused);
		// Exactly one log line may start with this text over the whole test, across both loads.
		Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("IN THE MAIN"));
		Scenes.Tap(Scenes.menuButton);
		// The menu button brings back the menu's play button.
		Assert.True(Scenes.play);
	}

	[Fact]
	public void ConcreteMixerParksAndPours ()
	{
		Load(2);
		Scenes.mixer.transform.position = new Vector3(0, 2, 50);
		Scenes.Wait(1.2f);
		// The mixer parks within 1.2 s. The tractor's follow target turns to 300 degrees with the
		// camera 25 units off, and the dialog waits for the pour, about 3.1 s more.
		Assert.Equal("(0.0, 2.0, 52.0)", Scenes.mixer.transform.position.ToString());
		Assert.Equal(300, Scenes.tractorfollow.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(25, (Camera.main.transform.position - Scenes.tractorfollow.transform.position).magnitude, 2);
		Assert.True(Scenes.tractor.animation.IsPlaying("Take 001"));
		Assert.False(Scenes.dialog.activeSelf);
		Scenes.Wait(3.1f);
		Assert.Equal("(2.0, 4.0, 1.5)", Scenes.concrete.transform.localScale.ToString());
		Assert.True(Scenes.dialog.activeSelf);
	}

	[Fact]
	public void WorkerPlaysHisAnimationWhenAColliderEntersHisTrigger ()
	{
		Load(1);
		Assert.False(Scenes.worker.animation.IsPlaying("Take 001"));
		Scenes.dumper.transform.position = new Vector3(0, 2, 50);
		// One frame is enough for the dumper's box to enter the worker's trigger.
		PlayerLoop.Frame(0.02f);
		Assert.True(Scenes.worker.animation.IsPlaying("Take 001"));
	}

	[Fact]
	public void DelItSelfRisesAndForeverKeepsOneInstance ()
	{
		Load(1);
		float y = Scenes.smoke.transform.position.y;
		PlayerLoop.Frame(0.02f);
		// The smoke rises 0.1 in one 0.02 s frame.
		Assert.Equal(y + 0.1f, Scenes.smoke.transform.position.y, 4);
		Load(0);
		Forever first = Forever.instance;
		// A second menu load keeps the first Forever, which stays alive, while the copy the
		// reloaded scene made is gone.
		Load(0);
		Assert.Same(first, Forever.instance);
		Assert.True(first);
		Assert.False(Scenes.forever);
	}
}
