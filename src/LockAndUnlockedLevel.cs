/*
 * Fills the level-select screen from PlayerPrefs: the saved "Level" count says how many levels are
 * cleared, and each cleared level shows its saved time from "Level1", "Level2" and so on, plus its
 * star row, while the slot after it is unlocked. Awake runs this after a 0.1 s delay;
 * TextureEnableDisableCheck repeats it at once. Star thresholds come from LevelHandler's Level
 * entries, not from this class's own star fields.
 */
using UnityEngine;
using System.Collections;

public class LockAndUnlockedLevel : MonoBehaviour {
	private int miLevelCount;

	public GUITexture[] _LockTexture;
	public GUIItemButton[] _Button;

	public GUIText[] _TimeText;

	public GUITexture[] _NoStar;
	public GUITexture[] _OneStar;
	public GUITexture[] _TwoStar;
	public GUITexture[] _ThreeStar;

	public int _NoStarValue = 130;
	public int _OneStarValue = 100;
	public int _TwoStarValue = 80;
	public int _ThreeStarValue = 10;

	void Awake ()
	{
		StartCoroutine(TextureEnableDisable());
	}
	
	void Update () 
	{
	}

	IEnumerator TextureEnableDisable()
	{
		// After the wait, other objects' Awake and Start have run, so LevelHandler.instance, read
		// in GameMenuStarValue, is set.
		yield return new WaitForSeconds(0.1f);
		// With no saved key GetInt returns 0 and nothing is unlocked.
		miLevelCount = PlayerPrefs.GetInt("Level");	
		for(int i = 0; i < miLevelCount; i ++)
		{
			// Unlocking writes index i + 1, so this cap keeps that index at 35 at most; the arrays
			// need 36 entries.
			if(i < 35)
			{
				_LockTexture[i + 1].enabled = false;
				_Button[i + 1].enabled = true;
				_TimeText[i + 1].gameObject.SetActive(true);
			}
			// A missing time key reads as 0, shown as "0 Secs" and, with non-negative thresholds,
			// rated three stars.
			_TimeText[i].text = PlayerPrefs.GetFloat("Level" + (i + 1)).ToString("f0") + " Secs";

			_NoStar[i].gameObject.SetActive(true);
			_OneStar[i].gameObject.SetActive(true);
			_TwoStar[i].gameObject.SetActive(true);
			_ThreeStar[i].gameObject.SetActive(true);

			GameMenuStarValue(i, PlayerPrefs.GetFloat("Level" + (i + 1)));
		}
	}

	/// <summary>
	/// Same as the coroutine, but with no delay.
	/// </summary>
	public void TextureEnableDisableCheck()
	{
		miLevelCount = PlayerPrefs.GetInt("Level");	
		for(int i = 0; i < miLevelCount; i ++)
		{
			if(i < 35)
			{
				_LockTexture[i + 1].enabled = false;
				_Button[i + 1].enabled = true;
				_TimeText[i + 1].gameObject.SetActive(true);
			}

			_TimeText[i].text = PlayerPrefs.GetFloat("Level" + (i + 1)).ToString("f0") + " Secs";

			_NoStar[i].gameObject.SetActive(true);
			_OneStar[i].gameObject.SetActive(true);
			_TwoStar[i].gameObject.SetActive(true);
			_ThreeStar[i].gameObject.SetActive(true);

			GameMenuStarValue(i, PlayerPrefs.GetFloat("Level" + (i + 1)));
		}
		
	}

	/// <summary>
	/// All four star objects were switched on, so each branch turns off the other three. For
	/// example, with 130/100/80/10, 90 s keeps two stars, and 80 s or less three.
	/// </summary>
	void GameMenuStarValue(int pLevelvalue, float pTimeForStar)
	{
		if(pTimeForStar > LevelHandler.instance._Level[pLevelvalue]._NoStarValue)
		{
			_OneStar[pLevelvalue].gameObject.SetActive(false);
			_TwoStar[pLevelvalue].gameObject.SetActive(false);
			_ThreeStar[pLevelvalue].gameObject.SetActive(false);
		}
		else if(pTimeForStar > LevelHandler.instance._Level[pLevelvalue]._OneStarvalue)
		{
			_NoStar[pLevelvalue].gameObject.SetActive(false);

			_TwoStar[pLevelvalue].gameObject.SetActive(false);
			_ThreeStar[pLevelvalue].gameObject.SetActive(false);
		}
		else if(pTimeForStar > LevelHandler.instance._Level[pLevelvalue]._TwoStarValue)
		{
			_NoStar[pLevelvalue].gameObject.SetActive(false);
			_OneStar[pLevelvalue].gameObject.SetActive(false);
			_ThreeStar[pLevelvalue].gameObject.SetActive(false);
		}
		else
		{

			_NoStar[pLevelvalue].gameObject.SetActive(false);
			_OneStar[pLevelvalue].gameObject.SetActive(false);
			_TwoStar[pLevelvalue].gameObject.SetActive(false);
		}
	}
}
