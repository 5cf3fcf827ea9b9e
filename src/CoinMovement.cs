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
		// The coin rises at _CoinSpeed and is destroyed mfTimeInterval seconds after it was enabled.
		_transform.Translate(0, _CoinSpeed * Time.deltaTime, 0);
		if (Time.time - mfTime > mfTimeInterval)
		{
			Destroy(gameObject);
		}
	}//U Final
	
	//ON ENABLE********************************
	void OnEnable()
	{
		mfTime =Time.time;
	}
}
