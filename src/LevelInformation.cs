/*
 * Prints, every frame, the fraction of the distance from the car named Car1(Clone) to _EndPoint
 * covered since Start: 0 at start, 1 on reaching it.
 */
using UnityEngine;

public class LevelInformation : MonoBehaviour {

	public Transform _StartPoint;
	public Transform _EndPoint;

	private float mfTotalDistance;
	private float mfTraveledDistance;

	void Start () 
	{
		_StartPoint = GameObject.Find("Car1(Clone)").transform;

		mfTotalDistance = _EndPoint.position.x - _StartPoint.position.x;
	
	}
	
	void Update () 
	{
		mfTraveledDistance = mfTotalDistance - (_EndPoint.position.x - _StartPoint.position.x);

		print(mfTraveledDistance/mfTotalDistance);
	}
}
