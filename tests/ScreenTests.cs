/*
 * Drives the screens shown over a run: the level complete buttons, star rating, back key,
 * selection before settling, pause and resume, and the shop. Click presses and releases a named
 * object over two frames, and screens are found by their clone names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 to 15: the level complete screen, pause and resume, and the shop.</summary>
public class ScreenTests : Play
{
	[Fact]
	public void TheLevelCompleteScreen_Restarts_Continues_AndGoesHome()
	{
		StartRun();
		Finish();
		// The level complete screen asks for a full-screen ad and activates background ads.
		Assert.Contains("Show_FullScreen_Ads", Log.ToString());
		Assert.Equal(eEXTERNAL_BackGround_FullAds.Activate, ExternalInterfaceHandler.Instance.ExternalBackGroundAds);
		// Life and both health values are lowered so the restart can be seen to reset them.
		LevelHandler.instance._Life = 1;
		Healthmanage.instance._Health = HealthManagement.instance._Health = 10f;
		Click("Restart");
		Assert.NotNull(GameObject.Find("GamePlay(Clone)"));
		Assert.Equal(GameManager.GameState.Running, State);
		Assert.Equal(new Vector3(0f, 1f, 0f), Truck.transform.position);
		// The restart puts the truck back at (0, 1, 0) with limits of 60 and 50 and the clock at
		// zero.
		Assert.Equal(60f, Car._MaxForwardSpeed);
		Assert.Equal(50f, Car._MaxTorque);
		Assert.Equal(3, LevelHandler.instance._Life);
		Assert.Equal(100f, Healthmanage.instance._Health);
		Assert.Equal(0f, TimeManagement.instance._TotalGameTime);
		// Healthmanage resets at once, and HealthManagement catches up one frame later.
		Host.Frame();
		Assert.Equal(100f, HealthManagement.instance._Health);
		Finish();
		// Continue swaps Path1 for Path2 and sets level 2, and the HUD shows it after one frame.
		Click("Continue");
		Assert.Null(GameObject.Find("Path1(Clone)"));
		Assert.NotNull(GameObject.Find("Path2(Clone)"));
		Assert.Equal(2, LevelHandler.instance._CurrentRunningLevel);
		Assert.Equal(new Vector3(0f, 1f, 0f), Truck.transform.position);
		Host.Frame();
		Assert.Equal("2", HealthManagement.instance._LevelCountText.text);
		Assert.Equal("Path2(Clone)", HealthManagement.instance._Destination.root.name);
		Finish();
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Click("Home");
		Assert.NotNull(GameObject.Find("LevelSelect"));
	}

	[Theory]
	[InlineData(55f, 0)]
	[InlineData(50.5f, 1)]
	[InlineData(25f, 2)]
	[InlineData(10f, 3)]
	[InlineData(0f, 3)]
	public void Stars_RateTheWholeSeconds_AgainstTheLevelsThresholds(float pTime, int pStars)
	{
		StartRun();
		LevelHandler.instance._Time = pTime;
		Host.Frame();
		Finish();
		GameLevelComplited tScreen = GameObject.Find("LevelComplited(Clone)").GetComponent<GameLevelComplited>();
		Assert.Equal(pStars, tScreen._Star.Count(s => s.activeSelf));
		Assert.Equal(((int)(pTime + 0.02f)).ToString(), tScreen._GameTimeText.text);
	}

	[Fact]
	public void OnLevel35_ContinueIsHidden_AndTheBackKeyGoesHome()
	{
		StartRun();
		// At level 35 Continue is gone but Restart stays, and Escape goes home.
		LevelHandler.instance._LevelValueNew = 35;
		Finish();
		Assert.Null(GameObject.Find("Continue"));
		Assert.NotNull(GameObject.Find("Restart"));
		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.NotNull(GameObject.Find("LevelSelect"));
	}

	[Fact]
	public void ASelectionBeforeTheScreenHasSettled_IsIgnored()
	{
		StartRun();
		// Selecting Home before the screen has settled does nothing, and one frame later the
		// screen reports Settled.
		GameManager.instance._MainScreenManager.LoadScreen("LevelComplited");
		GameLevelComplited tScreen = GameObject.Find("LevelComplited(Clone)").GetComponent<GameLevelComplited>();
		tScreen.OnSelectedEvent(GameObject.Find("Home").GetComponent<GUIItem>());
		Host.Frame();
		Assert.Null(GameObject.Find("LevelSelect"));
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, tScreen.meState);
	}

	[Fact]
	public void TheBackKey_PausesKeepingTheDrive_AndResumePutsItBack()
	{
		StartRun();
		Hold("RIGHT");
		// After ten frames of driving, Escape pauses: the body turns kinematic, all four wheels
		// brake at 10, the motor stops, and x holds for five frames.
		Frames(10);
		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.NotNull(GameObject.Find("PauseMenu(Clone)"));
		Assert.Equal(GameManager.GameState.Pause, State);
		Assert.True(Truck.rigidbody.isKinematic);
		Assert.All(new[] { Car._FLWheelCollider, Car._FRWheelCollider, Car._RLWheelCollider, Car._RRWheelCollider }, w => Assert.Equal(10f, w.brakeTorque));
		Assert.Equal(0f, Car._RLWheelCollider.motorTorque);
		Vector3 tVelocity = Truck.rigidbody.velocity;
		float tX = Truck.transform.position.x;
		Frames(5);
		Assert.Equal(tX, Truck.transform.position.x);
		// The velocity is zeroed so that resuming can be seen to put back the one saved at pause,
		// along with the torque, and to release the brake.
		Truck.rigidbody.velocity = Vector3.zero;
		EventManager.instance.GameResumeTrigger();
		Assert.Equal(GameManager.GameState.Running, State);
		Assert.False(Truck.rigidbody.isKinematic);
		Assert.Equal(tVelocity, Truck.rigidbody.velocity);
		Assert.Equal(Car._MaxTorque, Car._RLWheelCollider.motorTorque);
		Assert.Equal(0f, Car._RLWheelCollider.brakeTorque);
	}

	[Fact]
	public void ThePauseButton_PausesToo_WhenPressedAndReleasedOnIt()
	{
		StartRun();
		// A press that starts elsewhere and is only released over Pause does not pause; a full
		// click on it does and plays the button sound.
		Input.SetMouse(Vector3.zero, true);
		Host.Frame();
		Hold("Pause");
		Host.Frame();
		Hold("Pause", false);
		Host.Frame();
		Assert.Null(GameObject.Find("PauseMenu(Clone)"));
		Click("Pause");
		Assert.NotNull(GameObject.Find("PauseMenu(Clone)"));
		Assert.Equal(GameManager.GameState.Pause, State);
		Assert.Contains("Sound: ButtonPress", Log.ToString());
	}

	[Fact]
	public void TappingTheCoins_LoadsTheShop_AndClosesTheGameplayScreenManager()
	{
		StartRun();
		// Tapping the coin total opens the shop, removes the gameplay screen and its manager, and
		// plays the button sound once.
		Click("TotalCoinsBg");
		Frames(2);
		Assert.NotNull(GameObject.Find("ShopPage(Clone)"));
		Assert.Null(GameObject.Find("ScreenManager"));
		Assert.Null(GameObject.Find("GamePlay(Clone)"));
		Assert.Equal(1, Count("Sound: ButtonPress"));
	}
}
