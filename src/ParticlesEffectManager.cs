/*
 * Singleton, set in Start, that spawns the game-over particle prefab at a given position with no
 * rotation; its other handlers are empty and never subscribed here.
 */
using UnityEngine;

public class ParticlesEffectManager : MonoBehaviour {

	public GameObject _GameOverParticles;

	public static ParticlesEffectManager instance;

	public Transform[] _CarImage;


	void Start () 
	{
		instance = this;
	}
	
	void Update () 
	{
	
	}

	public void GameOverParticles(Vector3 pParticlesPosition)
	{
		Instantiate(_GameOverParticles, pParticlesPosition, Quaternion.identity);
	}

	void GameStart()
	{
		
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
}
