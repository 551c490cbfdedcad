// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour). Unity is a host program that can't run here: this is a plain stand-in written
// from the scripts' calls, driven frame by frame by UnityHost (UnityHost.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string m_name = "";
		[NonSerialized] internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj) { UnityHost.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = UnityHost.Clone(original, out Object result);
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			UnityHost.Sweep(clone);
			return result;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject clone = UnityHost.Clone(original, out Object result);
			UnityHost.Sweep(clone);
			return (T)result;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in UnityHost.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_components = new List<Component>();
		[NonSerialized] internal readonly RectTransform m_transform;
		[NonSerialized] internal bool m_activeSelf = true;
		[NonSerialized] internal bool m_asset;
		[NonSerialized] internal bool m_keep;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, while Unity gives a plain Transform to
			// objects that are not UI objects.
			m_transform = new RectTransform();
			Attach(m_transform);
			UnityHost.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public int layer { get; set; }
		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Part of the running scene: not destroyed and not a prefab asset.</summary>
		internal bool InScene { get { return !m_destroyed && !m_transform.root.gameObject.m_asset; } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			if (!value && activeInHierarchy) UnityHost.Deactivate(this);
			m_activeSelf = value;
			if (value) UnityHost.Sweep(this);
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			UnityHost.Sweep(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T && !c.m_destroyed) return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in m_transform.m_children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A behaviour without the method is skipped silently, and so is a method whose
			// parameters don't fit. Unity's SendMessage with its default options logs an error
			// when no receiver takes the message.
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed) UnityHost.Call((MonoBehaviour)c, methodName, true, value);
		}

		/// <summary>Active objects only; a name with '/' is a path down the hierarchy. Of several
		/// with the name, the one made last is found, as a window's parts are found in Unity
		/// before the like-named parts of the list rows made earlier (LibraryButtons.ie_LvExeK).</summary>
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] path = name.TrimStart('/').Split('/');
			List<GameObject> live = UnityHost.Live();
			live.Reverse();
			foreach (GameObject go in live)
			{
				if (!go.activeInHierarchy || go.name != path[0]) continue;
				if (fromRoot && go.m_transform.m_parent != null) continue;
				Transform t = go.m_transform;
				for (int i = 1; i < path.Length && t != null; i++)
				{
					t = t.FindChild(path[i]);
					if (t != null && !t.gameObject.activeInHierarchy) t = null;
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// No tag list is kept, so any string counts as a tag and an unknown one just finds
			// nothing; Unity throws for a tag that is not defined in its tag manager.
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in UnityHost.Live())
				if (go.activeInHierarchy && go.m_tag == tag) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				// Turning a script off sends no OnDisable message in this stub, while Unity calls
				// OnDisable when a behaviour is disabled.
				if (this is MonoBehaviour) UnityHost.EnabledChanged((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken;
		[NonSerialized] internal bool m_started;
		[NonSerialized] internal bool m_onEnableCalled;

		/// <summary>Runs the routine to its first yield now, then on from frame to frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine); }

		public void StopCoroutine(IEnumerator routine) { UnityHost.StopCoroutine(this, routine); }

		public void Invoke(string methodName, float time) { UnityHost.Invoke(this, methodName, time); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal bool m_done;
		internal int m_resumeFrame;
		internal float m_resumeTime;
		internal Coroutine m_waitFor;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
