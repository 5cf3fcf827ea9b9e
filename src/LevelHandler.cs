/*
 * Keeps the Inspector-set array of Level entries and which one is running, builds the level path
 * prefab, and reloads time and lives from the current entry on game events. Elsewhere _Level is
 * indexed by _LevelValue, which CreatePath sets from the chosen entry's _LevelCount rather than
 * from the index passed in.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour {
	
	public int _LevelValue = 0;
	public static LevelHandler instance;

	public Level[] _Level;

	/// <summary>
	/// This stores level time i.e,
	/// in a specific levele how much time will the player get to
	/// complete the full level.
	/// </summary>
	public float _levelTime;
	public float _levelRestTime = 0;
	public int _Life = 0;

	public int _RestLife;

	public float _Health = 100.0f;

	public GUIText _TimeLevel;
	public GUIText _TimeText;

	public GUIText _HealthLevel;
	public GUIText _HealthText;

	public GUIText _LifeLevel;
	public GUIText _LifeText;
	public int _ExtraHealth;

	public float _Time;

	public int _CurrentRunningLevel = 0;
	public int _RunningLevelCount = 0;

	public int _LevelValueNew;

	public int _NoStarValue;
	public int _OneStarvalue;
	public int _TwoStarValue;
	public int _ThreeStarValue;

	void Awake ()
	{
		// Subscribing in Awake needs EventManager.instance to exist already.
		instance = this;
		EventManager.instance.GameStart += GameStart;
		EventManager.instance.GamePause += GamePause;
		EventManager.instance.GameResume += GameResume;
		EventManager.instance.GameOver += GameOver;
		EventManager.instance.GameRestart += GameRestart;

		EventManager.instance.GameNextLevel += GameNextlevel;
	}

	void Update ()
	{
	
	}


	public void CreatePath(int pLevelValue)
	{
		Instantiate(_Level[pLevelValue]._LevelPath);
		
		_LevelValue = _Level[pLevelValue]._LevelCount;

		_CurrentRunningLevel = _LevelValue;
		
		_LevelValueNew = _CurrentRunningLevel;

		_NoStarValue = _Level[pLevelValue]._NoStarValue;
		_OneStarvalue = _Level[pLevelValue]._OneStarvalue;
		_TwoStarValue = _Level[pLevelValue]._TwoStarValue;
		_ThreeStarValue = _Level[pLevelValue]._ThreeStarValue;
	}

	void GameStart()
	{
		_levelTime = _Level[_LevelValue]._TotalLevelTime;
		_Life = _Level[_LevelValue]._TotalLife;
	}

	void GameHome()
	{
	}

	void GameOver()
	{

	}

	void GamePause()
	{

	}

	void GameResume()
	{

	}

	void GameRestart()
	{
		// Restart refills lives only; the time limit stays as GameStart set it.
		_Life = _Level[_LevelValue]._TotalLife;
	}

	public void GameNextlevel()
	{
		_LevelValueNew++;
		_LevelValue++;
		// CreatePath overwrites _LevelValue and _CurrentRunningLevel with the entry's _LevelCount,
		// and the last line adds one, so with _LevelCount 3 the running level ends at 4.
		CreatePath(_LevelValueNew);

		_levelTime = _Level[_LevelValueNew]._TotalLevelTime;
		_Life = _Level[_LevelValueNew]._TotalLife;

		instance._CurrentRunningLevel++;
	}

}
