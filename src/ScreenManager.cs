using UnityEngine;

/// <summary>
/// Shows one screen at a time from _Screens, the first one at Start. The back key goes to the shown screen.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] _Screens;

	private GUIItemsManager mCurrentScreen;

	private void Start()
	{
		LoadScreen(_Screens[0].name);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && mCurrentScreen != null)
		{
			mCurrentScreen.OnBackButton(string.Empty);
		}
	}

	public void LoadScreen(string pScreenName)
	{
		CloseCurrentScreen();
		foreach (GameObject tScreen in _Screens)
		{
			if (tScreen.name == pScreenName)
			{
				mCurrentScreen = (Instantiate(tScreen) as GameObject).GetComponent<GUIItemsManager>();
				mCurrentScreen._screenManager = this;
			}
		}
	}

	/// <summary>
	/// Closes the manager itself; the screen last loaded on it stays shown.
	/// </summary>
	public void closeScreenManager()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Stops the shown screen's buttons, its pads too, until EnableInput.
	/// </summary>
	public void DisableInput()
	{
		SetRespondToInput(false);
	}

	public void EnableInput()
	{
		SetRespondToInput(true);
	}

	/// <summary>
	/// Reaches the hidden items too (as Pause is during a crash), which no message does.
	/// </summary>
	private void SetRespondToInput(bool pResponds)
	{
		foreach (GUIItemButton tButton in mCurrentScreen.GetComponentsInChildren<GUIItemButton>(true))
		{
			tButton.setRespondToInput(pResponds);
		}
		foreach (GUIRepetedButton tPad in mCurrentScreen.GetComponentsInChildren<GUIRepetedButton>(true))
		{
			tPad.setRespondToInput(pResponds);
		}
	}

	private void CloseCurrentScreen()
	{
		if (mCurrentScreen != null)
		{
			mCurrentScreen.OnExitAnimationCompleted();
			Destroy(mCurrentScreen.gameObject);
		}
	}
}
