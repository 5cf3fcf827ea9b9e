/*
 * A central publish-subscribe hub: components attach handlers to its parameterless events, and any
 * script calls the matching Trigger method to notify them all.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
	public delegate void GameEvent();

	public static bool _IsGameOver;

	public static EventManager instance;

	public event GameEvent GameStart;

	public event GameEvent Home;

	public event GameEvent GameOver;

	public event GameEvent GameResume;

	public event GameEvent GamePause;

	public event GameEvent GameLevelComplited;

	public event GameEvent GameRestart;

	public event GameEvent GameNextLevel;

	public event GameEvent GameCrashState;

	public event GameEvent GameCrashReset;

	private void Awake()
	{
		// Disabled so Unity never calls its frame updates. The static instance is set here, so
		// subscribers must reach it only after this Awake has run.
		base.enabled = false;
		instance = this;
	}

	public void GameStartTrigger()
	{
		// Each trigger checks for null, so raising an event with no subscribers does nothing
		// instead of throwing.
		if (this.GameStart != null)
		{
			this.GameStart();
		}
	}

	public void HomeTrigger()
	{
		if (this.Home != null)
		{
			this.Home();
		}
	}

	public void GameOverTrigger()
	{
		if (this.GameOver != null)
		{
			this.GameOver();
		}
	}

	public void GameResumeTrigger()
	{
		if (this.GameResume != null)
		{
			this.GameResume();
		}
	}

	public void GamePauseTrigger()
	{
		if (this.GamePause != null)
		{
			this.GamePause();
		}
	}

	public void LevelComplitedTrigger()
	{
		if (this.GameLevelComplited != null)
		{
			this.GameLevelComplited();
		}
	}

	public void GameRestartTrigger()
	{
		if (this.GameRestart != null)
		{
			this.GameRestart();
		}
	}

	public void GameNextLevelTrigger()
	{
		if (this.GameNextLevel != null)
		{
			this.GameNextLevel();
		}
	}

	public void GameCrashStateTrigger()
	{
		if (this.GameCrashState != null)
		{
			this.GameCrashState();
		}
	}

	public void GameCrashResetTrigger()
	{
		if (this.GameCrashReset != null)
		{
			this.GameCrashReset();
		}
	}
}
