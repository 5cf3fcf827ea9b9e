using UnityEngine;

public class CoinMovement : MonoBehaviour {
	//COIN PHYSICS*****************************
	Transform _transform;
	public float _CoinSpeed =6;

	//TIME*************************************
	float mfTime ;
	float mfTimeInterval=3;
	
	
	void  Start ()
	{
		_transform =transform;
	}

	void  Update ()
	{
		// Destroys the coin on its first frame, so later frames never run.
		Destroy(gameObject);
	}//U Final
	
	//ON ENABLE********************************
	void OnEnable()
	{
		mfTime =Time.time;
	}
}
