/*
 * Reacts to trigger contacts for one part of the truck, as chosen by _ColliderType. Health zones
 * lose health when they hit path or stone at speed, the top zone treats such a hit as a crash, the
 * bottom zone detects the level end, and the collect zone handles coins, fuel, finish and
 * checkpoints. OnTriggerEnter runs four switches in turn, so Health and Top zones react to both
 * the Path and Stone tags. A crash starts ResetAccordingToCheckPoint, which costs a life, waits
 * two seconds and respawns the truck at the saved checkpoint. Event handlers are subscribed in
 * Awake, so EventManager's Awake must already have run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColliderHandler : MonoBehaviour
{
	public enum ColliderType
	{
		Bottom = 0,
		Top = 1,
		Front = 2,
		back = 3,
		Collect = 4,
		Health = 5
	}

	public ColliderType _ColliderType;

	public static Transform _Truck;

	private Vector3 mVec3startPosition;

	private Transform mCollider;

	private float mfTime;

	private bool moveCoin;

	private bool mbEnableUpdate;

	private float mfcorouttime;

	private float mftimepasssed;

	private bool mbTriggerd;

	private bool mResetPosition;

	private Transform mTtransform;

	private float mfSpeed = 35f;

	private float mfdelay = 0.25f;

	private void Awake()
	{
		mCollider = base.transform;
		mVec3startPosition = mCollider.localPosition;
		mTtransform = base.transform;
		EventManager.instance.GamePause += GamePause;
		EventManager.instance.GameResume += GameResume;
		EventManager.instance.GameCrashState += GameCrashState;
		EventManager.instance.GameCrashReset += GameCrashResetState;
		EventManager.instance.GameRestart += gameRestart;
	}

	private void OnCollisionEnter(Collision Other)
	{
		print("Collision");
	}

	private void OnTriggerEnter(Collider Other)
	{
		switch (_ColliderType)
		{
		case ColliderType.Health:
		{
			float magnitude2;
			if (Other.collider.tag == "Path")
			{
				// Speed is the magnitude of the root Rigidbody's velocity. Above 2 units/s, and
				// while health loss is on, the hit costs 0.2 times the speed, so 10 units/s costs
				// 2.
				magnitude2 = mTtransform.root.gameObject.rigidbody.velocity.magnitude;
				if (magnitude2 > 2f && GameManager.instance._Vehicale == GameManager.Vehicale.HealthDownOn)
				{
					HealthDeduction.instance.TotalHealthDown(0.2f * magnitude2, true);
				}
			}
			break;
		}
		}
		switch (_ColliderType)
		{
		case ColliderType.Bottom:
			// Every child position of the end trigger is saved, so the last child decides the
			// checkpoint.
			if (Other.collider.name == "GameComplited")
			{
				foreach (Transform item in Other.transform)
				{
					CheckPointManager.instance.SaveCarPosition(item.position);
				}
				print("Level Complited");
				EventManager.instance.LevelComplitedTrigger();
				// Unlocks the next level: with running level 3 and a stored 3, it stores 4. A
				// stored value that is already ahead is kept.
				if (LevelHandler.instance._CurrentRunningLevel + 1 > PlayerPrefs.GetInt("Level"))
				{
					PlayerPrefs.SetInt("Level", LevelHandler.instance._CurrentRunningLevel + 1);
				}
			}
			break;
		case ColliderType.Top:
			if (Other.collider.tag == "Path")
			{
				ParticlesEffectManager.instance.GameOverParticles(base.transform.position);
				SoundManager.instance.GameOverAudio();
				// Health loss is turned off for the crash, and ResetAccordingToCheckPoint turns it
				// back on after the respawn.
				GameManager.instance._Vehicale = GameManager.Vehicale.HealthDownOff;
				mfcorouttime = TimeManagement.instance._TotalGameTime;
				StartCoroutine(ResetAccordingToCheckPoint());
				// The coroutine runs up to its first yield inside StartCoroutine, so the life is
				// already taken by this point. With one life left, it drops to 0 and this check
				// triggers game over.
				if (LevelHandler.instance._Life == 0)
				{
					GameManager.instance._GameOverValue = 1;
					EventManager.instance.GameOverTrigger();
				}
			}
			break;
		case ColliderType.Collect:
			switch (Other.collider.name)
			{
			case "Coin":
				Object.Destroy(Other.gameObject);
				GameManager.instance.SaveCoinCount(10);
				SoundManager.instance.CoinCollectionSound();
				break;
			case "Fuel":
				Object.Destroy(Other.gameObject);
				LevelHandler.instance._Time = 0f;
				break;
			case "finish":
				foreach (Transform item2 in Other.transform)
				{
					// The body is frozen and level complete fires once for each child of the
					// finish trigger.
					mTtransform.root.rigidbody.isKinematic = true;
					mTtransform.root.gameObject.GetComponent<CheckPointManager>()._GameFinishPoint = item2;
					EventManager.instance.LevelComplitedTrigger();
					// Raises the stored level to the current one, whereas the bottom trigger
					// stores the next one.
					if (LevelHandler.instance._CurrentRunningLevel >= PlayerPrefs.GetInt("Level"))
					{
						PlayerPrefs.SetInt("Level", LevelHandler.instance._CurrentRunningLevel);
					}
					// The best time for each level is kept under "Level" plus the level number. A
					// stored 0 means no time yet, so the first finish always saves.
					if (PlayerPrefs.GetFloat("Level" + LevelHandler.instance._CurrentRunningLevel) > TimeManagement.instance._TotalGameTime || PlayerPrefs.GetFloat("Level" + LevelHandler.instance._CurrentRunningLevel) == 0f)
					{
						PlayerPrefs.SetFloat("Level" + LevelHandler.instance._CurrentRunningLevel, TimeManagement.instance._TotalGameTime);
					}
				}
				LevelHandler.instance._Time = 0f;
				break;
			case "CheckPoint":
			{
				// Keeps the truck's x and z but uses the trigger's height plus 2, so the respawn
				// point sits above the checkpoint.
				Vector3 pChkPosition = new Vector3(base.transform.position.x, Other.transform.position.y, base.transform.position.z) + new Vector3(0f, 2f, 0f);
				CheckPointManager.instance.SaveCarPosition(pChkPosition);
				SoundManager.instance.NotificationSound();
				break;
			}
			}
			break;
		}
		switch (_ColliderType)
		{
		case ColliderType.Health:
		{
			float magnitude;
			if (Other.collider.tag == "Stone")
			{
				// Stone hits cost 0.5 times the speed, so 10 units/s costs 5.
				magnitude = base.transform.root.gameObject.rigidbody.velocity.magnitude;
				if (magnitude > 2f && GameManager.instance._Vehicale == GameManager.Vehicale.HealthDownOn)
				{
					HealthDeduction.instance.TotalHealthDown(0.5f * magnitude, true);
				}
			}
			break;
		}
		}
		switch (_ColliderType)
		{
		case ColliderType.Top:
			// Same crash handling as the Path case in the second switch, but without recording
			// mfcorouttime.
			if (Other.collider.tag == "Stone")
			{
				ParticlesEffectManager.instance.GameOverParticles(base.transform.position);
				SoundManager.instance.GameOverAudio();
				GameManager.instance._Vehicale = GameManager.Vehicale.HealthDownOff;
				StartCoroutine(ResetAccordingToCheckPoint());
				if (LevelHandler.instance._Life == 0)
				{
					GameManager.instance._GameOverValue = 1;
					EventManager.instance.GameOverTrigger();
				}
			}
			break;
		}
	}

	private void OnBecameVisible()
	{
		mbEnableUpdate = true;
	}

	private void OnBecameInvisible()
	{
		// When the object leaves view it returns to its start local position, and its renderer and
		// collider are re-enabled.
		mbEnableUpdate = false;
		mCollider.localPosition = mVec3startPosition;
		mCollider.renderer.enabled = true;
		mCollider.collider.enabled = true;
	}

	private void GameStart()
	{
	}

	private void GameHome()
	{
	}

	private void gameRestart()
	{
		mResetPosition = false;
	}

	private void GameOver()
	{
	}

	private void GameCrashState()
	{
	}

	private void GameCrashResetState()
	{
	}

	private void GamePause()
	{
	}

	private void GameResume()
	{
	}

	private IEnumerator ResetAccordingToCheckPoint()
	{
		GameManager.instance._MainScreenManager.DisableInput();
		EventManager.instance.GameCrashStateTrigger();
		// The OneMoreLife state prevents a second decrement if another crash trigger fires before
		// the respawn finishes.
		if (GameManager.instance._GameState != GameManager.GameState.OneMoreLife)
		{
			switch (LevelHandler.instance._Life)
			{
			// The image is chosen by the lives held before the loss: 3 uses index 0, 2 uses index
			// 1 and 1 uses index 2.
			case 3:
				Object.Instantiate(ParticlesEffectManager.instance._CarImage[0]);
				break;
			case 2:
				Object.Instantiate(ParticlesEffectManager.instance._CarImage[1]);
				break;
			case 1:
				Object.Instantiate(ParticlesEffectManager.instance._CarImage[2]);
				break;
			}
			LevelHandler.instance._Life--;
			GameManager.instance._GameState = GameManager.GameState.OneMoreLife;
		}
		yield return new WaitForSeconds(2f);
		// If game over changed the state during the wait, no respawn happens.
		if (GameManager.instance._GameState == GameManager.GameState.OneMoreLife)
		{
			// The car is moved only when lives remain, but its velocity is stopped either way.
			if (LevelHandler.instance._Life > 0)
			{
				CheckPointManager.instance.ResetCarPosition();
			}
			GameManager.instance.ResetVelocity();
			GameManager.instance._GameState = GameManager.GameState.Running;
			HealthDeduction.instance.TotalHealthDown(0f, false);
			// Health loss stays off while GameCrashReset listeners run and is switched on only
			// after them.
			GameManager.instance._Vehicale = GameManager.Vehicale.HealthDownOff;
			GameManager.instance._MainScreenManager.EnableInput();
			EventManager.instance.GameCrashResetTrigger();
			GameManager.instance._Vehicale = GameManager.Vehicale.HealthDownOn;
		}
	}
}
