/*
 * Turns a GUITexture into a hold button that keeps the car controller's _Left or _Right flag true
 * while a press that began on it continues over it; _PlayerMovement chooses which flag. Update
 * sends each frame to the touch handler when any touch exists and to the mouse handler otherwise.
 * Both handlers shift the pointer by the camera's viewport origin before hit-testing.
 * mbMouseClicked marks a press that started on the button, mbButtonHover marks the pointer as over
 * it, and the hover branch writes the direction flag. A release over the button notifies
 * _guiItemsManager or, if none is set, _CallBack. Level completion clears both flags.
 */
using UnityEngine;

public class GUIRepetedButton : GUIItem
{
    public Texture2D				    _texNormalState = null;
    public Texture2D				    _texSelectedState = null;
    public Texture2D				    _texHoverState = null;
    public Texture2D				    _texDisabledState = null;
    public bool						    _HighLiteOnHover = false;
    /// <summary>
    /// Set once the pointer is found over the button. The mouse path clears it when the pointer
    /// leaves; the touch path clears it only when an unpressed touch is over the button.
    /// </summary>
    private bool					    mbButtonHover = false;
    /// <summary>
    /// Set by a press that began over the button. A mouse release anywhere clears it, a touch
    /// release clears it only over the button, and setDisabled(true) always clears it. Leaving the
    /// button does not clear it.
    /// </summary>
    private bool 					    mbMouseClicked = false;
    private bool 					    mbRespondsToInput = true;
    public	GUIRepetedButton.clickCallBack _CallBack = null;
    private bool					    mbDisabled = false;
    /// <summary>
    /// Pixel origin of the camera's viewport, subtracted from the pointer position before every hit
    /// test.
    /// </summary>
    private Vector3				        mViewRectPosOffset = new Vector3 (0, 0, 0);
     private Camera 				        mCamera = null;
    public float _speed = 1.0f;
    public float _minMovement = -30.0f;
    public float _maxMovement = 30.0f;
    private Transform m_player;
    private bool touchState=false;
    private float m_speedAccordingToKeyAndTouch;
    
    public enum PlayerMovement { LEFT, RIGHT }
    public PlayerMovement _PlayerMovement;

    public delegate void clickCallBack();
    
    public CarController _CarController;
    
	void Start()
    {
        EventManager.instance.GameLevelComplited += LevelComplited;
        // The car is found through the "Car" tag, so an object with that tag must exist when Start
        // runs. Every direction change goes through this controller.
        _CarController = GameObject.FindGameObjectWithTag("Car").GetComponent<CarController>();
		meGUIItemType = eGUI_ITEM_TYPE.Button;
		if (mCamera == null)
		{
			mCamera = Camera.main;
			// Example: a viewport with rect.x of 0.5 on a 1920-pixel-wide screen gives an x offset
			// of 960.
			mViewRectPosOffset = new Vector3 (mCamera.rect.x * Screen.width, mCamera.rect.y  * Screen.height, 0);
		}
    }

	public void setCamera(Camera pCam)
	{
		mCamera = pCam;
		// Nothing else refreshes the offset, so call this again whenever the camera or its
		// viewport rect changes.
		mViewRectPosOffset = new Vector3 (mCamera.rect.x * Screen.width, mCamera.rect.y  * Screen.height, 0);
	}

    // Update is called once per frame
	void Update ()
	{
            // Touch takes priority: while any finger is down, mouse input is ignored for this
            // button.
            if (Input.touchCount > 0)
            {
                HandleTouch();
            }
            else
            {
                HandleMouseClick();
            }
	}

	public void setRespondToInput(bool pResponds)
	{
		// Unlike setDisabled, this leaves the pressed state, the texture and any held direction as
		// they are.
		mbRespondsToInput = pResponds;
	}

