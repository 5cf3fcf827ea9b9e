/*
 * Drives the in-level HUD each frame from shared singletons: remaining time, a life bar, a minimap
 * player icon between two flag textures, the coin count and a circular timer material. Update
 * raises the game-over event once when health falls below zero or time runs out, and records the
 * cause in GameManager._GameOverValue.
 */
using UnityEngine;

public class HealthManagement : MonoBehaviour {
	public static HealthManagement instance;

	private float _Time;

	public float _Health = 0;					//This is for initiating the character's health

	private float _levelRestTime;

	public GUIText _TotalTimeText;			//This GUIText will display the remaining time  

	public GUIText _TotalHealthText;

	public GUIText _TotalLife;

	public GUITexture _LifeBar;
	private float x;
	private float xValueSave;

	public Transform _Player;
	public Transform _Destination;

	public Transform _PlayerTexture;
	public Transform _GreenFlagTexture;
	public Transform _RedFlagTexture;

	private float mfActualDisStart;
	private float mfDummyDisStart;

	private float mfActualDisCurrent;
	private float mfDummyDisCurrent;

	private float mfRatio;

	public GUIText _CoinText;

	private float _AlphaValue;

	public Material _CircularBar;

	private bool mbGameOver;

	public float _TimeInterval = 1.0f;
	private float mf_Time;

	public GUIText _LevelCountText;

	void Start ()	
	{	
		instance = this;
		x = _LifeBar.transform.localScale.x;
		xValueSave = _LifeBar.transform.position.x;

		// Reads Healthmanage's value once; Healthmanage.instance is assigned in its own Start, so
		// that Start must have run before this one.
		_Health = Healthmanage.instance._Health;
		
		_Player = GameObject.FindGameObjectWithTag ("Car").transform;
		_Destination = GameObject.Find("finish").transform;
		
		mfActualDisStart = _Destination.position.x - _Player.position.x;
		mfDummyDisStart = _RedFlagTexture.position.x - _GreenFlagTexture.position.x;

		// Minimap units per world unit: for example, a 200-unit track shown between flags 0.4
		// apart gives 0.002.
		mfRatio = mfDummyDisStart/mfActualDisStart;

		EventManager.instance.GameStart += GameStart;
		EventManager.instance.GamePause += GamePause;
		EventManager.instance.GameResume += GameResume;
		EventManager.instance.GameOver += GameOver;
		EventManager.instance.GameRestart += GameResume;
		EventManager.instance.GameLevelComplited += LevelComplited;
		EventManager.instance.GameNextLevel += GameNextlevel;

		_LevelCountText.text = LevelHandler.instance._CurrentRunningLevel.ToString();
	}
	
	void Update ()
	{

		// Remaining time is the level's _TotalLevelTime minus TimeManagement's elapsed
		// _TotalGameTime; zero or less, or negative health, ends the game.
		if(_Health < 0 || LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime - TimeManagement.instance._TotalGameTime <= 0)
		{
			// mbGameOver is never cleared in this class, so the trigger and the cause are set only
			// once per instance.
			if(!mbGameOver)
			{
				EventManager.instance.GameOverTrigger();

				_TotalTimeText.text = (LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime - TimeManagement.instance._TotalGameTime).ToString("n0");

				mbGameOver = true;

				if(LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime - TimeManagement.instance._TotalGameTime < 10.0f)
				{
					if(Time.time - mf_Time > _TimeInterval)
					{
						SoundManager.instance.ClockSound();
						mf_Time = Time.time;
					}
				}

				// Health is checked first, so when both end conditions hold the recorded cause is
				// 3 rather than 2.
				if(_Health < 0)
				{
					GameManager.instance._GameOverValue = 3;
				}
				else if(LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime - TimeManagement.instance._TotalGameTime <= 0)
				{
					GameManager.instance._GameOverValue = 2;
				}
			}
		}
		else
		{
			_TotalTimeText.text = (LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime - TimeManagement.instance._TotalGameTime).ToString("n0");

			// With under ten seconds left, the clock sound repeats at most once per _TimeInterval
			// seconds.
			if(LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime - TimeManagement.instance._TotalGameTime < 10.0f)
			{
				if(Time.time - mf_Time > _TimeInterval)
				{
				SoundManager.instance.ClockSound();
					mf_Time = Time.time;
				}
			}
		}

		if(_Health >= 0)
		{
			// The bar is scaled to the health fraction and its centre moved left by half the lost
			// width: with health 50 of 100 the width becomes x/2 and the centre xValueSave - x/4.
			_LifeBar.transform.position = new Vector3((xValueSave - (x - (x * _Health / LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalHelth)) / 2),
				_LifeBar.transform.position.y,
				_LifeBar.transform.position.z);
			
			_LifeBar.transform.localScale = new Vector3((x * _Health / LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalHelth),
				_LifeBar.transform.localScale.y,
	            _LifeBar.transform.localScale.z);
		}
		else
		{
			_LifeBar.transform.localScale = new Vector3(0,0,0);
		}

		mfActualDisCurrent = _Destination.position.x - _Player.position.x;
		mfDummyDisCurrent = _RedFlagTexture.position.x - _GreenFlagTexture.position.x;

		// The icon sits at the red flag minus the scaled remaining distance, so it starts on the
		// green flag and reaches the red flag at the finish.
		_PlayerTexture.position = new Vector3(_RedFlagTexture.position.x - (mfRatio * mfActualDisCurrent), _PlayerTexture.position.y, _PlayerTexture.position.z);

		_CoinText.text = GameManager.instance._TotalCoin.ToString();

		// Fraction of time used: 120 s total with 90 s left gives 0.25, which is fed to the
		// material's _Cutoff.
		_AlphaValue = 1.0f - ((LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime - TimeManagement.instance._TotalGameTime) / LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime);

		_CircularBar.SetFloat("_Cutoff", _AlphaValue);


	}

	void GameStart()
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

	}

	void GameOver()
	{

	}

	void LevelComplited()
	{


	}

	public void GameNextlevel()
	{

	}


}
