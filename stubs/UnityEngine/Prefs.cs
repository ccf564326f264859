// Stand-in for the Unity engine's PlayerPrefs and Debug (UnityEngine), written for this project's host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Kept in memory, and in the host's file once Load has named it: one JSON object of each type's keys.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		/// <summary>The file Load read and Save writes; null keeps the prefs in memory only.</summary>
		public static string file;

		public static void Load(string path)
		{
			file = path;
			if(!File.Exists(path))
				return;
			var types = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(path));
			foreach(var pair in types["int"])
				s_values[pair.Key] = pair.Value.GetInt32();
			foreach(var pair in types["float"])
				s_values[pair.Key] = pair.Value.GetSingle();
			foreach(var pair in types["string"])
				s_values[pair.Key] = pair.Value.GetString();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }

		// A key stored with another type reads as the default, as in Unity.
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return s_values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return s_values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return s_values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetFloat(string key, float value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value ?? ""; }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_values.Remove(key); }
		public static void DeleteAll() { s_values.Clear(); }

		public static void Save()
		{
			if(file == null)
				return;
			var types = new Dictionary<string, Dictionary<string, object>>
			{
				{ "int", new Dictionary<string, object>() }, { "float", new Dictionary<string, object>() }, { "string", new Dictionary<string, object>() }
			};
			foreach(var pair in s_values)
				types[pair.Value is int ? "int" : pair.Value is float ? "float" : "string"][pair.Key] = pair.Value;
			File.WriteAllText(file, JsonSerializer.Serialize(types));
		}
	}

	// Each message is one line on standard output.
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(Text(message));
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + Text(message));
		}

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
