using UnityEngine;

public class CheckPointManager : MonoBehaviour {

	/// <summary>
	/// The player will be placed at the players previous check point
	/// </summary>
	private Vector3 mvResetPosition;

	public static CheckPointManager instance;

	private Transform _transform;

	public Transform _GameFinishPoint;
	/// <summary>
	/// The start position is saved as the first checkpoint, so a reset works before any is reached.
	/// </summary>
	void Start ()
	{
		instance = this;
		_transform = transform;
		SaveCarPosition(_transform.position);
	}

	/// <summary>
	/// Saves the car position.
	/// </summary>
	/// <param name="pCarPosition">P car position.</param>
	public void SaveCarPosition(Vector3 pCarPosition)
	{
		mvResetPosition = pCarPosition;
	}

	public void ResetCarPosition()
	{
		// The car is placed one unit right of the checkpoint, upright, with physics on. The state
		// returns to Running.
		_transform.position = mvResetPosition + Vector3.right;
		_transform.eulerAngles = Vector3.zero;
		_transform.rigidbody.isKinematic = false;
		GameManager.instance._GameState = GameManager.GameState.Running;
	}

	void Update()
	{
		if(GameManager.instance._GameState == GameManager.GameState.LevelComplited)
		{
			RaycastHit RHit;

			if(Physics.Raycast(_transform.position, -_transform.up, out RHit))
			{
			}
		}
	}

}
