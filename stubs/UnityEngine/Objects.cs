// Stand-in for Unity's object model (not the engine): objects, components, the transform hierarchy and the
// messages that Unity finds by name. The frame loop that sends them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;

		public virtual string name { get; set; }

		internal virtual bool IsDestroyed { get { return mDestroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDestroyed; }

		/// <summary>A destroyed object equals null, as the scripts' null checks expect.</summary>
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object pOther) { return ReferenceEquals(this, pOther); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			// Anything but a GameObject or Component, such as a Material, fails this cast, unlike
			// Unity, which can clone any Object.
			GameObject tSource = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> tCopies = new Dictionary<Object, Object>();
			GameObject tClone = Copy(tSource, null, tCopies);
			tClone.name = tSource.name + "(Clone)";
			// References between the copied objects point at the copies, as Unity's Instantiate does.
			foreach (Object tCopy in tCopies.Values)
			{
				if (tCopy is MonoBehaviour)
				{
					Remap(tCopy, tCopies);
				}
			}
			Host.Awaken(tClone);
			return tCopies[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object tClone = Instantiate(original);
			Transform tTransform = tClone is GameObject ? ((GameObject)tClone).transform : ((Component)tClone).transform;
			tTransform.position = position;
			// The rotation argument is ignored and the clone's angles are reset to zero, unlike
			// Unity, which applies the given rotation.
			tTransform.eulerAngles = Vector3.zero;
			return tClone;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Host.sDestroyQueue.Add(obj);
		}

		static GameObject Copy(GameObject pSource, Transform pParent, Dictionary<Object, Object> pCopies)
		{
			GameObject tGo = new GameObject(pSource.name);
			tGo.tag = pSource.tag;
			tGo.layer = pSource.layer;
			tGo.mActive = pSource.mActive;
			pCopies[pSource] = tGo;
			pCopies[pSource.transform] = tGo.transform;
			tGo.transform.parent = pParent;
			tGo.transform.localPosition = pSource.transform.localPosition;
			tGo.transform.localEulerAngles = pSource.transform.localEulerAngles;
			tGo.transform.localScale = pSource.transform.localScale;
			foreach (Component tComponent in pSource.mComponents.Skip(1))
			{
				Component tCopy = tComponent.Copy();
				tCopy.mGameObject = tGo;
				tGo.mComponents.Add(tCopy);
				pCopies[tComponent] = tCopy;
			}
			foreach (Transform tChild in pSource.transform.mChildren)
			{
				Copy(tChild.gameObject, tGo.transform, pCopies);
			}
			return tGo;
		}

		static void Remap(object pTarget, Dictionary<Object, Object> pCopies)
		{
			for (Type t = pTarget.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo tField in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object tValue = tField.GetValue(pTarget);
					Object tCopy;
					if (tValue is Object && pCopies.TryGetValue((Object)tValue, out tCopy))
					{
						tField.SetValue(pTarget, tCopy);
					}
					else if (tValue is Array && typeof(Object).IsAssignableFrom(tValue.GetType().GetElementType()))
					{
						Array tArray = (Array)((Array)tValue).Clone();
						for (int i = 0; i < tArray.Length; i++)
						{
							if (tArray.GetValue(i) is Object && pCopies.TryGetValue((Object)tArray.GetValue(i), out tCopy))
							{
								tArray.SetValue(tCopy, i);
							}
						}
						tField.SetValue(pTarget, tArray);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		internal bool mPrefab;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string pName)
		{
			name = pName;
			mComponents.Add(new Transform { mGameObject = this });
			Host.Register(this);
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>Added while a scene loads or a prefab is made, Awake waits until the whole object is set up.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T tComponent = new T();
			tComponent.mGameObject = this;
			mComponents.Add(tComponent);
			if (tComponent is MonoBehaviour && Host.IsLive(this))
			{
				Host.Awaken((MonoBehaviour)(object)tComponent);
			}
			return tComponent;
		}

		public T GetComponent<T>() where T : Component
		{
			return mComponents.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return transform.Hierarchy().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.mComponents.OfType<T>()).ToArray();
		}

		public void SetActive(bool value)
		{
			bool tWasActive = activeInHierarchy;
			mActive = value;
			if (!tWasActive && activeInHierarchy && Host.IsLive(this))
			{
				Host.Awaken(this);
			}
		}

		/// <summary>An inactive object gets no message, as in Unity.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour tBehaviour in mComponents.OfType<MonoBehaviour>().ToArray())
			{
				Host.Call(tBehaviour, methodName, value);
			}
		}

		/// <summary>Active scene objects only, as in Unity; one that is to be destroyed stays until the frame ends.</summary>
		public static GameObject Find(string name)
		{
			// The name is matched whole, so a path such as "Parent/Child" finds nothing, unlike
			// Unity, which walks the hierarchy for a name with '/'.
			return Host.sObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no active object has gives null, unlike Unity, which throws for a tag
			// that is not defined.
			return Host.sObjects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public string tag { get { return mGameObject.tag; } }

		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		internal override bool IsDestroyed { get { return mDestroyed || mGameObject.mDestroyed; } }

		internal virtual Component Copy() { return (Component)MemberwiseClone(); }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		Transform mParent;

		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		/// <summary>Keeps the local values, so a child is placed by its localPosition after it is parented.</summary>
		public Transform parent
		{
			get { return mParent; }
			// The world pose moves with the new parent, unlike Unity's parent setter, which keeps
			// the world position and rewrites the local values.
			set
			{
				if (mParent != null)
				{
					mParent.mChildren.Remove(this);
				}
				mParent = value;
				if (value != null)
				{
					value.mChildren.Add(this);
				}
			}
		}

		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		/// <summary>The sum of the Euler angles up the hierarchy: exact for turns about one axis, as in this 2D game.</summary>
		public Vector3 eulerAngles
		{
			// The sum is not wrapped, so it can lie outside 0 to 360, unlike Unity, which reads
			// back angles in that range.
			get { return mParent == null ? localEulerAngles : mParent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = mParent == null ? value : value - mParent.eulerAngles; }
		}

		public Vector3 up { get { return TransformDirection(Vector3.up); } }
		public Vector3 right { get { return TransformDirection(Vector3.right); } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = mParent == null ? Vector3.one : mParent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				return new Matrix4x4 { mX = TransformVector(Vector3.right), mY = TransformVector(Vector3.up), mZ = TransformVector(Vector3.forward), mT = position };
			}
		}

		public Vector3 TransformPoint(Vector3 p) { return TransformVector(p) + position; }

		public Vector3 TransformVector(Vector3 v)
		{
			Vector3 tLocal = new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z).Rotated(localEulerAngles);
			return mParent == null ? tLocal : mParent.TransformVector(tLocal);
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			Vector3 tLocal = d.Rotated(localEulerAngles);
			return mParent == null ? tLocal : mParent.TransformDirection(tLocal);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = (mParent == null ? p : mParent.InverseTransformPoint(p)) - localPosition;
			q = q.Unrotated(localEulerAngles);
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		/// <summary>
		/// Angles add up without wrapping, so localEulerAngles can pass 360 or go negative, unlike
		/// Unity's, which are read back within 0 to 360.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) { localEulerAngles += eulerAngles; }

		public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }

		public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }

		internal IEnumerable<Transform> Hierarchy()
		{
			return new[] { this }.Concat(mChildren.SelectMany(c => c.Hierarchy()));
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwake;
		internal bool mStarted;

		internal override Component Copy()
		{
			MonoBehaviour tCopy = (MonoBehaviour)base.Copy();
			tCopy.mAwake = false;
			tCopy.mStarted = false;
			return tCopy;
		}

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs to the first yield at once; Host steps it after each frame's Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine tCoroutine = new Coroutine { mOwner = this, mRoutine = routine };
			if (tCoroutine.Step())
			{
				Host.sCoroutines.Add(tCoroutine);
			}
			return tCoroutine;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal int mFrame;
		internal float mUntil;

		/// <summary>yield null waits a frame; WaitForSeconds waits on Time.time, and at least a frame.</summary>
		internal bool Step()
		{
			if (!mRoutine.MoveNext())
			{
				return false;
			}
			// Any other yielded value, a nested Coroutine included, waits one frame here, unlike
			// Unity, which waits for a yielded Coroutine to finish.
			WaitForSeconds tWait = mRoutine.Current as WaitForSeconds;
			mFrame = Host.sFrame;
			mUntil = tWait == null ? 0f : Time.time + tWait.mSeconds;
			return true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored and nothing is added, unlike Unity, which adds the required
		/// component along with this one.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
