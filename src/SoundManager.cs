/*
 * Plays the game's one-shot sound effects. Each public method plays its own clip at the world
 * origin, but only when the "Sound" PlayerPrefs integer is 0 and that clip is assigned.
 * PlayerPrefs.GetInt returns 0 for a missing key, so sound stays on until that setting is stored
 * as nonzero.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{


    public AudioClip _SpeedUpAudio;
    public AudioClip _GameOverSound;
    public AudioClip _Accelerator;
    public AudioClip _CoinCollection;
    public AudioClip _ClockSound; 
    public AudioClip _CarSelection;
    public AudioClip _Notification;
    public static SoundManager instance;



    private void Start()
    {
        // The static instance is assigned only in Start, so scripts that read it before this
        // object starts get null.
        instance = this;
    }


    // Update is called once per frame
    private void Update()
    {


    }

    public void ButtonPressAudio()
    {
        if (PlayerPrefs.GetInt("Sound") == 0 && _SpeedUpAudio != null)
        {
            AudioSource.PlayClipAtPoint(_SpeedUpAudio, Vector3.zero);
        }
    }
	public void GameOverAudio()
    {
        if (PlayerPrefs.GetInt("Sound") == 0 && _GameOverSound != null)
        {
            AudioSource.PlayClipAtPoint(_GameOverSound, Vector3.zero);
        }
    }

	public void AccleratorAudio()
	{
		if (PlayerPrefs.GetInt("Sound") == 0 && _Accelerator != null)
		{
			// The third argument is the volume, here 10 instead of the default of 1 used by the
			// other methods.
			AudioSource.PlayClipAtPoint(_Accelerator, Vector3.zero,10.0f);
		}
	}
	public void CoinCollectionSound(){
		if (PlayerPrefs.GetInt("Sound") == 0 && _CoinCollection != null)
		{
			AudioSource.PlayClipAtPoint(_CoinCollection, Vector3.zero);
		}
	}
	
			
	public void ClockSound()
	{
		if (PlayerPrefs.GetInt("Sound") == 0 && _ClockSound != null)
		{
			AudioSource.PlayClipAtPoint(_ClockSound, Vector3.zero);
		}
	}
	
	public void CarSelectionSound(){
		if (PlayerPrefs.GetInt("Sound") == 0 && _CarSelection != null)
		{
			AudioSource.PlayClipAtPoint(_CarSelection, Vector3.zero);
		}
	}
	
	public void NotificationSound(){
		if (PlayerPrefs.GetInt("Sound") == 0 && _Notification != null)
		{
			AudioSource.PlayClipAtPoint(_Notification, Vector3.zero);
		}
	}
}