    void CarControlThrowTouch()
    {
        switch (_PlayerMovement)
        {
            case PlayerMovement.LEFT:
                _CarController._Left = true;
                break;
            case PlayerMovement.RIGHT:
                _CarController._Right = true;
                break;
        } 
    }
    //Touches
	void HandleTouch ()
	{
        if (mCamera == null || mbDisabled || !mbRespondsToInput)
		{
			return ;
		}

        int  fingerCount = Input.touchCount;
        
        if (fingerCount > 0)
        {
            if (true == mbDisabled)
            {
                return ;
            }

            // Only the last touch in Unity's list is examined. With two fingers down (indices 0
            // and 1), only touch 1 can press or release this button.
            Touch touch = Input.GetTouch(fingerCount - 1);
            if (touch.phase == TouchPhase.Began && !mbMouseClicked)
            {
                Debug.Log("touch.phase Begin");
                if (guiTexture.HitTest(touch.position - (Vector2)(mViewRectPosOffset), mCamera))
                {
                    CallToAnotherFunction();
                    mbMouseClicked = true;
                    guiTexture.texture = _texSelectedState;
                }
            }
            
            
            // When the last finger lifts, the direction clears wherever the touch was. With more
            // fingers down, it clears only if the ending touch is over the button. That case is
            // also the only one that resets the press and notifies listeners.
            if (touch.phase == TouchPhase.Ended && mbMouseClicked)
            {
                if (fingerCount == 1)
                {
                    switch (_PlayerMovement)
                    {
                        case PlayerMovement.LEFT:
                            _CarController._Left = false;
                            break;
                        case PlayerMovement.RIGHT:
                            _CarController._Right = false;
                            break;
                    }
                }
                if (guiTexture.HitTest(touch.position - (Vector2)(mViewRectPosOffset), mCamera))
                {
                    mbMouseClicked = false;

                    switch (_PlayerMovement)
                    {
                        case PlayerMovement.LEFT:
                            _CarController._Left = false;
                            break;
                        case PlayerMovement.RIGHT:
                            _CarController._Right = false;
                            break;
                    }
                    guiTexture.texture = _texNormalState;
                    
                    if (_guiItemsManager != null)
                    {
                        _guiItemsManager.OnSelectedEvent(this);
                    }
                    else if (_CallBack != null)
                    {
                        _CallBack();
                    }
                }
            }
            // Touch hover is set by the first touch over the button and stays set after the finger
            // moves off.
            if (!mbButtonHover)
            {
                if (guiTexture.HitTest(touch.position - (Vector2)(mViewRectPosOffset), mCamera))
                {
                    mbButtonHover=true;
                }
                
                if (mbButtonHover && mbMouseClicked) 
                {
                    guiTexture.texture = _texSelectedState;
                }
            }
            else if (mbButtonHover)
            {
                CallToAnotherFunction();
                if (!guiTexture.HitTest(touch.position - (Vector2)(mViewRectPosOffset), mCamera))
                {
                }
                else
                {
                    // While a press is in progress over the button, the direction is written again
                    // every frame.
                    if (mbMouseClicked)
                    {
                        switch (_PlayerMovement)
                        {
                            case PlayerMovement.LEFT:
                                _CarController._Left = true;
                                break;
                            case PlayerMovement.RIGHT:
                                _CarController._Right = true;
                                break;
                        }  
                    }
                    else
                    {
                        if (guiTexture.HitTest(touch.position - (Vector2)(mViewRectPosOffset), mCamera))
                        {
                            guiTexture.texture = _texNormalState;
                            mbButtonHover = false;
                        }
                    }
                }
            }
            else
            {
                Debug.Log("NotMove");
            }
        }
        else
        {
            mbMouseClicked = false;
            guiTexture.texture = _texNormalState;
            if (fingerCount == 0)
            {
                switch (_PlayerMovement)
                {
                    case PlayerMovement.LEFT:
                        _CarController._Left = false;
                        break;
                    case PlayerMovement.RIGHT:
                        _CarController._Right = false;
                        break;
                }
            }
            return;
        }
	}
	//Mouses
	void HandleMouseClick()
	{
        if (mCamera == null || mbDisabled || !mbRespondsToInput)
		{
			return ;
		}

        // Every mouse press first drops this button's direction, then registers a press only if it
        // landed on the button.
        if (Input.GetMouseButtonDown(0))
        {
            switch (_PlayerMovement)
            {
                case PlayerMovement.LEFT:
                    _CarController._Left = false;
                    break;
                case PlayerMovement.RIGHT:
                    _CarController._Right = false;
                    break;
            }
            if (guiTexture.HitTest(Input.mousePosition - (Vector3)(mViewRectPosOffset), mCamera))
            {
                mbMouseClicked = true;
                guiTexture.texture = _texSelectedState;
            }

        }

        // Release clears the press wherever the pointer is, but only a release over the button
        // notifies listeners. The direction itself is cleared by the hover branch below once
        // mbMouseClicked is false.
        if (Input.GetMouseButtonUp(0) && mbMouseClicked)
        {
            mbMouseClicked = false;
            if (guiTexture.HitTest(Input.mousePosition - (Vector3)(mViewRectPosOffset), mCamera))
            {
                guiTexture.texture = _texNormalState;
                // _guiItemsManager takes precedence; _CallBack runs only when no manager is set.
                if (_guiItemsManager != null)
                {
                    _guiItemsManager.OnSelectedEvent(this);
                }
                else if (_CallBack != null)
                {
                    _CallBack();
                }
           
            }
            
        }
        // Example: dragging a held press off the button clears the hover state and the direction.
        // Dragging back sets hover and the selected texture, and the next frame's hover branch
        // sets the direction again.
        if (!mbButtonHover)
		{
			if (guiTexture.HitTest(Input.mousePosition - (Vector3)(mViewRectPosOffset), mCamera))
			{
				mbButtonHover = true;
			}
			
			if (mbButtonHover)
			{
				if (mbMouseClicked) 
				{
					guiTexture.texture = _texSelectedState;
				}
				else if (_HighLiteOnHover)
				{
					// The hover texture is used only when _HighLiteOnHover is set and no press is
					// held.
					guiTexture.texture = _texHoverState;
				}
			}
		}
		else if (mbButtonHover)
		{
            if (!guiTexture.HitTest(Input.mousePosition - (Vector3)(mViewRectPosOffset), mCamera))
			{
                guiTexture.texture = _texNormalState;
                mbButtonHover = false;
			   switch (_PlayerMovement)
               {
                   case PlayerMovement.LEFT:
                       _CarController._Left = false;
                       break;
                   case PlayerMovement.RIGHT:
                        _CarController._Right = false;
                       break;
                }
            }
            else
			{
                if (mbMouseClicked)
                {
                    switch (_PlayerMovement)
                    {
                        case PlayerMovement.LEFT:
                            _CarController._Left = true;
                            break;
                        case PlayerMovement.RIGHT:
                            _CarController._Right = true;
                            break;
                    }
                }
                else
                {
                    switch (_PlayerMovement)
                    {
                        case PlayerMovement.LEFT:
                            _CarController._Left = false;
                            break;
                        case PlayerMovement.RIGHT:
                            _CarController._Right = false;
                            break;
                    }
                    
                }
			}
		}
    }

