// Stand-in for Unity's physics (not the engine): no more than the game needs to run from input. A body that is not
// kinematic moves by its velocity; a grounded wheel's rpm follows its motor and brake torque, and the driven wheels
// move the body along x; a body whose wheels touch settles level onto them. Colliders are boxes from their transform's
// position and scale, with no rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public struct WheelHit
	{
	}

	/// <summary>Grounded when ground lies within radius + suspensionDistance below it; it takes no part in box overlaps.</summary>
	public class WheelCollider : Collider
	{
		/// <summary>rpm gained a second for each unit of torque, and lost a second for each rpm turning.</summary>
		const float TorqueToRpm = 20f;
		const float Drag = 2f;

		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
		public bool isGrounded { get; internal set; }

		internal void Turn(float dt)
		{
			rpm += (TorqueToRpm * motorTorque - Drag * rpm) * dt;
			rpm = Mathf.MoveTowards(rpm, 0f, TorqueToRpm * brakeTorque * dt);
		}

		internal float SurfaceSpeed { get { return rpm * 2f * (float)Math.PI * radius / 60f; } }
	}

	public class Collision
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Unity's default mask: every layer but 2, "Ignore Raycast".</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);

		internal static readonly HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, out hitInfo, distance, c => (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		/// <summary>The nearest box the ray enters from outside, within distance.</summary>
		static bool Cast(Vector3 pOrigin, Vector3 pDirection, out RaycastHit pHit, float pDistance, Func<Collider, bool> pTakes)
		{
			pHit = new RaycastHit { distance = float.PositiveInfinity };
			float[] o = { pOrigin.x, pOrigin.y, pOrigin.z };
			float[] d = { pDirection.x, pDirection.y, pDirection.z };
			foreach (Collider tCollider in Boxes().Where(pTakes))
			{
				Vector3 tMin, tMax;
				Bounds(tCollider, out tMin, out tMax);
				float[] lo = { tMin.x, tMin.y, tMin.z }, hi = { tMax.x, tMax.y, tMax.z };
				float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0f)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
						{
							tNear = float.PositiveInfinity;
						}
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					tNear = Math.Max(tNear, Math.Min(t1, t2));
					tFar = Math.Min(tFar, Math.Max(t1, t2));
				}
				if (tNear >= 0f && tNear <= tFar && tNear <= pDistance && tNear < pHit.distance)
				{
					pHit = new RaycastHit { collider = tCollider, distance = tNear, point = pOrigin + pDirection * tNear };
				}
			}
			return pHit.collider != null;
		}

		static IEnumerable<Collider> Boxes()
		{
			return Host.Active<Collider>().Where(c => c.enabled && !(c is WheelCollider));
		}

		internal static void Bounds(Component pBox, out Vector3 pMin, out Vector3 pMax)
		{
			Vector3 s = pBox.transform.lossyScale;
			Vector3 tHalf = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			pMin = pBox.transform.position - tHalf;
			pMax = pBox.transform.position + tHalf;
		}

		/// <summary>Moves the bodies, then sends OnTriggerEnter (or OnCollisionEnter for two solid boxes) to both objects of each new overlap.</summary>
		internal static void Simulate()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody tBody in Host.Active<Rigidbody>())
			{
				if (tBody.isKinematic)
				{
					continue;
				}
				Transform tRoot = tBody.transform.root;
				float? tDrive = null;
				WheelCollider tGround = null;
				foreach (WheelCollider tWheel in tBody.GetComponentsInChildren<WheelCollider>())
				{
					bool tDriving = tWheel.rpm != 0f || tWheel.motorTorque != 0f || tWheel.brakeTorque != 0f;
					RaycastHit tHit;
					tWheel.isGrounded = Cast(tWheel.transform.position, -tWheel.transform.up, out tHit, tWheel.radius + tWheel.suspensionDistance,
						c => !c.isTrigger && c.transform.root != tRoot);
					if (tWheel.isGrounded)
					{
						tGround = tGround ?? tWheel;
						tWheel.Turn(dt);
						if (tDriving && (tDrive == null || Math.Abs(tWheel.SurfaceSpeed) > Math.Abs(tDrive.Value)))
						{
							tDrive = tWheel.SurfaceSpeed;
						}
					}
				}
				Vector3 v = tBody.velocity;
				if (tDrive.HasValue)
				{
					v.x = tDrive.Value;
				}
				if (tGround != null)
				{
					v.y = Math.Max(v.y, 0f);
					tBody.angularVelocity = Vector3.zero;
					// It settles onto its wheels: on the flat boxes it lies level, turned about the wheel that touches.
					Vector3 tContact = tGround.transform.position;
					tRoot.eulerAngles = new Vector3(tRoot.eulerAngles.x, tRoot.eulerAngles.y, 0f);
					tRoot.position += tContact - tGround.transform.position;
				}
				tBody.velocity = v;
				tRoot.position += v * dt;
				tRoot.eulerAngles += tBody.angularVelocity * (Mathf.Rad2Deg * dt);
			}

			Collider[] tBoxes = Boxes().ToArray();
			List<(Collider, Collider)> tEntered = new List<(Collider, Collider)>();
			HashSet<(Collider, Collider)> tNow = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < tBoxes.Length; i++)
			{
				for (int j = i + 1; j < tBoxes.Length; j++)
				{
					Collider a = tBoxes[i], b = tBoxes[j];
					if (a.transform.root == b.transform.root || (a.transform.root.GetComponent<Rigidbody>() == null && b.transform.root.GetComponent<Rigidbody>() == null) || !Overlap(a, b))
					{
						continue;
					}
					tNow.Add((a, b));
					if (!sTouching.Contains((a, b)))
					{
						tEntered.Add((a, b));
					}
				}
			}
			sTouching.Clear();
			sTouching.UnionWith(tNow);
			foreach ((Collider a, Collider b) in tEntered)
			{
				bool tTrigger = a.isTrigger || b.isTrigger;
				a.gameObject.SendMessage(tTrigger ? "OnTriggerEnter" : "OnCollisionEnter", tTrigger ? (object)b : new Collision { collider = b });
				b.gameObject.SendMessage(tTrigger ? "OnTriggerEnter" : "OnCollisionEnter", tTrigger ? (object)a : new Collision { collider = a });
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin, aMax, bMin, bMax;
			Bounds(a, out aMin, out aMax);
			Bounds(b, out bMin, out bMax);
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
		}
	}
}
