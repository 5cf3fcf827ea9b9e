using UnityEngine;

public enum eGUI_ITEM_TYPE
{
	None = 0,
	Button = 1
}

/// <summary>
/// Base of a screen's items. The screen that holds the item sets _guiItemsManager in its Init.
/// </summary>
public class GUIItem : MonoBehaviour
{
	public eGUI_ITEM_TYPE meGUIItemType;

	public GUIItemsManager _guiItemsManager;
}
