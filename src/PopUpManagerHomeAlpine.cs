/*
 * Fades out and removes a pop-up. Start records when it appeared, and Update leaves it alone for
 * _TimeInterval seconds, then lowers one shared alpha on every texture in _PopUp and every text in
 * _PopUpText each frame, destroying the game object once two more seconds have passed.
 */
using UnityEngine;

public class PopUpManagerHomeAlpine : GUIItemsManager
{
    /*******************************************************************
     * Data
     ******************************************************************/
    private float mf_Time;

    public AudioClip _ButtonClick;
    public GUITexture[] _PopUp;
    public GUIText[] _PopUpText;

    public float _TimeInterval = 2f;
    public float _TimeIntervalForDestroy=3f;

    float mfAlphaValue=1.0f;


    /************************************************
	* The Update
	***********************************************/
    void Start()
    {
        Init();

        // Reference time for both the fade delay and the destroy deadline checked in Update.
        mf_Time = Time.time;
    }
    void Update()
    {
	    if (Time.time - mf_Time > _TimeInterval)
		{
            // Alpha drops one unit per second, so with the default _TimeInterval of 2 the pop-up
            // is transparent at about 3 s and keeps dropping below zero until destruction after 4
            // s.
            mfAlphaValue = mfAlphaValue -1.0f*Time.deltaTime; 
	
			 for(int i=0;i<_PopUp.Length;i++){
		      _PopUp[i].color =new Vector4(_PopUp[i].color.r,_PopUp[i].color.g,_PopUp[i].color.b, mfAlphaValue);
				
			 }
			 for(int i=0;i<_PopUpText.Length;i++){
		        _PopUpText[i].color =new Vector4(_PopUpText[i].color.r,_PopUpText[i].color.g,_PopUpText[i].color.b, mfAlphaValue);
				
			 }
			 
		
			if(Time.time - mf_Time > _TimeInterval+2.0f)
				Destroy(gameObject);
		    return;
		}
	   
	    return;
    }
    public override  void OnSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)		// Wait until settled
        {
         
        }
    }
    public override void OnEntryAnimationCompleted()
    {
    }
    public void GUITextAccordingToState(string psTextOnPopUp){
      // Only the first entry of _PopUpText is changed, so the array needs at least one element.
      _PopUpText[0].text = psTextOnPopUp;
    }
};
