/*
 * Plays level 1 past the items laid along Path1, using DriveTo to set the truck down at given x
 * values and Crash to hit its roof: a coin near 19, fuel near 39, the checkpoint near 60, a stone
 * near 77, a path hit near 98.4 and the finish near 119. Each test then reads PlayerPrefs, the
 * HUD, LevelHandler and the GameManager state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 7 to 12: pickups, the checkpoint, crashes, damage and the HUD, the last life and the finish.</summary>
public class RunTests : Play
{
	[Fact]
	public void ACoin_AddsTenToTheSavedTotal_WhichTheHudAndTheCoinLabelShow()
	{
		StartRun();
		// The coin at 19 is taken and removed, and the saved total rises to 10.
		DriveTo(19f);
		Assert.Null(GameObject.Find("Coin"));
		Assert.Equal(10, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Contains("Sound: Coin", Log.ToString());
		Assert.Equal("10", HealthManagement.instance._CoinText.text);
		Finish();
		Assert.Equal("10", GameObject.Find("TotalCoins").GetComponent<GUIText>().text);
	}

	[Fact]
	public void Fuel_RestartsTheClock()
	{
		StartRun();
		// The clock shows 30 after two frames, and picking up fuel at 39 sets it back to 60.
		LevelHandler.instance._Time = 30f;
		Frames(2);
		Assert.Equal("30", HealthManagement.instance._TotalTimeText.text);
		DriveTo(39f);
		Host.Frame();
		Assert.Equal("60", HealthManagement.instance._TotalTimeText.text);
		Assert.Null(GameObject.Find("Fuel"));
	}

	[Fact]
	public void ACrash_CostsALife_AndTwoSecondsLaterRevivesAtTheCheckpoint()
	{
		StartRun();
		// Reaching the checkpoint plays the notification sound.
		DriveTo(59f);
		Assert.Contains("Sound: Notification", Log.ToString());
		// Health is lowered first so that the revive can be seen to restore it to 100.
		HealthManagement.instance._Health = 50f;
		Crash();
		Assert.Contains("Sound: GameOver", Log.ToString());
		Assert.NotNull(GameObject.Find("GameOverParticles(Clone)"));
		Assert.NotNull(GameObject.Find("CarImage1(Clone)"));
		Assert.Equal(2, LevelHandler.instance._Life);
		Assert.Equal(GameManager.GameState.OneMoreLife, State);
		Assert.Equal(GameManager.Vehicale.HealthDownOff, GameManager.instance._Vehicale);
		Assert.Null(GameObject.Find("Pause"));
		// While a life is being lost, the held pad does not steer.
		Hold("RIGHT");
		// The count starts at 2 for the two frames already stepped and runs until the state is
		// Running, about two seconds.
		int tFrames = 2;
		Frames(2);
		Assert.False(Car._Right);
		for (; State != GameManager.GameState.Running; tFrames++)
		{
			Host.Frame();
		}
		Assert.InRange(tFrames * Host.TimeStep, 1.98f, 2.06f);
		// The revive puts the truck upright and at rest at the checkpoint, (60, 3.5, 0).
		Assert.Equal(new Vector3(60f, 3.5f, 0f), Truck.transform.position);
		Assert.Equal(Vector3.zero, Truck.transform.eulerAngles);
		Assert.Equal(Vector3.zero, Truck.rigidbody.velocity);
		Assert.Equal(100f, HealthManagement.instance._Health);
		Assert.NotNull(GameObject.Find("Pause"));
		Assert.Equal(GameManager.Vehicale.HealthDownOn, GameManager.instance._Vehicale);
		// The pad must be released and pressed again before it drives.
		Hold("RIGHT", false);
		Host.Frame();
		Hold("RIGHT");
		Seconds(2);
		Assert.True(Car._Right);
		Assert.True(Truck.transform.position.x > 70f);
		Hold("RIGHT", false);
		Host.Frame();
		Click("Pause");
		Assert.Equal(GameManager.GameState.Pause, State);
		Assert.NotNull(GameObject.Find("PauseMenu(Clone)"));
	}

	[Fact]
	public void ASecondCrashWhileReviving_CostsNoOtherLife()
	{
		StartRun();
		// The second crash, one frame into the revive wait, costs no life and adds no second car
		// image.
		Crash();
		Host.Frame();
		Crash();
		Assert.Equal(2, LevelHandler.instance._Life);
		Assert.Null(GameObject.Find("CarImage2(Clone)"));
	}

	[Fact]
	public void AStoneHitAtSpeed_LowersHealth_AndTheLifeBarShrinksKeepingItsLeftEdge()
	{
		StartRun();
		// Hitting the stone at speed 10 takes 5 health. The bar shrinks to 0.2 × 0.95 = 0.19 while
		// its left edge, centre minus half width, stays at 0.1.
		Truck.transform.position = new Vector3(77f, 1f, 0f);
		Truck.rigidbody.velocity = new Vector3(10f, 0f, 0f);
		Frames(3);
		Assert.Equal(95f, HealthManagement.instance._Health, 3);
		Transform tBar = HealthManagement.instance._LifeBar.transform;
		Assert.Equal(0.2f * 0.95f, tBar.localScale.x, 4);
		Assert.Equal(0.1f, tBar.position.x - tBar.localScale.x / 2f, 4);
	}

	[Theory]
	[InlineData(10f, GameManager.Vehicale.HealthDownOn, 98f)]
	[InlineData(2f, GameManager.Vehicale.HealthDownOn, 100f)]
	[InlineData(10f, GameManager.Vehicale.HealthDownOff, 100f)]
	public void APathHit_TakesAFifthOfTheSpeed_OnlyAboveTwoAndWithDamageOn(float pSpeed, GameManager.Vehicale pDamage, float pHealth)
	{
		StartRun();
		GameManager.instance._Vehicale = pDamage;
		// A path hit costs a fifth of the speed: 10 takes 2, leaving 98. A speed of 2 does no
		// damage, and neither does a hit with damage off.
		Truck.transform.position = new Vector3(98.4f, 1f, 0f);
		Truck.rigidbody.velocity = new Vector3(pSpeed, 0f, 0f);
		Host.Frame();
		Assert.Equal(pHealth, HealthManagement.instance._Health, 3);
	}

	[Theory]
	[InlineData(true, 3)]
	[InlineData(false, 2)]
	public void GameOver_IsRaisedOnce_WithThreeForHealthBeforeTwoForTime(bool pHealthGone, int pValue)
	{
		StartRun();
		int tRaised = 0;
		EventManager.instance.GameOver += () => tRaised++;
		// Sixty seconds on the clock ends the run by time with value 2, while health below zero
		// takes precedence with value 3, and the event is raised once over three frames.
		LevelHandler.instance._Time = 60f;
		if (pHealthGone)
		{
			HealthManagement.instance._Health = -1f;
		}
		Frames(3);
		Assert.Equal(1, tRaised);
		Assert.Equal(pValue, GameManager.instance._GameOverValue);
		Assert.NotNull(GameObject.Find("GameOver(Clone)"));
	}

	[Fact]
	public void TheHud_PlaysTheClockOncePerIntervalUnderTenSeconds_MovesTheMarker_AndCutsTheBar()
	{
		StartRun();
		// From 50.5, the clock ticks once in each of the next two seconds, under ten seconds left.
		LevelHandler.instance._Time = 50.5f;
		Seconds(1);
		Assert.Equal(1, Count("Sound: Clock"));
		Seconds(1);
		Assert.Equal(2, Count("Sound: Clock"));
		DriveTo(60f);
		// At x 60 the marker is at 0.5, and the circular bar's cutoff is the elapsed time / 60.
		Assert.Equal(0.5f, HealthManagement.instance._PlayerTexture.position.x, 3);
		Assert.Equal(TimeManagement.instance._TotalGameTime / 60f, HealthManagement.instance._CircularBar.GetFloat("_Cutoff"), 3);
	}

	[Fact]
	public void ACrashOnTheLastLife_EndsTheGame()
	{
		StartRun();
		// With one life left, a crash ends the game with value 1 and freezes the truck, and 2.5
		// seconds later there is still no revive.
		LevelHandler.instance._Life = 1;
		Crash();
		Assert.Equal(1, GameManager.instance._GameOverValue);
		Assert.Equal(GameManager.GameState.GameOver, State);
		Assert.NotNull(GameObject.Find("GameOver(Clone)"));
		Assert.True(Truck.rigidbody.isKinematic);
		Seconds(2.5f);
		Assert.Equal(GameManager.GameState.GameOver, State);
	}

	[Fact]
	public void TheFinish_CompletesTheLevel_AndSavesTheLevelAndItsTime()
	{
		StartRun();
		// Finishing at 20 seconds completes the level, freezes the truck and saves level 1 with
		// that time.
		LevelHandler.instance._Time = 20f;
		Host.Frame();
		float tTime = TimeManagement.instance._TotalGameTime;
		DriveTo(119f);
		Assert.True(Truck.rigidbody.isKinematic);
		Assert.Equal(GameManager.GameState.LevelComplited, State);
		Assert.NotNull(GameObject.Find("LevelComplited(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(tTime, PlayerPrefs.GetFloat("Level1"));
		// Raising LevelComplited again clears a steering flag set by hand.
		Car._Right = true;
		EventManager.instance.LevelComplitedTrigger();
		Assert.False(Car._Right);
	}

	[Fact]
	public void TheFinish_KeepsTheSmallerBestTime_AndAsksForARatingEveryFifthTime()
	{
		StartRun();
		// A best time of 5 is kept over the slower finish, and a rating count of 4 brings the
		// rating request and resets the count to 0.
		PlayerPrefs.SetFloat("Level1", 5f);
		PlayerPrefs.SetInt("Rattting", 4);
		LevelHandler.instance._Time = 20f;
		Host.Frame();
		DriveTo(119f);
		Assert.Equal(5f, PlayerPrefs.GetFloat("Level1"));
		Assert.Contains("RateApplication", Log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("Rattting"));
	}

	[Fact]
	public void TheBottomOnGameComplited_SavesItsChildAsCheckpoint_AndUnlocksTheNextLevel_NeverFewer()
	{
		StartRun();
		// The Bottom touches a GameComplited box, and its EndPoint child at (200, 5) becomes the
		// checkpoint. The reset puts the truck one unit further along x, at (201, 5, 0).
		GameObject tEnd = Touch("GameComplited", "Untagged", "Bottom");
		Transform tPoint = new GameObject("EndPoint").transform;
		tPoint.parent = tEnd.transform;
		tPoint.position = new Vector3(200f, 5f, 0f);
		Host.Frame();
		Assert.Equal(GameManager.GameState.LevelComplited, State);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		CheckPointManager.instance.ResetCarPosition();
		Assert.Equal(new Vector3(201f, 5f, 0f), Truck.transform.position);
		// A saved level of 5 is not lowered by finishing level 1.
		PlayerPrefs.SetInt("Level", 5);
		Touch("GameComplited", "Untagged", "Bottom");
		Host.Frame();
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
	}
}
