// Stand-in for the Unity engine's input, time, screen, settings and application, not the engine:
// the host sets each frame's input, and what the game asks of the device is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets touches, keyDown and acceleration for each frame; as on a phone, the first
	/// touch is also mouse button 0.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;
		public static Vector3 acceleration;
		static Vector3 lastPosition;

		public static int touchCount { get { return touches.Length; } }
		public static Vector3 mousePosition { get { return touches.Length > 0 ? lastPosition = touches[0].position : lastPosition; } }

		public static Touch GetTouch (int index) { return touches[index]; }

		public static bool GetKeyDown (KeyCode key) { return keyDown == key; }

		public static bool GetMouseButtonDown (int button) { return touches.Length > 0 && touches[0].phase == TouchPhase.Began; }

		public static bool GetMouseButton (int button) { return touches.Length > 0 && touches[0].phase < TouchPhase.Ended; }

		public static bool GetMouseButtonUp (int button) { return touches.Length > 0 && touches[0].phase == TouchPhase.Ended; }
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt (string key, int value) { ints[key] = value; }

		public static int GetInt (string key, int defaultValue = 0) { return ints.ContainsKey(key) ? ints[key] : defaultValue; }
	}

	/// <summary>
	/// The game's art and prefabs are not in this repository: Load gives a blank placeholder of the
	/// asked type (a GameObject outside the scene when none is asked), named after the path.
	/// </summary>
	public static class Resources
	{
		public static Object Load (string path, Type systemTypeInstance = null)
		{
			if (systemTypeInstance == null)
			{
				GameObject prefab = new GameObject(path);
				PlayerLoop.scene.Remove(prefab);
				return prefab;
			}
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	/// <summary>
	/// The platform is Android unless the host sets another.
	/// </summary>
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;

		/// <summary>
		/// The level loads at the end of the frame, from the builder that the host registered in
		/// PlayerLoop.levels.
		/// </summary>
		public static void LoadLevel (int index) { PlayerLoop.levelToLoad = index; }

		public static void OpenURL (string url) { Debug.Log("Application.OpenURL " + url); }

		public static void Quit () { Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }

		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
	}
}
