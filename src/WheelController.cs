/*
 * Keeps one visual wheel in step with its WheelCollider. Each frame it spins the mesh at the
 * collider's rpm, places it on the ground or at full suspension, and shows particles when a slow
 * wheel under input is on the path.
 */
using UnityEngine;

public class WheelController : MonoBehaviour
{
	public enum WheelType
	{
		NoParticles = 0,
		Particles = 1
	}

	public WheelCollider _WheelCollider;

	public Transform _WheelSoccer;

	public LayerMask _Layer;

	public LayerMask _LayerMask;

	private Transform mTWheel;

	private float mfInitialSoccerPosition;

	public GameObject _Particle;

	public WheelType _WheelType;

	private RaycastHit hit;

	public float _ParticleDistance = 0.5f;

	public float _WheelRpm = 50f;

	public CarController _CarController;

	private void Start()
	{
		mTWheel = base.transform;
		mfInitialSoccerPosition = _WheelSoccer.position.z;
	}

	private void Update()
	{
		// Particles show only when the ground below is within _ParticleDistance and tagged Path,
		// rpm is under _WheelRpm, and the car has Left or Right input. Negative rpm when reversing
		// is always under the threshold.
		if (_WheelType == WheelType.Particles && Physics.Raycast(base.transform.position, Vector3.down, out hit))
		{
			if (hit.distance > _ParticleDistance)
			{
				_Particle.SetActive(false);
			}
			else if (_WheelCollider.rpm >= _WheelRpm || hit.collider.tag != "Path" || (!_CarController._Right && !_CarController._Left))
			{
				_Particle.SetActive(false);
			}
			else
			{
				_Particle.SetActive(true);
			}
		}
		WheelRotation();
	}

	private void WheelRotation()
	{
		// rpm / 60 × 360 gives degrees per second. At 120 rpm and a 0.02 s frame that is 14.4
		// degrees, applied negatively about z.
		mTWheel.Rotate(new Vector3(0f, 0f, (0f - _WheelCollider.rpm) / 60f * 360f * Time.deltaTime));
		RaycastHit hitInfo;
		Vector3 position;
		// The ray along the wheel's down axis reaches radius plus suspension. On a hit the wheel
		// sits one radius above the hit point; otherwise it hangs at full suspension.
		if (Physics.Raycast(_WheelCollider.transform.position, -_WheelCollider.transform.up, out hitInfo, _WheelCollider.radius + _WheelCollider.suspensionDistance, _Layer))
		{
			position = hitInfo.point + _WheelCollider.transform.up * _WheelCollider.radius;
		}
		else
		{
			position = _WheelCollider.transform.position - _WheelCollider.transform.up * _WheelCollider.suspensionDistance;
		}
		mTWheel.position = position;
		// _WheelSoccer follows x and y but keeps the z recorded in Start.
		_WheelSoccer.position = new Vector3(position.x, position.y, mfInitialSoccerPosition);
	}
}
