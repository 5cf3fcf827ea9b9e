using UnityEngine;

public class GamePlayScreen : GUIItemsManager 
{
	public GameObject _SoundOn;
	public GameObject _SoundOff;
	public GameObject _Pause;

	void Start()
	{
		Init();
		ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);
	//top banner shown
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
       
        EventManager.instance.GameOver += GameOver; //subscribing to Gameover event
		EventManager.instance.GameLevelComplited += LevelComplited; //subscribing to Level Complituion Event
		EventManager.instance.GameNextLevel += GameNextlevel;//subscribing to GameNextLevel Event
		// The crash pair hides Pause from crash until reset, so the pause menu cannot be opened
		// during a crash.
		EventManager.instance.GameCrashState += GameCrashState; //subscribing to Gamecrash state for deactivation.
        EventManager.instance.GameCrashReset += GameCrashResetState; //subscribing to GameCrash reset to reactivate this.
	}
	/// <summary>
	/// Events for selection of items. 
	/// </summary>
	/// <param name="item">Item.</param>
    public override void OnSelectedEvent(GUIItem item)
    {
		// Taps are ignored until the screen has settled.
		if( meState == eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			if(item.name == "TotalCoinsBg")
			{
				GameObject.Find( "ScreenManager" ).GetComponent<ScreenManager>().LoadScreen( "ShopPage" );
                
			    _screenManager.closeScreenManager();
                SoundManager.instance.ButtonPressAudio();
			}
			else if(item.name == "Pause")
			{
				_screenManager.LoadScreen( "PauseMenu" );//opening the pause menu
				EventManager.instance.GamePauseTrigger();
                SoundManager.instance.ButtonPressAudio();
                
                
				
			}
            
           
           
		}
    }

    void GameOver()
    {
        _screenManager.LoadScreen("GameOver");//loading Gameover page to display on the screen
    }

    void LevelComplited()
    {
       
        
		_screenManager.LoadScreen( "LevelComplited" );//loading level complition screen to display on the screen
	  
    }

    void GameCrashState()
    {
       
		_Pause.SetActive (false);//Deactivating the pause
    }
    void GameCrashResetState()
    {

        _Pause.SetActive(true);//reactivate the pause later

    }

     public void GameNextlevel()
    {

        
    }
	public override void OnEntryAnimationCompleted ()
	{
		
	}
	public override void OnExitAnimationCompleted()
	{
        
        // Only the crash handlers are removed here, so Pause is not toggled after this screen has
        // left. The other three handlers stay subscribed.
        EventManager.instance.GameCrashState -= GameCrashState; //unsubscribing the crash events
        EventManager.instance.GameCrashReset -= GameCrashResetState;
       
       
	}
	/// <summary>
	/// The back button pauses exactly as the Pause button does.
	/// </summary>
	public override void OnBackButton (string pString)
	{ 
       
		_screenManager.LoadScreen("PauseMenu"); 
		EventManager.instance.GamePauseTrigger();
        SoundManager.instance.ButtonPressAudio();
	}
}
