using UnityEngine;

/// <summary>
/// A button pressed by the mouse going down over its texture. Released over it, it tells its screen.
/// </summary>
public class GUIItemButton : GUIItem
{
	private bool mbRespondsToInput = true;

	private bool mbPressed;

	private void Start()
	{
		meGUIItemType = eGUI_ITEM_TYPE.Button;
	}

	private void Update()
	{
		if (!mbRespondsToInput)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			mbPressed = guiTexture.HitTest(Input.mousePosition);
		}
		if (Input.GetMouseButtonUp(0) && mbPressed)
		{
			mbPressed = false;
			if (guiTexture.HitTest(Input.mousePosition) && _guiItemsManager != null)
			{
				_guiItemsManager.OnSelectedEvent(this);
			}
		}
	}

	public void setRespondToInput(bool pResponds)
	{
		mbRespondsToInput = pResponds;
	}
}
