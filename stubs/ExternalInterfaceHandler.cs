// Stand-in for the ad and rating service that the screens and GameManager ask: each request is written to the log.
// It shows no ad and answers nothing.
using System;

public enum eEXTERNAL_REQ_TYPE
{
	Show_Banner_Top_Ads,
	Show_FullScreen_Ads,
	RateApplication
}

public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate
}

public class ExternalInterfaceHandler
{
	public static readonly ExternalInterfaceHandler Instance = new ExternalInterfaceHandler();

	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;

	public void SendRequest(eEXTERNAL_REQ_TYPE pType, string pData, Action<string> pCallback = null)
	{
		UnityEngine.Debug.Log("External request: " + pType + " " + pData);
	}
}
