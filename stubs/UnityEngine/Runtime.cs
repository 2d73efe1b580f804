// Stand-in for the Unity engine (UnityEngine.dll): scenes, time, input, the device, logging and PlayerPrefs, as
// far as the game's scripts call them. The frames that move time and input along are run by Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.s_SceneNames[loadedLevel]; } }

		/// <summary>The load takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.s_PendingLevel = index; }

		public static void LoadLevel(string name)
		{
			int index = Index(name);
			if (index >= 0) LoadLevel(index);
		}

		/// <summary>The load goes on in the background and does not stop one that LoadLevel starts meanwhile.</summary>
		public static void LoadLevelAsync(int index) { Engine.s_PendingAsync = index; }

		public static void LoadLevelAsync(string name)
		{
			int index = Index(name);
			if (index >= 0) LoadLevelAsync(index);
		}

		static int Index(string name)
		{
			int index = Array.IndexOf(Engine.s_SceneNames, name);
			if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Scaled: it stands still while timeScale is 0.</summary>
		public static float timeSinceLevelLoad { get { return (float)Engine.s_LevelTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.s_RealTime; } }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { Escape, P }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.s_KeysDown.Contains(key); }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Log.Add(message.ToString());
			if (Engine.Echo) Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		/// <summary>The game ships no Resources folder, so nothing is found.</summary>
		public static Object Load(string path) { return null; }
	}

	/// <summary>Kept in memory and written to a file by Save, one "key, type, value" line each.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_File;

		internal static void Load(string file)
		{
			s_File = file;
			s_Values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] part = line.Split('\t');
				s_Values[part[0]] = part[1] == "int" ? int.Parse(part[2]) : part[1] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
			}
		}

		public static void Save()
		{
			if (s_File == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pref in s_Values)
				lines.Add(pref.Key + "\t" + (pref.Value is int ? "int" : pref.Value is float ? "float" : "string") + "\t" + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(s_File, lines);
		}

		public static int GetInt(string key) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return s_Values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return s_Values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value; }
		public static void DeleteKey(string key) { s_Values.Remove(key); }
		public static void DeleteAll() { s_Values.Clear(); }
	}

	/// <summary>A real ICMP echo of the address. It is sent when made, so it is done at once: time is the
	/// round trip in milliseconds, or -1 when no answer came.</summary>
	public sealed class Ping
	{
		public bool isDone { get; private set; }
		public int time { get; private set; }

		public Ping(string address)
		{
			time = -1;
			try
			{
				PingReply reply = new System.Net.NetworkInformation.Ping().Send(address, 1000);
				if (reply.Status == IPStatus.Success) time = (int)reply.RoundtripTime;
			}
			catch (Exception) { }
			isDone = true;
		}
	}
}
