using UnityEngine;

public enum eGUI_ITEMS_MANAGER_STATE
{
	Entering = 0,
	Settled = 1
}

/// <summary>
/// Base of a screen. Its ScreenManager creates it; Init takes the child items and settles the screen.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public eGUI_ITEMS_MANAGER_STATE meState;

	public ScreenManager _screenManager;

	/// <summary>
	/// The screens have no entry animations, so the screen settles at once.
	/// </summary>
	public void Init()
	{
		foreach (GUIItem tItem in GetComponentsInChildren<GUIItem>())
		{
			tItem._guiItemsManager = this;
		}
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
	}

	public virtual void OnSelectedEvent(GUIItem pItem)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}

	public virtual void OnBackButton(string pString)
	{
	}
}
