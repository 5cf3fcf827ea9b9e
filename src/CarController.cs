/*
 * Drives a four-wheel vehicle from two boolean inputs, _Left and _Right, by writing motor and
 * brake torque to its WheelColliders every frame, and reacts to game events for pause, resume,
 * restart, next level, level complete and game over. Update turns the input into torque, derives a
 * km/h speed from the rear-left wheel's rpm, lets CarMovement brake at the forward limit, and adds
 * extra downward pull while the car is airborne. CheckForCarNotGrounded keeps the grounded flag
 * and gives the body a fixed spin at takeoff. _MaxForwardSpeed and _MaxTorque are shared tuning
 * state that restart, revive, InitialSpeed and ApplyBreak overwrite.
 */
using System.Collections;
using UnityEngine;

public class CarController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so with several cars it holds whichever one woke last; Inctance returns it.
	/// </summary>
	public static CarController _ScrCarController;

	public Transform _CarBody;

	public Transform _CenterOfMass;

	public WheelCollider _FLWheelCollider;

	public WheelCollider _FRWheelCollider;

	public WheelCollider _RLWheelCollider;

	public WheelCollider _RRWheelCollider;

	/// <summary>
	/// CarMovement compares this with mfCurrentSpeed in km/h, and only forward (positive) speeds
	/// can reach it.
	/// </summary>
	public float _MaxForwardSpeed = 100f;

	public float _MaxReverseSpeed = 50f;

	public float _MaxAngularVelocity = 2f;

	/// <summary>
	/// Drive torque per wheel. Left applies its negative and Right its positive value. Restart and
	/// next level set it to 50, revive sets 150, and InitialSpeed sets 200 and then 150.
	/// </summary>
	public float _MaxTorque = 20f;

	private float mfCenterOfMassOffsetX = 0.15f;

	private float mfDefaltMaxVelocity = 0.5f;

	private float mdDefaulCarRotationTorue = 100f;

	private float mfCurrentSpeed;

	private float mfValueForCalculateCurrentSpeed;

	/// <summary>
	/// Motor torques saved by GamePause and put back by GameResume.
	/// </summary>
	private float mfRLMotorTorqueOnPause;

	private float mfRRMotorTorqueOnPause;

	private float mfFLMotorTorqueOnPause;

	private float mfFRMotorTorqueOnPause;

	private Vector3 mVec3VelocityOnPause;

	/// <summary>
	/// Pose recorded in Awake. Restart and next level return the car to it, while revive restores
	/// only the rotation.
	/// </summary>
	private Vector3 CarInitialPosition;

	private Vector3 CarInitialRotation;

	private float mftoKmperhour = 0.06f;

	private float mfbrake = 10f;

	private float mfMaxSpeed = 20f;

	/// <summary>
	/// Starts true and is cleared only in CheckForCarNotGrounded, when both right-side wheels leave
	/// the ground.
	/// </summary>
	private bool mbIsgrounded = true;

	private bool CameraCanBeShake;

	private bool mbtourquApplied;

	private bool mbDefaultRotationCanBeApply;

	private Rigidbody mRigidbody;

	public Transform mTruck;

	private int miPerfectLandingCount;

	private WheelHit hit;

	private Vector3 CarTempVelocity;

	public bool _Left;

	public bool _Right;

	private Vector3 m_CarPosition;

	/// <summary>
	/// When true, Update drives all four wheels and plays the accelerator sound. When false, Left
	/// and Right write drive torque only to the rear wheels.
	/// </summary>
	public bool _OnRock;

	/// <summary>
	/// Minimum seconds between accelerator sounds while on rock; mf_Time holds the time of the last
	/// play.
	/// </summary>
	public float _TimeInterval = 0.1f;

	private float mf_Time;

	private Vector3 surfaceNormal;

	private float Angle;

	public static CarController Inctance
	{
		get
		{
			return _ScrCarController;
		}
	}

	public float CarSpeed
	{
		get
		{
			return mfCurrentSpeed;
		}
	}

	public bool IsGrounded
	{
		get
		{
			return mbIsgrounded;
		}
	}

	private void Awake()
	{
		// Assigned in Awake so other scripts can read Inctance from their Start.
		_ScrCarController = this;
		mTruck = base.transform;
		// Captured before any physics step moves the car; this is the pose that restart returns
		// to.
		CarInitialPosition = base.transform.position;
		CarInitialRotation = base.transform.eulerAngles;
		m_CarPosition = base.transform.position;
	}

	private void Start()
	{
		// Start runs after every Awake, so EventManager.instance is already set for the
		// subscriptions below.
		mRigidbody = base.rigidbody;
		// localPosition matches the body's local space only when _CenterOfMass is a direct child
		// of the car.
		mRigidbody.centerOfMass = _CenterOfMass.localPosition;
		// Circumference 2πr in metres times rpm gives metres per minute, and times 60/1000 = 0.06
		// gives km/h. With radius 0.5 the factor is about 0.1885, so 500 rpm reads as 94 after
		// rounding.
		mfValueForCalculateCurrentSpeed = 6.28318548f * _RLWheelCollider.radius * mftoKmperhour;
		EventManager.instance.GameOver += GameOver;
		EventManager.instance.GamePause += GamePause;
		EventManager.instance.GameResume += GameResume;
		EventManager.instance.GameRestart += GameRestart;
		EventManager.instance.GameLevelComplited += GameLevelComplited;
		EventManager.instance.GameNextLevel += GameNextlevel;
	}

	private void Update()
	{
		// Runs before input handling so the airborne pull at the end of Update uses this frame's
		// grounded state.
		CheckForCarNotGrounded();
		bool flag = true;
		if (GameManager.instance._GameState == GameManager.GameState.Running)
		{
			// Left drives backwards with negative torque. Off rock only the rear wheels are
			// written, so the front wheels keep whatever torque they last had.
			if (_Left)
			{
				flag = _OnRock;
				if (!flag)
				{
					_RLWheelCollider.motorTorque = (0f - _MaxTorque) * 1f;
					_RRWheelCollider.motorTorque = (0f - _MaxTorque) * 1f;
				}
				else if (flag == true)
				{
					_RLWheelCollider.motorTorque = (0f - _MaxTorque) * 1f;
					_RRWheelCollider.motorTorque = (0f - _MaxTorque) * 1f;
					_FLWheelCollider.motorTorque = (0f - _MaxTorque) * 1f;
					_FRWheelCollider.motorTorque = (0f - _MaxTorque) * 1f;
					// Throttles the sound: with _TimeInterval at 0.1 it plays at most about ten
					// times a second, however many frames the input is held.
					if (Time.time - mf_Time > _TimeInterval)
					{
						SoundManager.instance.AccleratorAudio();
						mf_Time = Time.time;
					}
				}
			}
			else if (_Right)
			{
				flag = _OnRock;
				if (!flag)
				{
					_RLWheelCollider.motorTorque = _MaxTorque * 1f;
					_RRWheelCollider.motorTorque = _MaxTorque * 1f;
				}
				else if (flag == true)
				{
					_RLWheelCollider.motorTorque = _MaxTorque * 1f;
					_RRWheelCollider.motorTorque = _MaxTorque * 1f;
					_FLWheelCollider.motorTorque = _MaxTorque * 1f;
					_FRWheelCollider.motorTorque = _MaxTorque * 1f;
					if (Time.time - mf_Time > _TimeInterval)
					{
						SoundManager.instance.AccleratorAudio();
						mf_Time = Time.time;
					}
				}
			}
			else
			{
				// With no input every wheel's motor torque is zeroed, and brake torque stays as
				// CarMovement last set it.
				flag = _OnRock;
				if (!flag)
				{
					_RLWheelCollider.motorTorque = _MaxTorque * 0f;
					_RRWheelCollider.motorTorque = _MaxTorque * 0f;
					_FLWheelCollider.motorTorque = _MaxTorque * 0f;
					_FRWheelCollider.motorTorque = _MaxTorque * 0f;
				}
				else if (flag == true)
				{
					_RLWheelCollider.motorTorque = _MaxTorque * 0f;
					_RRWheelCollider.motorTorque = _MaxTorque * 0f;
					_FLWheelCollider.motorTorque = _MaxTorque * 0f;
					_FRWheelCollider.motorTorque = _MaxTorque * 0f;
				}
			}
		}
		else
		{
			// Outside Running the input flags are cleared, so a held button does not drive the car
			// once play resumes.
			_Left = false;
			_Right = false;
		}
		if (GameManager.instance._GameState == GameManager.GameState.Running)
		{
			// Rounded to whole km/h. Reversing gives a negative rpm and so a negative speed.
			mfCurrentSpeed = Mathf.Round(mfValueForCalculateCurrentSpeed * _RLWheelCollider.rpm);
			CarMovement();
		}
		// Each airborne frame takes 0.1 from vertical velocity on top of gravity; at 60 frames a
		// second that adds about 6 units/s of downward speed per second. This is skipped while the
		// body is kinematic, which happens during pause or after game over.
		if (!IsGrounded && !mTruck.rigidbody.isKinematic)
		{
			CarTempVelocity = mTruck.rigidbody.velocity;
			CarTempVelocity.y -= 0.1f;
			mTruck.rigidbody.velocity = CarTempVelocity;
		}
	}

	public void CarMovement()
	{
		// At or over the forward limit the rear wheels get 20 brake torque; under it they are let go.
		if (mfCurrentSpeed >= _MaxForwardSpeed)
		{
			// The brake acts on the rear wheels only. Front motor torque is also cleared, so on
			// rock the front wheels stop adding drive.
			_RLWheelCollider.brakeTorque = 20f;
			_RRWheelCollider.brakeTorque = 20f;
			_FLWheelCollider.motorTorque = 0f;
			_FRWheelCollider.motorTorque = 0f;
		}
		else
		{
			_RLWheelCollider.brakeTorque = 0f;
			_RRWheelCollider.brakeTorque = 0f;
		}
		// Steering is forced to zero every frame while the game runs.
		_FLWheelCollider.steerAngle = 0f;
		_FRWheelCollider.steerAngle = 0f;
	}

	public void StopCar()
	{
		// Zeroes only linear velocity; angular velocity and wheel torques are left untouched.
		mTruck.rigidbody.velocity = Vector3.zero;
	}

	private void CheckForCarNotGrounded()
	{
		// Only the right-side wheels, front and rear, are checked. The car counts as airborne once
		// both of them leave the ground.
		if (!_FRWheelCollider.isGrounded && !_RRWheelCollider.isGrounded)
		{
			// Runs once per takeoff because mbIsgrounded is cleared inside it, and it records the
			// takeoff height for the camera.
			if (mbIsgrounded)
			{
				mbtourquApplied = false;
				mbIsgrounded = false;
				CameraFallow._CameraFallow.MaxDistanceFound = false;
				CameraFallow._CameraFallow.TakeOffPosition = mTruck.position.y;
				// If the car's right axis points more than 0.7 upward, the car is spun one way
				// about world forward at 0.65 rad/s; otherwise it is spun the other way.
				if (mTruck.right.y > 0.7f)
				{
					if (!mRigidbody.isKinematic)
					{
						mRigidbody.angularVelocity = Vector3.forward * 0.65f;
					}
				}
				else if (!mRigidbody.isKinematic)
				{
					mRigidbody.angularVelocity = -Vector3.forward * 0.65f;
				}
			}
		}
		else
		{
			// Touching down with either checked wheel marks the car as grounded again.
			if (!mbIsgrounded)
			{
				mbIsgrounded = true;
			}
			if (CameraCanBeShake)
			{
				CameraCanBeShake = false;
				CameraFallow._CameraFallow.MaxDistance = 0f;
			}
		}
	}

	public void GamePause()
	{
		// The velocity is read before the body is made kinematic. Motor torques are stored so
		// GameResume can put back the exact drive state, then braked.
		mVec3VelocityOnPause = mRigidbody.velocity;
		mRigidbody.isKinematic = true;
		mfRLMotorTorqueOnPause = _RLWheelCollider.motorTorque;
		mfRRMotorTorqueOnPause = _RRWheelCollider.motorTorque;
		mfFLMotorTorqueOnPause = _FLWheelCollider.motorTorque;
		mfFRMotorTorqueOnPause = _FRWheelCollider.motorTorque;
		_RLWheelCollider.motorTorque = 0f;
		_RRWheelCollider.motorTorque = 0f;
		_FLWheelCollider.motorTorque = 0f;
		_FRWheelCollider.motorTorque = 0f;
		_RLWheelCollider.brakeTorque = mfbrake;
		_RRWheelCollider.brakeTorque = mfbrake;
		_FLWheelCollider.brakeTorque = mfbrake;
		_FRWheelCollider.brakeTorque = mfbrake;
	}

	public void GameResume()
	{
		// Kinematic is cleared first so the stored velocity is applied to a simulated body.
		mRigidbody.isKinematic = false;
		mRigidbody.velocity = mVec3VelocityOnPause;
		_RLWheelCollider.motorTorque = mfRLMotorTorqueOnPause;
		_RRWheelCollider.motorTorque = mfRRMotorTorqueOnPause;
		_FLWheelCollider.motorTorque = mfFLMotorTorqueOnPause;
		_FRWheelCollider.motorTorque = mfFRMotorTorqueOnPause;
		_RLWheelCollider.brakeTorque = 0f;
		_RRWheelCollider.brakeTorque = 0f;
		_FLWheelCollider.brakeTorque = 0f;
		_FRWheelCollider.brakeTorque = 0f;
	}

	public void GameRestart()
	{
		Debug.Log("GameRastart");
		// Restart drops the limits to 60 km/h and 50 torque; InitialSpeed or revive raise them
		// again.
		_MaxForwardSpeed = 60f;
		_MaxTorque = 50f;
		mRigidbody.isKinematic = false;
		mRigidbody.velocity = Vector3.zero;
		// The car returns to its Awake pose, and that position is saved as the checkpoint so a
		// later crash respawns it here.
		mTruck.position = CarInitialPosition;
		mTruck.eulerAngles = CarInitialRotation;
		StopCar();
		mbIsgrounded = true;
		CameraCanBeShake = false;
		CameraFallow._CameraFallow.MaxDistance = 0f;
		CheckPointManager.instance.SaveCarPosition(base.transform.position);
		_Left = false;
		_Right = false;
	}

	public void ReviveCarFromLastChkPoint()
	{
		Debug.Log("ReviveCarFromLastChkPoint");
		// Revive keeps the current position and only straightens the car to its starting rotation.
		// It uses the same limits that InitialSpeed ends on.
		_MaxForwardSpeed = 175f;
		_MaxTorque = 150f;
		mRigidbody.isKinematic = false;
		mRigidbody.velocity = Vector3.zero;
		mTruck.eulerAngles = CarInitialRotation;
		StopCar();
		mbIsgrounded = true;
		CameraCanBeShake = false;
		CameraFallow._CameraFallow.MaxDistance = 0f;
	}

	/// <summary>
	/// A coroutine that must be started with StartCoroutine. It raises the limits to 250 and 200
	/// for waitTime seconds, then settles them at 175 and 150.
	/// </summary>
	public IEnumerator InitialSpeed(float waitTime)
	{
		_MaxForwardSpeed = 250f;
		_MaxTorque = 200f;
		yield return new WaitForSeconds(waitTime);
		_MaxForwardSpeed = 175f;
		_MaxTorque = 150f;
	}

	/// <summary>
	/// A coroutine. When grounded, each call lowers both limits by 10 and halts the car, and they
	/// stay lowered until InitialSpeed, revive, restart or next level sets them again. When
	/// airborne, it pulls the car down by 0.5 units/s instead.
	/// </summary>
	public IEnumerator ApplyBreak()
	{
		if (IsGrounded)
		{
			// IsGrounded only reflects the right-side wheels; this check also accepts the
			// left-side wheels.
			if (_FRWheelCollider.isGrounded || _FLWheelCollider.isGrounded || _RRWheelCollider.isGrounded || _RLWheelCollider.isGrounded)
			{
				_MaxForwardSpeed -= 10f;
				_MaxTorque -= 10f;
				if (mTruck.rigidbody.velocity != Vector3.zero)
				{
					mTruck.rigidbody.velocity = Vector3.zero;
				}
			}
		}
		else if (!mTruck.rigidbody.isKinematic)
		{
			Vector3 temp = mTruck.rigidbody.velocity;
			temp.y -= 0.5f;
			mTruck.rigidbody.velocity = temp;
		}
		// A zero-second wait still ends the coroutine on a later frame rather than at once.
		yield return new WaitForSeconds(0f);
	}

	public void EndBreak()
	{
	}

	private void GameStart()
	{
	}

	private void GameHome()
	{
	}

	private void GameOver()
	{
		// A kinematic body stops moving, and the airborne pull and pause handlers skip their
		// velocity changes.
		rigidbody.isKinematic = true;
	}

	private void GenerateCarOnCheckPoint()
	{
	}

	private void GameLevelComplited()
	{
		// Completing a level only clears input here; GameManager changes the game state.
		_Left = false;
		_Right = false;
	}

	public void CarMovementDevice()
	{
	}

	public void GameNextlevel()
	{
		// Same reset as GameRestart, except the start position itself is saved as the checkpoint
		// and the input flags are not cleared.
		_MaxForwardSpeed = 60f;
		_MaxTorque = 50f;
		mRigidbody.isKinematic = false;
		mRigidbody.velocity = Vector3.zero;
		mTruck.position = CarInitialPosition;
		mTruck.eulerAngles = CarInitialRotation;
		StopCar();
		mbIsgrounded = true;
		CameraCanBeShake = false;
		CameraFallow._CameraFallow.MaxDistance = 0f;
		CheckPointManager.instance.SaveCarPosition(CarInitialPosition);
	}
}
