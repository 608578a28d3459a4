// Stand-in for the Unity engine's static services: log, time, input, scenes, saved preferences,
// resources and gizmos. The host sets Time.deltaTime and Input.keyDown for each frame it plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static bool multiTouchEnabled = true;

		/// <summary>
		/// The key the host presses for the frame it is playing; None between frames.
		/// </summary>
		public static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}
	}

	/// <summary>
	/// Saved preferences, kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> _prefs = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return _prefs.TryGetValue(key, out value) ? (string)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return _prefs.TryGetValue(key, out value) ? (int)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			_prefs[key] = value;
		}

		public static void SetInt(string key, int value)
		{
			_prefs[key] = value;
		}

		public static void DeleteAll()
		{
			_prefs.Clear();
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/path.json beside the build into a new T named after the file.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json"));
			T asset = JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	/// <summary>
	/// Records the centre of each sphere drawn, so a run can read them back.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;

		public static List<Vector3> spheres = new List<Vector3>();

		public static List<Vector3> wireSpheres = new List<Vector3>();

		public static void DrawSphere(Vector3 center, float radius)
		{
			spheres.Add(center);
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			wireSpheres.Add(center);
		}
	}
}
