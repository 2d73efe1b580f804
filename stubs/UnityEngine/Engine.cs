// Stand-in for the Unity player, the host that Unity itself would be: it builds the scenes, sends the messages
// by name (Awake, Start, Update, OnGUI, ...) to the scripts of active objects, resumes coroutines, applies
// scene loads at the end of a frame and records what each OnGUI pass drew. It is not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Game time of one frame; real time runs on by the same step while timeScale is 0.</summary>
		public const float FrameSeconds = 0.1f;

		/// <summary>Every Debug.Log line since Start, printed too when Echo is set.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>What the last OnGUI pass drew, one "[kind] text or texture name" line each.</summary>
		public static readonly List<string> Drawn = new List<string>();
		public static bool Echo;
		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>();
		internal static string[] s_SceneNames;
		internal static int s_Frame;
		internal static double s_Time, s_RealTime, s_LevelTime;
		internal static int s_PendingLevel = -1, s_PendingAsync = -1;
		static Action[] s_SceneBuilders;
		static string s_Click;

		/// <summary>Clears everything, reads the PlayerPrefs file (none when null) and loads build index 0.
		/// Each scene's builder creates its objects as the editor saved them.</summary>
		public static void Start(string prefsFile, string[] sceneNames, Action[] sceneBuilders)
		{
			foreach (GameObject go in s_Objects.ToArray()) go.Destroy();
			s_Coroutines.Clear();
			Log.Clear();
			QuitRequested = false;
			Time.timeScale = 1;
			s_SceneNames = sceneNames;
			s_SceneBuilders = sceneBuilders;
			PlayerPrefs.Load(prefsFile);
			s_PendingAsync = -1;
			LoadScene(0);
		}

		/// <summary>Runs one frame. Returns true when a scene was loaded at its end.</summary>
		public static bool Frame()
		{
			s_Frame++;
			s_RealTime += FrameSeconds;
			s_Time += FrameSeconds * Time.timeScale;
			s_LevelTime += FrameSeconds * Time.timeScale;
			Wake();
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.m_Started) continue;
				script.m_Started = true;
				Call(script, "Start");
			}
			Broadcast("Update");
			foreach (Coroutine coroutine in s_Coroutines.ToArray())
				if (!coroutine.m_Done && !coroutine.Waiting) coroutine.Step();
			s_Coroutines.RemoveAll(c => c.m_Done);
			Drawn.Clear();
			Broadcast("OnGUI");
			s_Keys.Clear();
			s_KeysDown.Clear();
			// An asynchronous load ends with this frame, or with the next when a load of its own ends this one.
			if (s_PendingLevel < 0) { s_PendingLevel = s_PendingAsync; s_PendingAsync = -1; }
			if (s_PendingLevel < 0) return false;
			LoadScene(s_PendingLevel);
			return true;
		}

		/// <summary>Runs frames for that much real time.</summary>
		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Frame();
		}

		/// <summary>Clicks the GUI button drawn with this text or texture name in the next frame.
		/// Returns false when no such button was drawn.</summary>
		public static bool Click(string label)
		{
			s_Click = label;
			Frame();
			bool hit = s_Click == null;
			s_Click = null;
			return hit;
		}

		/// <summary>Holds the key down for the next frames, one by default; it goes down in the first.</summary>
		public static void Press(KeyCode key, int frames = 1)
		{
			s_KeysDown.Add(key);
			for (int i = 0; i < frames; i++)
			{
				s_Keys.Add(key);
				Frame();
			}
		}

		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		/// <summary>The active objects, each with its components.</summary>
		public static IEnumerable<string> Objects()
		{
			foreach (GameObject go in s_Objects)
				if (go.activeInHierarchy)
					yield return go.name + ": " + string.Join(", ", go.m_Components.ConvertAll(c => c.GetType().Name));
		}

		internal static bool Button(string label)
		{
			Drawn.Add("[button] " + label);
			if (s_Click != label) return false;
			s_Click = null;
			return true;
		}

		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		}

		/// <summary>Calls a script's method by name, public or not, with the argument where it takes one
		/// of that type. An exception is logged, as Unity does, and the frame goes on.</summary>
		internal static bool Call(Component component, string method, params object[] args)
		{
			for (Type type = component.GetType(); typeof(MonoBehaviour).IsAssignableFrom(type) && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name != method || ps.Length > args.Length || (ps.Length == 1 && !ps[0].ParameterType.IsInstanceOfType(args[0]))) continue;
					Guard(() => m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, ps.Length == 0 ? null : args, null));
					return true;
				}
			return false;
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (GameObject go in s_Objects.ToArray())
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && c && ((MonoBehaviour)c).enabled && go.activeInHierarchy) yield return (MonoBehaviour)c;
		}

		static void Broadcast(string method, params object[] args)
		{
			foreach (MonoBehaviour script in Scripts()) Call(script, method, args);
		}

		/// <summary>Awake, once, for each script whose object is active, before any Start.</summary>
		static void Wake()
		{
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.m_Awoken) continue;
				script.m_Awoken = true;
				Call(script, "Awake");
			}
		}

		static void LoadScene(int index)
		{
			s_PendingLevel = -1;
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Persistent && go.transform.parent == null) go.Destroy();
			Application.loadedLevel = index;
			s_LevelTime = 0;
			s_SceneBuilders[index]();
			Wake();
		}
	}
}
