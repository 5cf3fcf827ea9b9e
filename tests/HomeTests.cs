/*
 * Checks the home scene's level select and pop-up, and the round trip of the car data through
 * PlayerPrefs. Progress is seeded in PlayerPrefs before level 0 loads, with "Level" as the highest
 * finished level and "LevelN" as that level's time. The select screen is read after frames pass,
 * because unlocking is expected only after the first frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 25 to 27: the level select, the pop-up and the saved cars.</summary>
public class HomeTests : Play
{
	[Fact]
	public void TheLevelSelect_UnlocksTheFinishedLevels_WithTheirTimesAndStars()
	{
		PlayerPrefs.SetInt("Level", 2);
		PlayerPrefs.SetFloat("Level1", 25f);
		PlayerPrefs.SetFloat("Level2", 45f);
		Host.LoadLevel(0);
		LockAndUnlockedLevel tSelect = GameObject.Find("LevelSelect").GetComponent<LockAndUnlockedLevel>();
		Host.Frame();
		// On the first frame the buttons are still locked, and within 0.1 s they open.
		Assert.False(tSelect._Button[1].enabled);
		Seconds(0.1f);
		Assert.True(tSelect._Button[1].enabled && tSelect._Button[2].enabled);
		// With Level 2 saved, buttons 0 to 2 open and button 3 stays locked.
		Assert.False(tSelect._Button[3].enabled);
		Assert.False(tSelect._LockTexture[2].enabled);
		Assert.Equal("25 Secs", tSelect._TimeText[0].text);
		Assert.Equal("45 Secs", tSelect._TimeText[1].text);
		// 25 seconds earns two stars and 45 seconds earns one.
		Assert.True(tSelect._TwoStar[0].gameObject.activeSelf);
		Assert.False(tSelect._OneStar[0].gameObject.activeSelf);
		Assert.True(tSelect._OneStar[1].gameObject.activeSelf);
		Assert.False(tSelect._NoStar[1].gameObject.activeSelf);
	}

	[Fact]
	public void TheCheckUnlocksAtOnce_AndBothUnlocksStopAt35()
	{
		Host.LoadLevel(0);
		LockAndUnlockedLevel tSelect = GameObject.Find("LevelSelect").GetComponent<LockAndUnlockedLevel>();
		PlayerPrefs.SetInt("Level", 2);
		// TextureEnableDisableCheck unlocks at once, with no frame needed.
		tSelect.TextureEnableDisableCheck();
		Assert.True(tSelect._Button[2].enabled);
		// A saved level of 36 is past the last button, yet all 36 buttons are enabled, and the
		// 36th shows "0 Secs" because it has no saved time.
		PlayerPrefs.SetInt("Level", 36);
		Seconds(0.2f);
		Assert.All(tSelect._Button, b => Assert.True(b.enabled));
		Assert.Equal("0 Secs", tSelect._TimeText[35].text);
		tSelect.TextureEnableDisableCheck();
	}

	[Fact]
	public void ThePopUp_ShowsItsText_FadesFromItsInterval_AndIsGoneTwoSecondsLater()
	{
		Host.LoadLevel(0);
		PopUpManagerHomeAlpine tPopUp = GameObject.Find("PopUp").GetComponent<PopUpManagerHomeAlpine>();
		// The pop-up stays opaque for two seconds, is about half faded half a second later with
		// the text fading alongside, and is destroyed by 4.5 seconds.
		tPopUp.GUITextAccordingToState("Level 2 unlocked");
		Assert.Equal("Level 2 unlocked", tPopUp._PopUpText[0].text);
		Seconds(2f);
		Assert.Equal(1f, tPopUp._PopUp[0].color.a);
		Seconds(0.5f);
		Assert.InRange(tPopUp._PopUp[0].color.a, 0.4f, 0.6f);
		Assert.Equal(tPopUp._PopUp[0].color.a, tPopUp._PopUpText[0].color.a);
		Seconds(2f);
		// Unity's equality against null is true for a destroyed component.
		Assert.True(tPopUp == null);
	}

	[Fact]
	public void TheCars_AreSavedTheFirstTime_AndLoadedBackAfterChanges()
	{
		StartRun();
		// The first run writes the cars to "CarsData", including a fuel capacity of 1.5.
		Assert.Contains("\"_FuelCapacity\":\"1.5\"", PlayerPrefs.GetString("CarsData"));
		Car tCar = GameManager.instance._Carmanager._Cars[0];
		tCar._FuelCapacityUpgrade = 3;
		tCar._IsAvailable = false;
		// Saving, reloading level 1 and stepping one frame must read back the changed upgrade and
		// availability.
		GameManager.instance._Carmanager.UpdateDataInSystem();
		Host.LoadLevel(1);
		Host.Frame();
		tCar = GameManager.instance._Carmanager._Cars[0];
		Assert.Equal(3, tCar._FuelCapacityUpgrade);
		Assert.False(tCar._IsAvailable);
		// The final values follow from the reloaded upgrade count of 3.
		Assert.Equal(4.5f, tCar.FinalFuelCapacityUpgrade);
		Assert.Equal(6f, tCar.FinalDamageResistance);
	}
}
