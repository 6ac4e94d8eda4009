// Stand-in for the settings and services of Unity's engine API that the host sets: Application, Screen, Input, Cursor, QualitySettings, PlayerPrefs, Resources.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static string dataPath { get; set; }
		internal static void Reset() { platform = RuntimePlatform.LinuxPlayer; dataPath = "."; }
		static Application() { Reset(); }
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static bool fullScreen { get; set; }
		internal static void Reset() { width = 1024; height = 768; fullScreen = false; }
		static Screen() { Reset(); }
	}

	public static class Input
	{
		private static readonly HashSet<int> down = new HashSet<int>();
		/// <summary>Set by the host.</summary>
		public static Vector3 mousePosition { get; set; }
		/// <summary>Host: the button goes down in the next frame, for that frame only.</summary>
		public static void PressMouseButton(int button) { down.Add(button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { down.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Cursor
	{
		/// <summary>The cursor last set (the device's state).</summary>
		public static Texture2D texture { get; private set; }
		public static Vector2 hotSpot { get; private set; }
		public static CursorMode mode { get; private set; }
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; hotSpot = hotspot; mode = cursorMode; }
		internal static void Reset() { SetCursor(null, Vector2.zero, CursorMode.Auto); }
	}

	public static class QualitySettings
	{
		private static int level;
		/// <summary>Set by the host as the project's settings would.</summary>
		public static string[] names { get; set; }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
		internal static void Reset() { names = new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; level = 0; }
		static QualitySettings() { Reset(); }
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		/// <summary>The asset the host registered under the path (Engine.AddResource), else a blank placeholder prefab named after it.</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (Engine.resources.TryGetValue(path, out asset)) return asset;
			asset = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
			Engine.resources[path] = asset;
			return asset;
		}
	}
}
