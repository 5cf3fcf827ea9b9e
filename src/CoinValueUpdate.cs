/*
 * Shows GameManager's coin total in a GUIText at Start and saves that total to PlayerPrefs under
 * "TotalCoins".
 */
using UnityEngine;

public class CoinValueUpdate : MonoBehaviour {

	public GUIText _TotalCoins;
	void Start () 
	{
		UpdateScore();

	}
	
	void Update () 
	{
		
	}

	public void UpdateScore()
	{
		_TotalCoins.text = GameManager.instance._TotalCoin.ToString();

		PlayerPrefs.SetInt("TotalCoins", GameManager.instance._TotalCoin);

	}
}
