/*
 * Drives level 1 from its start through the shared Play helpers: a test loads the scene, steps
 * frames on Host, puts mouse or touch input on named pads and buttons, then reads the truck's
 * CarController, wheel colliders, camera and HUD. StartRun loads level 1 and steps two frames, so
 * later steps begin with GameStart already raised. Durations are frame counts, or seconds divided
 * by Host.TimeStep, and several expected values are derived from that step. Tests run one after
 * another because they share Console output and static singletons.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 6 and 16: the start of a run, the pads and buttons, the truck, the camera and the wheels.</summary>
public class DrivingTests : Play
{
	[Fact]
	public void TheStart_CreatesPathAndTruck_RaisesGameStartAfterItsListeners_AndShowsTheHud()
	{
		Host.LoadLevel(1);
		// The handler is added after the load but before any frame, so the count shows that
		// GameStart is raised on the second frame and not the first.
		int tStarts = 0;
		EventManager.instance.GameStart += () => tStarts++;
		Host.Frame();
		Assert.Equal(0, tStarts);
		Host.Frame();
		Assert.Equal(1, tStarts);
		Assert.NotNull(GameObject.Find("Path1(Clone)"));
		Assert.Equal("Car1(Clone)", Truck.name);
		// The camera follower must be targeting the truck created for this run.
		Assert.Same(Truck.transform, Camera.main.GetComponent<CameraFallow>()._TargetObject);
		Assert.NotNull(GameObject.Find("GamePlay(Clone)"));
		// The HUD start is expected to ask for a top banner ad, which shows up in the captured
		// console log.
		Assert.Contains("Show_Banner_Top_Ads", Log.ToString());
		HealthManagement tHud = HealthManagement.instance;
		Assert.Equal("1", tHud._LevelCountText.text);
		Assert.Equal("60", tHud._TotalTimeText.text);
		// A full life bar has an x scale of 0.2, and later damage shrinks it from there.
		Assert.Equal(0.2f, tHud._LifeBar.transform.localScale.x, 4);
		Assert.Equal("0", tHud._CoinText.text);
	}

	[Fact]
	public void HoldingAPad_DrivesTheRearWheels_AndLeavingItStops()
	{
		StartRun();
		Hold("RIGHT");
		Frames(3);
		Assert.True(Car._Right);
		// Off rock, only the two rear colliders get the motor torque and the front ones stay at
		// zero.
		Assert.Equal(Car._MaxTorque, Car._RLWheelCollider.motorTorque);
		Assert.Equal(Car._MaxTorque, Car._RRWheelCollider.motorTorque);
		Assert.Equal(0f, Car._FLWheelCollider.motorTorque);
		Seconds(1);
		Assert.True(Truck.transform.position.x > 5f);
		// Speed is 2π × 0.5 × 0.06 × rpm, rounded: at 100 rpm that is 3.1416 × 0.06 × 100 = 18.85,
		// shown as 19.
		Assert.Equal(Mathf.Round(6.28318548f * 0.5f * 0.06f * Car._RLWheelCollider.rpm), Car.CarSpeed);
		// The button is still down but has moved off the pad to the screen middle, and that alone
		// ends the steering.
		Input.SetMouse(new Vector3(400f, 240f), true);
		Frames(2);
		Assert.False(Car._Right);
		Assert.Equal(0f, Car._RLWheelCollider.motorTorque);
		// Releasing and stepping one frame makes the next Hold a fresh press.
		Input.SetMouse(new Vector3(400f, 240f), false);
		Host.Frame();
		Hold("LEFT");
		Frames(3);
		// LEFT drives the rear wheels with negative torque.
		Assert.Equal(-Car._MaxTorque, Car._RRWheelCollider.motorTorque);
	}

	[Fact]
	public void ATouchOnAPad_SteersThroughHandleTouch()
	{
		StartRun();
		Vector2 tPad = Scenes.PointOn("RIGHT");
		// The touch goes through Began, Stationary and Ended in that order, with one frame each,
		// and the flag is read after Stationary and again after Ended.
		Input.SetTouches(new Touch { position = tPad, phase = TouchPhase.Began });
		Host.Frame();
		Input.SetTouches(new Touch { position = tPad, phase = TouchPhase.Stationary });
		Host.Frame();
		Assert.True(Car._Right);
		Input.SetTouches(new Touch { position = tPad, phase = TouchPhase.Ended });
		Host.Frame();
		Assert.False(Car._Right);
	}

	[Fact]
	public void OnRock_AllWheelsDrive_AndTheAcceleratorPlaysAtMostOncePerInterval()
	{
		StartRun();
		// The rock flag is set directly, so the front wheels get torque without the truck touching
		// a rock.
		Car._OnRock = true;
		Hold("RIGHT");
		Seconds(0.5f);
		Assert.Equal(Car._MaxTorque, Car._FLWheelCollider.motorTorque);
		Assert.Equal(Car._MaxTorque, Car._FRWheelCollider.motorTorque);
		// Half a second of frames logs only three to five accelerator lines, so the sound is
		// spaced out in time and not played every frame.
		Assert.InRange(Count("Sound: Accelerator at volume 10"), 3, 5);
	}

	[Fact]
	public void AtTheForwardLimit_TheRearWheelsBrake_UnderItTheyLetGo_AndOutsideRunningTheFlagsClear()
	{
		StartRun();
		Hold("RIGHT");
		Seconds(2);
		// After two seconds of driving, the speed sits within one of the forward limit, and both
		// rear wheels hold a brake torque of 20.
		Assert.Equal(20f, Car._RLWheelCollider.brakeTorque);
		Assert.Equal(20f, Car._RRWheelCollider.brakeTorque);
		Assert.InRange(Car.CarSpeed, Car._MaxForwardSpeed - 1f, Car._MaxForwardSpeed + 1f);
		// Releasing at the origin and waiting half a second lets the rear brakes go back to zero.
		Input.SetMouse(Vector3.zero, false);
		Seconds(0.5f);
		Assert.Equal(0f, Car._RRWheelCollider.brakeTorque);
		// Once the state is not Running, both steering flags are cleared within one frame even
		// though they were set by hand.
		GameManager.instance._GameState = GameManager.GameState.GameOver;
		Car._Left = Car._Right = true;
		Host.Frame();
		Assert.False(Car._Left || Car._Right);
	}

	[Fact]
	public void HoldingTheOnScreenButtons_DrivesTheRearWheels_UntilReleasedOrPointedAway()
	{
		StartRun();
		// Button "2" drives forward and button "1" drives in reverse, and the material name shows
		// Pressed or Unpressed.
		Hold("2");
		Frames(2);
		Assert.Equal(Car._MaxTorque, Car._RLWheelCollider.motorTorque);
		Assert.Equal("Pressed", GameObject.Find("2").renderer.material.name);
		Hold("2", false);
		Frames(2);
		Assert.Equal(0f, Car._RLWheelCollider.motorTorque);
		Assert.Equal("Unpressed", GameObject.Find("2").renderer.material.name);
		Hold("1");
		Frames(2);
		Assert.Equal(-Car._MaxTorque, Car._RRWheelCollider.motorTorque);
		// Pointing at the screen middle with the button held releases the reverse button just like
		// lifting it.
		Input.SetMouse(new Vector3(400f, 240f), true);
		Host.Frame();
		Assert.Equal(0f, Car._RRWheelCollider.motorTorque);
	}

	[Fact]
	public void OffTheGround_TheTruckSpinsAndFalls_TheCameraMeasuresThePeak_AndItLandsAgain()
	{
		StartRun();
		// Lifting the truck to y 6 with an upward speed of 1 leaves it in the air after one frame,
		// where it gets a spin of -0.65 about z and its vertical speed drops from 1 to 0.9.
		Truck.transform.position = new Vector3(0f, 6f, 0f);
		Truck.rigidbody.velocity = new Vector3(0f, 1f, 0f);
		Host.Frame();
		float tTakeOff = Truck.transform.position.y;
		Assert.False(Car.IsGrounded);
		Assert.Equal(tTakeOff, CameraFallow._CameraFallow.TakeOffPosition);
		Assert.Equal(-0.65f, Truck.rigidbody.angularVelocity.z, 4);
		Assert.Equal(0.9f, Truck.rigidbody.velocity.y, 4);
		// The highest y over 20 frames, minus the take-off height, must equal the camera's
		// MaxDistance.
		float tPeak = tTakeOff;
		for (int i = 0; i < 20; i++)
		{
			Host.Frame();
			tPeak = Math.Max(tPeak, Truck.transform.position.y);
		}
		Assert.Equal(tPeak - tTakeOff, CameraFallow._CameraFallow.MaxDistance, 4);
		// Three seconds are enough to fall back onto the path, where the rear-right collider
		// touches ground again.
		Seconds(3);
		Assert.True(Car.IsGrounded);
		Assert.True(Car._RRWheelCollider.isGrounded);
	}

	[Fact]
	public void TheCamera_FollowsAtAnOffset_AndEasesItsSizeWithinItsLimits()
	{
		StartRun();
		Vector3 t = Truck.transform.position;
		// The camera sits 6 right of and 2 above the truck, at z -10.
		Assert.Equal(new Vector3(t.x + 6f, t.y + 2f, -10f), Camera.main.transform.position);
		// The size starts at 7 and eases down by 3 per second over the two frames of StartRun, so
		// a step of 0.02 would give 7 - 0.12 = 6.88.
		Assert.Equal(7f - 2 * 3f * Host.TimeStep, Camera.main.orthographicSize, 4);
		// Kinematic keeps the truck held at height 20, so the size can grow until it stops at its
		// upper limit of 15.5.
		Truck.rigidbody.isKinematic = true;
		Truck.transform.position = new Vector3(0f, 20f, 0f);
		Seconds(5);
		Assert.Equal(15.5f, Camera.main.orthographicSize);
		// SetCamera puts the size straight back to 7.
		CameraFallow._CameraFallow.SetCamera();
		Assert.Equal(7f, Camera.main.orthographicSize);
	}

	[Fact]
	public void TheWheels_TurnByRpm_SitOnTheGround_AndRaiseDustAtLowRpm()
	{
		StartRun();
		WheelController tWheel = GameObject.Find("RLWheel").GetComponent<WheelController>();
		// On flat ground the rear-left wheel sits at y 0.5.
		Assert.Equal(0.5f, tWheel.transform.position.y, 4);
		Hold("RIGHT");
		Frames(4);
		// During the first low-rpm frames the rear-left dust is on, and no front-right dust object
		// exists.
		Assert.True(tWheel._Particle.activeSelf);
		Assert.Null(GameObject.Find("FRDust"));
		float tTurn = tWheel.transform.localEulerAngles.z;
		Host.Frame();
		// Each frame the wheel turns by rpm / 60 × 360 × step degrees, backwards about z: at 60
		// rpm and a step of 0.02 that is 7.2 degrees.
		Assert.Equal(tTurn - tWheel._WheelCollider.rpm / 60f * 360f * Host.TimeStep, tWheel.transform.localEulerAngles.z, 3);
		Seconds(1);
		// After a second the rpm is higher and the dust is off again, and RLSoccer keeps the
		// wheel's x.
		Assert.False(tWheel._Particle.activeSelf);
		Assert.Equal(tWheel.transform.position.x, GameObject.Find("RLSoccer").transform.position.x, 4);
		Truck.rigidbody.isKinematic = true;
		// With the truck held at y 5, the wheel hangs 0.2 below its 4.5 seat, at 4.3.
		Truck.transform.position = new Vector3(0f, 5f, 0f);
		Host.Frame();
		Assert.Equal(4.5f - 0.2f, tWheel.transform.position.y, 4);
	}

	[Fact]
	public void InitialSpeedBoostsForAWhile_ApplyBreakLowersTheLimits_AndReviveStops()
	{
		StartRun();
		// InitialSpeed(1) raises the limits to 250 and 200 at once, and after about a second they
		// fall to 175 and 150.
		Car.StartCoroutine(Car.InitialSpeed(1f));
		Assert.Equal(250f, Car._MaxForwardSpeed);
		Assert.Equal(200f, Car._MaxTorque);
		Seconds(1.1f);
		Assert.Equal(175f, Car._MaxForwardSpeed);
		Assert.Equal(150f, Car._MaxTorque);
		Truck.rigidbody.velocity = new Vector3(3f, 0f, 0f);
		// On the ground, ApplyBreak takes 10 off both limits and stops the truck dead.
		Car.StartCoroutine(Car.ApplyBreak());
		Assert.Equal(165f, Car._MaxForwardSpeed);
		Assert.Equal(140f, Car._MaxTorque);
		Assert.Equal(Vector3.zero, Truck.rigidbody.velocity);
		Truck.transform.position = new Vector3(0f, 6f, 0f);
		Host.Frame();
		float tFall = Truck.rigidbody.velocity.y;
		// In the air it only pushes the vertical speed 0.5 further down and leaves the limits at
		// 165.
		Car.StartCoroutine(Car.ApplyBreak());
		Assert.Equal(tFall - 0.5f, Truck.rigidbody.velocity.y, 4);
		Assert.Equal(165f, Car._MaxForwardSpeed);
		// Reviving puts the limits back to 175 and 150 and clears the velocity.
		Car.ReviveCarFromLastChkPoint();
		Assert.Equal(175f, Car._MaxForwardSpeed);
		Assert.Equal(150f, Car._MaxTorque);
		Assert.Equal(Vector3.zero, Truck.rigidbody.velocity);
	}
}