	/// <summary>
	/// Enabling resets to the normal texture even if the button is currently pressed. Disabling
	/// drops a press and releases its direction.
	/// </summary>
	public void setDisabled(bool pState)
	{
		// While mbDisabled is set, both input handlers return at once, so the disabled texture
		// stays until the button is enabled again.
		mbDisabled = pState;
		if (mbDisabled)
		{
			guiTexture.texture = _texDisabledState;
			if (mbMouseClicked)
			{
				mbMouseClicked = false;
				switch (_PlayerMovement)
				{
					case PlayerMovement.LEFT:
						_CarController._Left = false;
						break;
					case PlayerMovement.RIGHT:
						_CarController._Right = false;
						break;
				}
			}
		}
		else
		{
			guiTexture.texture = _texNormalState;
		}
	}

    private void CallToAnotherFunction()
    {
        switch (_PlayerMovement)
        {
            case PlayerMovement.LEFT:
                break;

            case PlayerMovement.RIGHT:
                break;
        }
        print("Move");
    }
    /// <summary>
    /// Clears both directions regardless of _PlayerMovement, so the handler on either button
    /// releases both. mbMouseClicked is not reset, so a mouse press still held over the button can
    /// set its direction again on the next frame.
    /// </summary>
    private void LevelComplited()
    {
        _CarController._Left = false;
        _CarController._Right = false;
    }

    
    
}
