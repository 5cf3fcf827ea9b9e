// Stand-in for Unity's math types (not the engine): only the members that src/, the example and the stand-in use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float pX, float pY)
		{
			x = pX;
			y = pY;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public Vector3(float pX, float pY) : this(pX, pY, 0f) { }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public void Set(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		/// <summary>
		/// Compares exactly, so vectors that differ only by float rounding are unequal here, unlike
		/// Unity, whose == treats nearly equal vectors as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object pOther) { return pOther is Vector3 && this == (Vector3)pOther; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }

		/// <summary>Unity's Euler order: z first, then x, then y, each in degrees.</summary>
		internal Vector3 Rotated(Vector3 pEuler)
		{
			Vector3 v = Turn(this, 0, 1, pEuler.z);
			v = Turn(v, 1, 2, pEuler.x);
			return Turn(v, 2, 0, pEuler.y);
		}

		internal Vector3 Unrotated(Vector3 pEuler)
		{
			Vector3 v = Turn(this, 2, 0, -pEuler.y);
			v = Turn(v, 1, 2, -pEuler.x);
			return Turn(v, 0, 1, -pEuler.z);
		}

		static Vector3 Turn(Vector3 v, int a, int b, float pDegrees)
		{
			float[] c = { v.x, v.y, v.z };
			double r = pDegrees * Math.PI / 180.0;
			float ca = c[a], cb = c[b];
			c[a] = (float)(ca * Math.Cos(r) - cb * Math.Sin(r));
			c[b] = (float)(ca * Math.Sin(r) + cb * Math.Cos(r));
			return new Vector3(c[0], c[1], c[2]);
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float pX, float pY, float pZ, float pW)
		{
			x = pX;
			y = pY;
			z = pZ;
			w = pW;
		}

		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float pR, float pG, float pB, float pA)
		{
			r = pR;
			g = pG;
			b = pB;
			a = pA;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float pX, float pY, float pWidth, float pHeight)
		{
			x = pX;
			y = pY;
			width = pWidth;
			height = pHeight;
		}
	}

	/// <summary>The scripts use Quaternion.identity alone, so it holds nothing.</summary>
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	/// <summary>Columns are the world axes (scaled) and the position, as Transform.localToWorldMatrix gives them.</summary>
	public struct Matrix4x4
	{
		internal Vector3 mX;
		internal Vector3 mY;
		internal Vector3 mZ;
		internal Vector3 mT;

		public Vector3 MultiplyPoint3x4(Vector3 p) { return mX * p.x + mY * p.y + mZ * p.z + mT; }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 pOrigin, Vector3 pDirection)
		{
			origin = pOrigin;
			direction = pDirection;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		/// <summary>
		/// Throws when collider is null and ignores any rigidbody, unlike Unity, which gives the
		/// hit rigidbody's transform if there is one, else the collider's, else null.
		/// </summary>
		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Round(float f) { return (float)Math.Round(f); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
			{
				return target;
			}
			return current + Math.Sign(target - current) * maxDelta;
		}
	}
}
