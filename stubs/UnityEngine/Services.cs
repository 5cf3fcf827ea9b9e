// Stand-ins for Unity's input, saved prefs, resources, audio and log (not the engine). Input is set by the caller
// (the example or a test) between frames; there is no audio device, so a played clip is written to the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool sHeld;
		static bool sWasHeld;
		static Touch[] sTouches = new Touch[0];
		static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return sTouches.Length; } }

		public static Touch GetTouch(int index) { return sTouches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sHeld && !sWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !sHeld && sWasHeld; }
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }

		/// <summary>Host side: where the mouse is and whether button 0 is held from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool held)
		{
			mousePosition = position;
			sHeld = held;
		}

		/// <summary>Host side: the touches of the next frames, until set again.</summary>
		public static void SetTouches(params Touch[] touches) { sTouches = touches; }

		/// <summary>Host side: the key goes down in the next frame.</summary>
		public static void PressKey(KeyCode key) { sKeysDown.Add(key); }

		internal static void EndFrame()
		{
			sWasHeld = sHeld;
			sKeysDown.Clear();
		}

		internal static void Clear()
		{
			SetMouse(Vector3.zero, false);
			sWasHeld = false;
			sTouches = new Touch[0];
			sKeysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	/// <summary>Kept in memory for the run; a missing key reads 0 or "".</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();

		public static int GetInt(string key) { return sValues.TryGetValue(key, out object v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { return sValues.TryGetValue(key, out object v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { return sValues.TryGetValue(key, out object v) && v is string ? (string)v : string.Empty; }
		public static void SetInt(string key, int value) { sValues[key] = value; }
		public static void SetFloat(string key, float value) { sValues[key] = value; }
		public static void SetString(string key, string value) { sValues[key] = value; }
		public static void DeleteAll() { sValues.Clear(); }
	}

	/// <summary>
	/// Reads the assets shipped beside the program under Resources/, once each, as Unity keeps a loaded asset; a mesh
	/// is a .mesh file, one "x y z" vertex a line.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			string tFile = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".mesh");
			if (!sLoaded.ContainsKey(path) && File.Exists(tFile))
			{
				sLoaded[path] = new Mesh
				{
					name = Path.GetFileName(path),
					vertices = File.ReadAllLines(tFile).Where(l => l.Trim().Length > 0)
						.Select(l => l.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray())
						.Select(c => new Vector3(c[0], c[1], c[2])).ToArray()
				};
			}
			return sLoaded.TryGetValue(path, out Object tAsset) ? tAsset : null;
		}
	}

	public class AudioClip : Object
	{
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			Debug.Log("Sound: " + clip.name + " at volume " + volume);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
