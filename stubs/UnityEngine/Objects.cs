// Stand-in for the Unity engine (UnityEngine.dll): the objects, components and coroutines that the game's
// scripts call, and no more. Engine.cs is the host that runs them; nothing here draws or plays anything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;

		public virtual string name { get; set; }

		/// <summary>False for null and for an object that was destroyed, as in Unity.</summary>
		public static implicit operator bool(Object obj) { return obj != null && !obj.m_Destroyed; }

		public static void DestroyImmediate(Object obj) { ((GameObject)obj).Destroy(); }

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).m_Persistent = true; }
	}

	public class Texture : Object { }

	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera on the first active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>()) return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;

		/// <summary>Runs the routine's first step at once; the engine resumes it on later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.m_Done) Engine.s_Coroutines.Add(coroutine);
			return coroutine;
		}
	}

	public sealed class Coroutine
	{
		readonly MonoBehaviour m_Owner;
		readonly IEnumerator m_Routine;
		int m_Frame;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Routine = routine; }

		/// <summary>What the last step yielded holds it: null for one frame, a coroutine until it ends,
		/// WaitForSeconds until that much scaled time has passed.</summary>
		internal bool Waiting
		{
			get
			{
				object wait = m_Routine.Current;
				return m_Frame == Engine.s_Frame || (wait is Coroutine && !((Coroutine)wait).m_Done)
					|| (wait is WaitForSeconds && Engine.s_Time < ((WaitForSeconds)wait).m_Until);
			}
		}

		internal void Step()
		{
			m_Frame = Engine.s_Frame;
			m_Done = true;
			if (m_Owner) Engine.Guard(() => m_Done = !m_Routine.MoveNext());
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly double m_Until;
		public WaitForSeconds(float seconds) { m_Until = Engine.s_Time + seconds; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true, m_Persistent;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.s_Objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return m_Active && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { m_Active = value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in m_Components)
				if (c is T && !c.m_Destroyed) return (T)c;
			return null;
		}

		public Component GetComponent(string type)
		{
			return m_Components.Find(c => c.GetType().Name == type);
		}

		/// <summary>Fills the new component's serializable public fields as Unity does: strings with "",
		/// arrays with empty ones, GUIStyle and [Serializable] classes with new instances.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				if (field.GetValue(component) != null || typeof(Object).IsAssignableFrom(type) || type.IsValueType) continue;
				if (type == typeof(string)) field.SetValue(component, "");
				else if (type.IsArray) field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
				else if (type == typeof(GUIStyle) || type.IsDefined(typeof(SerializableAttribute), false)) field.SetValue(component, Activator.CreateInstance(type));
			}
			component.gameObject = this;
			m_Components.Add(component);
			return component;
		}

		/// <summary>Calls the method on every script of an active object, with the value where it takes one.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in m_Components.ToArray())
				received |= Engine.Call(c, methodName, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Engine.s_Objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.s_Objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal void Destroy()
		{
			m_Destroyed = true;
			foreach (Component c in m_Components) c.m_Destroyed = true;
			foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.Destroy();
			transform.parent = null;
			Engine.s_Objects.Remove(this);
		}
	}

	public class Transform : Component
	{
		Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
			}
		}

		public Transform FindChild(string name) { return m_Children.Find(t => t.name == name); }
	}
}
