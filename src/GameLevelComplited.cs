/*
 * Shows the level-complete screen: on Start it grades the total game time against LevelHandler's
 * thresholds into zero to three stars, lights that many star objects, shows the time, and reveals
 * the best page when the run beats the time stored for the previous level index. Selections are
 * acted on only once the manager is Settled.
 */
using UnityEngine;
using System;

/// <summary>
/// Working with level Complition Screen. Waiting for selection events.
/// </summary>
public class GameLevelComplited : GUIItemsManager
{
    public enum GameStar
    {
        NoStar,
        OneStar,
        TwoStar,
        ThreeStar
    }

    int mi_GameFinish;
    public GameStar _GameStar;
    public int _NoStar = 140;
    public int _OneStar = 120;
    public int _TwoStar = 100;
    public int _ThreeStar = 80;
    public GameObject[] _Star;
    public GUIText _GameTimeText;
    public GameObject _BestGUIPage;
    public GameObject _ContinueButton;

    void Start()
    {

        Init();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate; 
        if (LevelHandler.instance._LevelValueNew == 35)
            _ContinueButton.SetActive(false);
        

        // The cast drops the fraction, e.g. 99.7 becomes 99, so grading and the shown text use
        // whole seconds while the best-time check below uses the raw float.
        mi_GameFinish = (int)TimeManagement.instance._TotalGameTime;

        // Checks run from slowest to fastest with strict greater-than, so a time equal to a
        // threshold falls to the next better grade; e.g. with thresholds 140, 120 and 100, a time
        // of 130 gives OneStar and a time of 100 gives ThreeStar.
        if (mi_GameFinish > LevelHandler.instance._NoStarValue)
        {
            _GameStar = GameStar.NoStar;

        }
        else if(mi_GameFinish>LevelHandler.instance._OneStarvalue)
        {
            _GameStar = GameStar.OneStar;
        }

        else if (mi_GameFinish > LevelHandler.instance._TwoStarValue)
        {
            _GameStar = GameStar.TwoStar;
        }

        else
        {
            _GameStar = GameStar.ThreeStar;
        }

        // Each grade turns on the first N entries of _Star, so ThreeStar needs at least three
        // elements.
        switch (_GameStar)
        {
            case GameStar.NoStar: break;
            case GameStar.OneStar: _Star[0].SetActive(true); break;
            case GameStar.TwoStar: _Star[0].SetActive(true);_Star[1].SetActive(true);break;
            case GameStar.ThreeStar: _Star[0].SetActive(true); _Star[1].SetActive(true); _Star[2].SetActive(true); break;

        }

      
        _GameTimeText.text = mi_GameFinish.ToString();//timemanagement.Totaltime to string.

        // PlayerPrefs.GetFloat returns 0 for a missing key, so with no stored time this never
        // passes for a non-negative time.
        if (TimeManagement.instance._TotalGameTime < PlayerPrefs.GetFloat("Level" + (LevelHandler.instance._RunningLevelCount - 1)))
        {
           _BestGUIPage.SetActive(true);
            GameManager.instance._BestScore = false;
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
		if( meState == eGUI_ITEMS_MANAGER_STATE.Settled )
		{
			if(item.name == "Restart")
			{
				
				_screenManager.LoadScreen( "GamePlay" );
                GameManager.instance._GameState =  GameManager.GameState.Running;
                EventManager.instance.GameRestartTrigger();//restart game
                SoundManager.instance.ButtonPressAudio();
                
			}
            else if (item.name == "Continue")
            {
                _screenManager.LoadScreen("GamePlay");//seting new screen to gameplay
                GameManager.instance._GameState = GameManager.GameState.Running;
                // The root of the object tagged "Path" is destroyed before the next-level event
                // fires.
                UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("Path").transform.root.gameObject);
                EventManager.instance.GameNextLevelTrigger();//triggering gamenextlevel function
                SoundManager.instance.ButtonPressAudio();
            }
            else if (item.name == "Home")
            {
                Application.LoadLevel(0);

            }
            
		}
    }
  

    //mobile ads
	public override void OnEntryAnimationCompleted()
	{
        // Making the car kinematic stops physics from moving it behind the screen.
        GameObject.FindGameObjectWithTag("Car").GetComponent<Rigidbody>().isKinematic = true;
       
       
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3");
       

    }
    public override void OnBackButton(string pString)
    {
        Application.LoadLevel(0);
    }
}
