// Host-facing entry point of the Unity stand-in. NOT Unity API: it does the part of the Unity
// player that runs a game, for the example program and the tests. It starts from an empty scene,
// loads scenes (the host puts each scene's objects in from SceneManager.sceneLoaded), runs frames
// (time, input, 2D physics, Start, Update, Invoke, coroutines, destruction, scene loads) and
// pauses or resumes the application. The engine is static like Unity's: one game at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class UnityHost
	{
		/// <summary>Seconds of game time per frame.</summary>
		public const float FrameStep = 1f / 30f;

		/// <summary>Every line the game logged since the last Reset.</summary>
		public static readonly List<string> Logs = new List<string>();

		/// <summary>Exceptions thrown by the game's messages and coroutines since the last Reset
		/// (logged and caught, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Echo the log to standard output.</summary>
		public static bool Echo = true;

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<MonoBehaviour, string>> s_invokes = new List<KeyValuePair<MonoBehaviour, string>>();
		static readonly List<float> s_invokeTimes = new List<float>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static HashSet<long> s_contacts = new HashSet<long>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static List<Action> s_nextFrame = new List<Action>();
		static int s_frame, s_defer;
		static double s_time;
		static bool s_pendDown, s_pendUp;
		static readonly HashSet<KeyCode> s_pendKeysDown = new HashSet<KeyCode>(), s_pendKeysUp = new HashSet<KeyCode>();

		/// <summary>Stand-ins of the SDKs clear their own state here.</summary>
		internal static event Action ResetHooks;

		// ---------------------------------------------------------------- the host's controls

		/// <summary>An empty scene at time 0, PlayerPrefs kept under dataPath, default settings.</summary>
		public static void Reset(string dataPath)
		{
			foreach (GameObject go in s_objects.ToArray()) MarkDestroyed(go);
			s_objects.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_invokeTimes.Clear();
			s_destroyQueue.Clear(); s_contacts.Clear(); s_nextFrame.Clear();
			s_frame = 0; s_defer = 0; s_time = 0;
			Time.time = 0; Time.deltaTime = 0;
			s_pendDown = s_pendUp = false;
			s_pendKeysDown.Clear(); s_pendKeysUp.Clear();
			Input.s_keysHeld.Clear(); Input.s_keysDown.Clear(); Input.s_keysUp.Clear();
			Input.s_down[0] = Input.s_up[0] = false;
			Input.s_touches = new Touch[0];
			Input.s_mousePosition = Vector3.zero;
			Application.s_dataPath = dataPath;
			Directory.CreateDirectory(dataPath);	// Unity's persistentDataPath always exists
			PlayerPrefs.Forget();
			Application.s_loadedLevelName = "";
			Application.s_pendingLevel = null;
			Application.s_platform = RuntimePlatform.Android;
			Application.s_reachability = NetworkReachability.NotReachable;
			SceneManager.ClearHandlers();
			Random.s_random = new System.Random();
			Logs.Clear(); Exceptions.Clear();
			if (ResetHooks != null) ResetHooks();
		}

		/// <summary>Loads the scene now: what Application.LoadLevel does at the end of a frame.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.m_transform.m_parent == null && !go.m_keep && !go.m_asset) DestroyNow(go);
			Application.s_loadedLevelName = name;
			Build(delegate { SceneManager.RaiseSceneLoaded(name); });
		}

		/// <summary>Puts objects in as a scene does: Awake and OnEnable run once all are in.</summary>
		public static void Build(Action build)
		{
			s_defer++;
			try { build(); }
			finally
			{
				if (--s_defer == 0)
					foreach (GameObject go in s_objects.ToArray()) SweepOne(go);
			}
		}

		/// <summary>Makes a prefab asset of an object built inactive: it stays out of the scene
		/// (no messages, not found) and is active in its clones.</summary>
		public static GameObject Prefab(GameObject root)
		{
			root.m_asset = true;
			root.m_activeSelf = true;
			return root;
		}

		/// <summary>A blank placeholder sprite of the given size.</summary>
		public static Sprite BlankSprite(string name, int width, int height)
		{
			Sprite s = new Sprite { texture = new Texture2D(width, height), textureRect = new Rect(0, 0, width, height) };
			s.name = name;
			return s;
		}

		public static AudioClip Clip(string name)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			return c;
		}

		public static void SetPlatform(RuntimePlatform platform) { Application.s_platform = platform; }
		public static void SetReachability(NetworkReachability reachability) { Application.s_reachability = reachability; }
		public static void Seed(int seed) { Random.s_random = new System.Random(seed); }

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>The mouse button goes down at a screen point in the next frame.</summary>
		public static void Press(Vector3 position) { Input.s_mousePosition = position; s_pendDown = true; }

		/// <summary>The mouse button comes up in the next frame.</summary>
		public static void Release() { s_pendUp = true; }

		/// <summary>Press in one frame, release in the next.</summary>
		public static void Tap(Vector3 position) { Press(position); Frame(); Release(); Frame(); }

		/// <summary>A tap at the object's world position (screen and world are one to one).</summary>
		public static void TapOn(GameObject target) { Tap(target.m_transform.WorldPosition); }

		public static void KeyDown(KeyCode key) { s_pendKeysDown.Add(key); }
		public static void KeyUp(KeyCode key) { s_pendKeysUp.Add(key); }

		/// <summary>A key pressed in one frame and released in the next.</summary>
		public static void PressKey(KeyCode key) { KeyDown(key); Frame(); KeyUp(key); Frame(); }

		/// <summary>The fingers on the screen from the next frame on.</summary>
		public static void SetTouches(TouchPhase phase, params Vector2[] positions)
		{
			Touch[] touches = new Touch[positions.Length];
			for (int i = 0; i < positions.Length; i++) touches[i] = new Touch { position = positions[i], phase = phase };
			Input.s_touches = touches;
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationPause", true, paused);
		}

		/// <summary>One frame: time, input, physics, Start, Update, Invoke, coroutines, then the
		/// destruction and scene load asked for during the frame.</summary>
		public static void Frame()
		{
			s_frame++;
			s_time += FrameStep;
			Time.time = (float)s_time;
			Time.deltaTime = FrameStep;

			Input.s_down[0] = s_pendDown; Input.s_up[0] = s_pendUp;
			s_pendDown = s_pendUp = false;
			Input.s_keysDown.Clear(); Input.s_keysUp.Clear();
			foreach (KeyCode k in s_pendKeysDown) { Input.s_keysDown.Add(k); Input.s_keysHeld.Add(k); }
			foreach (KeyCode k in s_pendKeysUp) { Input.s_keysUp.Add(k); Input.s_keysHeld.Remove(k); }
			s_pendKeysDown.Clear(); s_pendKeysUp.Clear();

			Physics();

			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (mb.m_awoken && !mb.m_started && mb.enabled && Alive(mb))
					{
						any = true;
						mb.m_started = true;
						Call(mb, "Start", false);
					}
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_started && mb.enabled && Alive(mb)) Call(mb, "Update", false);

			for (int i = 0; i < s_invokes.Count; i++)
				if (s_invokeTimes[i] <= Time.time)
				{
					KeyValuePair<MonoBehaviour, string> inv = s_invokes[i];
					s_invokes.RemoveAt(i); s_invokeTimes.RemoveAt(i); i--;
					if (!inv.Key.m_destroyed) Call(inv.Key, inv.Value, false);
				}

			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (co.m_waitFor != null ? !co.m_waitFor.m_done : (s_frame < co.m_resumeFrame || Time.time < co.m_resumeTime)) continue;
				Step(co);
			}

			List<Action> due = s_nextFrame;
			s_nextFrame = new List<Action>();
			foreach (Action a in due) a();

			foreach (Object o in s_destroyQueue.ToArray())
			{
				if (o is GameObject) DestroyNow((GameObject)o);
				else if (o is Component && !(o is Transform) && !o.m_destroyed)
				{
					Component c = (Component)o;
					c.m_gameObject.m_components.Remove(c);
					c.m_destroyed = true;
				}
			}
			s_destroyQueue.Clear();

			if (Application.s_pendingLevel != null)
			{
				string level = Application.s_pendingLevel;
				Application.s_pendingLevel = null;
				LoadScene(level);
			}
		}

		// ---------------------------------------------------------------- used by the stand-in

		internal static void WriteLog(string line)
		{
			Logs.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Runs the action at the end of the next frame's updates (SDK callbacks).</summary>
		internal static void NextFrame(Action action) { s_nextFrame.Add(action); }

		internal static void Register(GameObject go) { s_objects.Add(go); }

		/// <summary>Objects of the running scene, in creation order.</summary>
		internal static List<GameObject> Live()
		{
			List<GameObject> list = new List<GameObject>(s_objects.Count);
			foreach (GameObject go in s_objects) if (go.InScene) list.Add(go);
			return list;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Alive(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_gameObject.InScene && mb.m_gameObject.activeInHierarchy; }

		internal static void Destroy(Object obj)
		{
			if (Object.IsNull(obj) || s_destroyQueue.Contains(obj)) return;
			s_destroyQueue.Add(obj);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.m_destroyed) return;
			Transform parent = go.m_transform.m_parent;
			if (parent != null) parent.m_children.Remove(go.m_transform);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.m_transform.m_children.ToArray()) MarkDestroyed(child.gameObject);
			go.m_destroyed = true;
			foreach (Component c in go.m_components) c.m_destroyed = true;
			s_objects.Remove(go);
			s_coroutines.RemoveAll(delegate(Coroutine co) { if (co.m_owner.m_gameObject == go) { co.m_done = true; return true; } return false; });
		}

		/// <summary>Awake then OnEnable for the components of an object that is now active in the
		/// scene, and down its active children.</summary>
		internal static void Sweep(GameObject go)
		{
			if (s_defer > 0 || !go.InScene || !go.activeInHierarchy) return;
			SweepOne(go);
			foreach (Transform child in go.m_transform.m_children.ToArray()) Sweep(child.gameObject);
		}

		static void SweepOne(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !go.InScene || !go.activeInHierarchy) continue;
				if (!mb.m_awoken)
				{
					mb.m_awoken = true;
					Call(mb, "Awake", false);
				}
				if (mb.enabled && !mb.m_onEnableCalled && go.activeInHierarchy)
				{
					mb.m_onEnableCalled = true;
					Call(mb, "OnEnable", false);
				}
			}
		}

		/// <summary>The object leaves the active scene: its coroutines stop.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_components)
				if (c is MonoBehaviour)
				{
					((MonoBehaviour)c).m_onEnableCalled = false;
					s_coroutines.RemoveAll(delegate(Coroutine co) { if (co.m_owner == c) { co.m_done = true; return true; } return false; });
				}
			foreach (Transform child in go.m_transform.m_children)
				if (child.gameObject.m_activeSelf) Deactivate(child.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.enabled) { mb.m_onEnableCalled = false; return; }
			if (mb.m_awoken && s_defer == 0 && Alive(mb) && !mb.m_onEnableCalled)
			{
				mb.m_onEnableCalled = true;
				Call(mb, "OnEnable", false);
			}
		}

		/// <summary>Calls a message method (any visibility, found by name up the class chain).</summary>
		internal static void Call(MonoBehaviour mb, string name, bool withArg, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			int n = m.GetParameters().Length;
			if (n > 1 || (n == 1 && !withArg)) return;
			try
			{
				object result = m.Invoke(mb, n == 1 ? new object[] { arg } : null);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name) { found = m; break; }
			return byName[name] = found;
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			WriteLog("Exception: " + e);
		}

		internal static void Invoke(MonoBehaviour mb, string name, float delay)
		{
			s_invokes.Add(new KeyValuePair<MonoBehaviour, string>(mb, name));
			s_invokeTimes.Add(Time.time + delay);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
			if (routine == null || !Alive(owner))
			{
				co.m_done = true;
				return co;
			}
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			s_coroutines.RemoveAll(delegate(Coroutine co) { if (co.m_owner == owner && co.m_routine == routine) { co.m_done = true; return true; } return false; });
		}

		/// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more || co.m_done)
			{
				co.m_done = true;
				s_coroutines.Remove(co);
				return;
			}
			object y = co.m_routine.Current;
			co.m_waitFor = y as Coroutine;
			co.m_resumeFrame = s_frame + 1;
			co.m_resumeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).m_Seconds : 0;
		}

		// ---------------------------------------------------------------- 2D physics

		/// <summary>Moves rigidbodies, then raises the trigger and collision messages of the
		/// enabled colliders that overlap: Enter when an overlap begins, Stay while it lasts.</summary>
		static void Physics()
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject go in Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
				{
					if (c is Collider2D && ((Collider2D)c).enabled) colliders.Add((Collider2D)c);
					Rigidbody2D rb = c as Rigidbody2D;
					if (rb != null)
					{
						rb.m_velocity = new Vector2(rb.m_velocity.x, rb.m_velocity.y - 9.81f * FrameStep);
						go.transform.localPosition += new Vector3(rb.m_velocity.x, rb.m_velocity.y, 0) * FrameStep;
					}
				}
			}
			HashSet<long> now = new HashSet<long>();
			List<Collider2D[]> enter = new List<Collider2D[]>(), stay = new List<Collider2D[]>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.m_gameObject == b.m_gameObject || !Overlap(a, b)) continue;
					long key = ((long)a.GetHashCode() << 32) ^ (uint)b.GetHashCode();
					now.Add(key);
					(s_contacts.Contains(key) ? stay : enter).Add(new[] { a, b });
				}
			s_contacts = now;
			foreach (Collider2D[] p in enter) Contact(p[0], p[1], "Enter");
			foreach (Collider2D[] p in stay) Contact(p[0], p[1], "Stay");
		}

		static void Contact(Collider2D a, Collider2D b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.m_gameObject.SendMessage("OnTrigger" + phase + "2D", b);
				b.m_gameObject.SendMessage("OnTrigger" + phase + "2D", a);
			}
			else
			{
				a.m_gameObject.SendMessage("OnCollision" + phase + "2D", new Collision2D(b.m_gameObject));
				b.m_gameObject.SendMessage("OnCollision" + phase + "2D", new Collision2D(a.m_gameObject));
			}
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D && !(b is CircleCollider2D)) { Collider2D t = a; a = b; b = t; }
			Vector3 ca = Center(a), cb = Center(b);
			Vector3 sa = a.transform.WorldScale, sb = b.transform.WorldScale;
			if (b is CircleCollider2D)
			{
				float rb = ((CircleCollider2D)b).radius * Math.Max(Math.Abs(sb.x), Math.Abs(sb.y));
				if (a is CircleCollider2D)
					return Vector3.Distance(new Vector3(ca.x, ca.y, 0), new Vector3(cb.x, cb.y, 0)) < ((CircleCollider2D)a).radius * Math.Max(Math.Abs(sa.x), Math.Abs(sa.y)) + rb;
				Vector2 size = ((BoxCollider2D)a).size;
				float hx = Math.Abs(size.x * sa.x) / 2, hy = Math.Abs(size.y * sa.y) / 2;
				float nx = Math.Max(ca.x - hx, Math.Min(cb.x, ca.x + hx)), ny = Math.Max(ca.y - hy, Math.Min(cb.y, ca.y + hy));
				return (nx - cb.x) * (nx - cb.x) + (ny - cb.y) * (ny - cb.y) < rb * rb;
			}
			Vector2 s1 = ((BoxCollider2D)a).size, s2 = ((BoxCollider2D)b).size;
			return Math.Abs(ca.x - cb.x) < (Math.Abs(s1.x * sa.x) + Math.Abs(s2.x * sb.x)) / 2
				&& Math.Abs(ca.y - cb.y) < (Math.Abs(s1.y * sa.y) + Math.Abs(s2.y * sb.y)) / 2;
		}

		static Vector3 Center(Collider2D c)
		{
			Vector3 s = c.transform.WorldScale;
			return c.transform.WorldPosition + new Vector3(c.offset.x * s.x, c.offset.y * s.y, 0);
		}

		// ---------------------------------------------------------------- Instantiate

		/// <summary>Copies the hierarchy of the original's object with copies of its components;
		/// references inside the copied hierarchy point at the copies. No message is sent yet.</summary>
		internal static GameObject Clone(Object original, out Object result)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			clone.name = src.name + "(Clone)";
			result = map[original];
			return clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_activeSelf = src.m_activeSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.m_transform] = go.m_transform;
			if (parent != null)
			{
				go.m_transform.m_parent = parent;
				parent.m_children.Add(go.m_transform);
			}
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.m_transform.m_children) CloneTree(child.gameObject, go.m_transform, map);
			return go;
		}

		// The stand-in's own components keep all their state; the game's scripts copy what Unity
		// serializes: public fields and [SerializeField] ones.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(dst, MapValue(f.GetValue(src), map));
				}
			}
		}

		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (v is Object) return map.TryGetValue((Object)v, out mapped) ? mapped : v;
			if (v is Array)
			{
				Array copy = (Array)((Array)v).Clone();
				if (copy.Rank == 1)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in (IList)v) copy.Add(MapValue(item, map));
				return copy;
			}
			if (v is Events.UnityEventBase) return ((Events.UnityEventBase)v).CloneEvent();
			return v;
		}
	}
}
