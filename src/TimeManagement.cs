using UnityEngine;

/// <summary>
/// The run's clock. It runs only while the game is Running, on LevelHandler's _Time, which Fuel and the finish set
/// back to 0; outside Running _TotalGameTime stands still, so the level complete screen rates the finish time.
/// </summary>
public class TimeManagement : MonoBehaviour
{
	public static TimeManagement instance;

	public float _TotalGameTime;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		EventManager.instance.GameRestart += ResetTime;
		EventManager.instance.GameNextLevel += ResetTime;
	}

	private void Update()
	{
		if (GameManager.instance._GameState == GameManager.GameState.Running)
		{
			LevelHandler.instance._Time += Time.deltaTime;
			_TotalGameTime = LevelHandler.instance._Time;
		}
	}

	private void ResetTime()
	{
		LevelHandler.instance._Time = 0f;
		_TotalGameTime = 0f;
	}
}
