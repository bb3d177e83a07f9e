// Stand-in for the Unity engine: time, input (set by the host), the application's requests (kept
// for the host), PlayerPrefs (in memory, the phone's storage), resources, logging and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's scaled time.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>0 stops scaled time: FixedUpdate, invokes and scaled tweens stop.</summary>
		public static float timeScale = 1;
	}

	public static class Input
	{
		/// <summary>The phone's tilt, set by the host.</summary>
		public static Vector3 acceleration;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		/// <summary>True during the frame after the key is let go.</summary>
		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void ReleaseKey(KeyCode key)
		{
			keysUp.Add(key);
		}
	}

	public enum KeyCode { Escape = 27 }

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void Quit() { Engine.quit = true; }
		/// <summary>Nothing is opened: the address is kept for the host.</summary>
		public static void OpenURL(string url) { Engine.openedURL = url; }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Resources
	{
		/// <summary>The asset of that name; here a blank placeholder of it.</summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Engine.errors.Add(message.ToString());
			Console.Error.WriteLine("error: " + message);
		}
	}

	public class HideInInspector : Attribute { }

	public abstract class PropertyAttribute : Attribute
	{
		public int order;
	}
}
