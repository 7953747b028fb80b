// Stand-in for the game engine's application services (UnityEngine): level loading, opening an
// address (recorded, never sent), saved preferences kept in memory, the log, input that the host
// sets, and the component-menu attribute.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quit;

		// At the end of the frame the objects not kept are destroyed and the host puts in the level's.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { quit = true; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void Save() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static readonly HashSet<int> buttons = new HashSet<int>();
		internal static readonly HashSet<string> keys = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		public static bool GetKey(string name) { return keys.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}
}

namespace UnityScript.Lang
{
	// Stand-in for the engine's script array: an indexable list that grows when an index past its end
	// is set.
	public class Array
	{
		readonly List<object> items = new List<object>();
		public object this[int index]
		{
			get { return items[index]; }
			set { while (items.Count <= index) items.Add(null); items[index] = value; }
		}
	}
}
