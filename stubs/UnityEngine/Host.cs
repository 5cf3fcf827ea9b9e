// Stand-in for the part of Unity that hosts the scripts (not the engine): the scene list, the frame loop and the
// messages it sends. The example and the tests call it as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Seconds a frame; Time.time and Time.deltaTime advance by it.</summary>
		public const float TimeStep = 0.02f;

		/// <summary>Unity's script execution order setting: a higher number runs later in each phase, 0 by default.</summary>
		public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

		static readonly Dictionary<int, Action> sScenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Object> sDestroyQueue = new List<Object>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static int sFrame;
		internal static int? sLevelToLoad;
		static bool sLoading;
		static bool sMakingPrefab;

		public static void RegisterScene(int index, Action build) { sScenes[index] = build; }

		/// <summary>Destroys every scene object and builds the scene; Awake and OnEnable follow once it is whole.</summary>
		public static void LoadLevel(int index)
		{
			ClearScene();
			sLoading = true;
			sScenes[index]();
			sLoading = false;
			foreach (GameObject tObject in sObjects.Where(o => o.transform.parent == null).ToArray())
			{
				Awaken(tObject);
			}
		}

		/// <summary>Builds objects that are not in the scene and get no messages, as Unity's prefabs.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			sMakingPrefab = true;
			try
			{
				return build();
			}
			finally
			{
				sMakingPrefab = false;
			}
		}

		/// <summary>One frame: Start, physics and triggers, Update, coroutines, LateUpdate, visibility, destroys, then a level load.</summary>
		public static void Frame()
		{
			sFrame++;
			Time.time = sFrame * TimeStep;
			Time.deltaTime = TimeStep;
			MonoBehaviour[] tStarting;
			while ((tStarting = Running().Where(b => !b.mStarted).ToArray()).Length > 0)
			{
				foreach (MonoBehaviour tBehaviour in tStarting)
				{
					tBehaviour.mStarted = true;
					IEnumerator tRoutine = Call(tBehaviour, "Start", null) as IEnumerator;
					if (tRoutine != null)
					{
						tBehaviour.StartCoroutine(tRoutine);
					}
				}
			}
			Physics.Simulate();
			Send("Update");
			foreach (Coroutine tCoroutine in sCoroutines.ToArray())
			{
				if (tCoroutine.mOwner.IsDestroyed || !tCoroutine.mOwner.gameObject.activeInHierarchy)
				{
					sCoroutines.Remove(tCoroutine);
				}
				else if (tCoroutine.mFrame < sFrame && Time.time >= tCoroutine.mUntil && !tCoroutine.Step())
				{
					sCoroutines.Remove(tCoroutine);
				}
			}
			Send("LateUpdate");
			Camera.SendVisibility();
			foreach (Object tObject in sDestroyQueue.ToArray())
			{
				Kill(tObject);
			}
			sDestroyQueue.Clear();
			Input.EndFrame();
			if (sLevelToLoad.HasValue)
			{
				int tLevel = sLevelToLoad.Value;
				sLevelToLoad = null;
				LoadLevel(tLevel);
			}
		}

		/// <summary>Clears the scene, time, input, saved prefs and scene list, for the next test.</summary>
		public static void Reset()
		{
			ClearScene();
			sScenes.Clear();
			ExecutionOrder.Clear();
			sDestroyQueue.Clear();
			sFrame = 0;
			sLevelToLoad = null;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Input.Clear();
			PlayerPrefs.DeleteAll();
		}

		/// <summary>Destroys every scene object with the coroutines, contacts and visibility that belonged to them.</summary>
		static void ClearScene()
		{
			foreach (GameObject tObject in sObjects.ToArray())
			{
				Kill(tObject);
			}
			sCoroutines.Clear();
			Physics.sTouching.Clear();
			Camera.sVisible.Clear();
		}

		internal static void Register(GameObject pObject)
		{
			pObject.mPrefab = sMakingPrefab;
			if (!sMakingPrefab)
			{
				sObjects.Add(pObject);
			}
		}

		internal static bool IsLive(GameObject pObject)
		{
			return !sLoading && !pObject.mPrefab && !pObject.IsDestroyed && pObject.activeInHierarchy;
		}

		internal static void Awaken(GameObject pObject)
		{
			if (!IsLive(pObject))
			{
				return;
			}
			foreach (MonoBehaviour tBehaviour in pObject.GetComponentsInChildren<MonoBehaviour>())
			{
				Awaken(tBehaviour);
			}
		}

		internal static void Awaken(MonoBehaviour pBehaviour)
		{
			if (!pBehaviour.mAwake)
			{
				pBehaviour.mAwake = true;
				Call(pBehaviour, "Awake", null);
			}
			if (pBehaviour.enabled)
			{
				Call(pBehaviour, "OnEnable", null);
			}
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return Active<MonoBehaviour>()
				.Where(b => b.enabled && b.mAwake && !b.IsDestroyed)
				.OrderBy(b => ExecutionOrder.TryGetValue(b.GetType(), out int tOrder) ? tOrder : 0)
				.ToArray();
		}

		/// <summary>The components of type T on the active scene objects, in creation order.</summary>
		internal static T[] Active<T>() where T : Component
		{
			return sObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.mComponents.OfType<T>()).ToArray();
		}

		static void Send(string pMessage)
		{
			foreach (MonoBehaviour tBehaviour in Running())
			{
				if (tBehaviour.mStarted && !tBehaviour.IsDestroyed && tBehaviour.enabled)
				{
					Call(tBehaviour, pMessage, null);
				}
			}
		}

		/// <summary>Calls a message by name, private ones and those of base classes too; an absent one is skipped.</summary>
		internal static object Call(MonoBehaviour pTarget, string pMessage, object pArgument)
		{
			string tKey = pTarget.GetType().FullName + "." + pMessage;
			MethodInfo tMethod;
			if (!sMethods.TryGetValue(tKey, out tMethod))
			{
				for (Type t = pTarget.GetType(); tMethod == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					tMethod = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == pMessage && m.GetParameters().Length <= 1);
				}
				sMethods[tKey] = tMethod;
			}
			if (tMethod == null)
			{
				return null;
			}
			try
			{
				return tMethod.Invoke(pTarget, tMethod.GetParameters().Length == 0 ? null : new[] { pArgument });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static void Kill(Object pObject)
		{
			GameObject tObject = pObject as GameObject;
			if (ReferenceEquals(tObject, null))
			{
				pObject.mDestroyed = true;
				((Component)pObject).gameObject.mComponents.Remove((Component)pObject);
				return;
			}
			tObject.transform.parent = null;
			foreach (Transform t in tObject.transform.Hierarchy().ToArray())
			{
				t.gameObject.mDestroyed = true;
				sObjects.Remove(t.gameObject);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>Loads at the end of the frame, destroying the old scene.</summary>
		public static void LoadLevel(int index) { Host.sLevelToLoad = index; }
	}
}
