/*
 * Holds the global game state and the coin total, and sets up a run. Start subscribes to game
 * events, loads the coin total, builds the cars and the level path, spawns the selected truck, and
 * one frame later fires GameStart. The event handlers switch _GameState, and restart reuses
 * GameResume.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		None = 0,
		Running = 1,
		Pause = 2,
		Resume = 3,
		Restart = 4,
		GameOver = 5,
		LevelComplited = 6,
		OneMoreLife = 7
	}

	public enum Vehicale
	{
		HealthDownOn = 0,
		HealthDownOff = 1
	}

	/// <summary>
	/// CarController reads this and drives only while it is Running; the crash coroutine checks it
	/// for OneMoreLife.
	/// </summary>
	public GameState _GameState;

	private static GameObject mGoSelectedTruck;

	public int selectedcar;

	public CarManager _Carmanager;

	public static GameManager instance;

	public int _TotalCoin;

	public int _GameOverValue;

	public Vehicale _Vehicale;

	public bool _BestScore;

	public int _RattingCount;

	public ScreenManager _MainScreenManager;

	private void Awake()
	{
		instance = this;
	}

	private IEnumerator Start()
	{
		EventManager.instance.GameStart += GameStart;
		EventManager.instance.GamePause += GamePause;
		EventManager.instance.GameResume += GameResume;
		EventManager.instance.GameOver += GameOver;
		// Restart is mapped to GameResume, so it puts the state back to Running.
		EventManager.instance.GameRestart += GameResume;
		EventManager.instance.GameLevelComplited += LevelComplited;
		EventManager.instance.GameNextLevel += GameNextlevel;
		selectedcar = 0;
		SaveCoinCount(0);
		// The run starts here: cars, the current level's path and the selected truck. The level number counts
		// from 1, as GameNextlevel counts it, and GameStart waits a frame for every listener's Start.
		_Carmanager.Init();
		LevelHandler.instance.CreatePath(LevelHandler.instance._LevelValue);
		LevelHandler.instance._CurrentRunningLevel++;
		CreateTruck(selectedcar);
		yield return null;
		EventManager.instance.GameStartTrigger();
	}

	public void CreateTruck(int pCarValue)
	{
		// mGoSelectedTruck is static, so a truck that still exists is reused and pCarValue is
		// ignored. A destroyed truck compares equal to null and is rebuilt.
		if (mGoSelectedTruck == null)
		{
			mGoSelectedTruck = Object.Instantiate(_Carmanager._Cars[pCarValue]._CarBody) as GameObject;
			Camera.main.GetComponent<CameraFallow>()._TargetObject = mGoSelectedTruck.transform;
		}
	}

	private void GameStart()
	{
	}

	private void GameHome()
	{
	}

	private void GameOver()
	{
		_GameState = GameState.GameOver;
		GameObject.Find("ScreenManager").GetComponent<ScreenManager>().LoadScreen("GameOver");
		print("Gameover");
	}

	private void GamePause()
	{
		_GameState = GameState.Pause;
	}

	private void GameResume()
	{
		_GameState = GameState.Running;
	}

	private void LevelComplited()
	{
		_GameState = GameState.LevelComplited;
		// Counts completions in PlayerPrefs. On the fifth, a rating request is sent and the
		// counter restarts at 0.
		PlayerPrefs.SetInt("Rattting", PlayerPrefs.GetInt("Rattting") + 1);
		_RattingCount = PlayerPrefs.GetInt("Rattting");
		if (_RattingCount == 5)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
			PlayerPrefs.SetInt("Rattting", 0);
		}
	}

	private void GameRestart()
	{
	}

	public void GameNextlevel()
	{
	}

	public void SaveCoinCount(int pCountAdded)
	{
		// Adds to the stored total and writes it back, so SaveCoinCount(0) just loads the saved
		// total.
		_TotalCoin = PlayerPrefs.GetInt("TotalCoins") + pCountAdded;
		PlayerPrefs.SetInt("TotalCoins", _TotalCoin);
	}

	public void ResetVelocity()
	{
		// The spawned truck must carry a CarController, and only its linear velocity is cleared.
		mGoSelectedTruck.GetComponent<CarController>().StopCar();
	}
}
