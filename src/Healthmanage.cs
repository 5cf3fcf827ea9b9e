/*
 * Holds the player's health for the current level, resetting it to the level's _TotalHelth on the
 * start, restart and next-level events. Start also copies the level's time limit and lives into
 * LevelHandler and subscribes to EventManager, so EventManager.instance and LevelHandler.instance
 * must already be set.
 */
using UnityEngine;

public class Healthmanage : MonoBehaviour 
{
	public static Healthmanage instance;

	public float _Health;

	void Start () 
	{
		instance = this;
		LevelHandler.instance._levelTime = LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLevelTime;
		LevelHandler.instance._Life = LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalLife;

		EventManager.instance.GameStart += GameStart;
		EventManager.instance.GamePause += GamePause;
		EventManager.instance.GameResume += GameResume;
		EventManager.instance.GameOver += GameOver;
		EventManager.instance.GameRestart += GameRestart;
		EventManager.instance.GameNextLevel += GameNextlevel;
	}

	void GameStart()
	{
		_Health = LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalHelth;

	}
	
	void GamePause()
	{
		
	}
	
	void GameResume()
	{
		
	}
	
	void GameRestart()
	{
		_Health = LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalHelth;
	}
	
	void GameOver()
	{
		
	}
	
	void LevelComplited()
	{
		
	}
	
	public void GameNextlevel()
	{
		_Health = LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalHelth;
	}
}
