/*
 * Records each listed obstacle's position and rotation at Start and, on the restart event, puts
 * them back and re-enables their renderers.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour {

	public Transform[] _Obstacles;

	private Vector3[] mVec3Position;
	private Vector3[] mVec3Rotation;
	private int miNoOfObstacles;

	void Awake ()
	{
		// Arrays are sized in Awake so Start can fill them.
		miNoOfObstacles = _Obstacles.Length;
		mVec3Position = new Vector3[miNoOfObstacles];
		mVec3Rotation = new Vector3[miNoOfObstacles];
	}

	void Start () 
	{
		for(int i = 0; i < miNoOfObstacles; i ++)
		{
			mVec3Position[i] = _Obstacles[i].position;
			mVec3Rotation[i] = _Obstacles[i].eulerAngles;
		}
		EventManager.instance.GameRestart += GameRestart;
	}

	void GameRestart()
	{
		StartCoroutine(SetInitialPosition());
	}

	IEnumerator SetInitialPosition()
	{
		// Waiting one frame means the restore runs on the frame after the restart event.
		yield return null;
		for(int i = 0; i < miNoOfObstacles; i ++)
		{
			_Obstacles[i].position = mVec3Position[i];
			_Obstacles[i].eulerAngles = mVec3Rotation[i];
			_Obstacles[i].renderer.enabled = true;
		}
	}
}
