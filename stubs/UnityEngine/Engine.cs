// Stand-in for the Unity engine's player loop: scenes and LoadLevel, messages by name, Awake/Start/
// Update, coroutines, Instantiate with Unity's field copy, plain physics, and the screen log that
// the stand-ins write to. The host registers the scene builders and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 1f / 60f;
		/// <summary>One builder a scene, by scene number; Application.levelCount is their count.</summary>
		public static readonly List<Action> scenes = new List<Action>();
		/// <summary>What the stand-ins showed (sounds, URLs, ads, Everyplay) since the host last read it.</summary>
		public static readonly List<string> shown = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static bool quit;

		internal static int? pendingLevel;
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<GameObject> batch;
		static long frame;

		public static void Show(string what) => shown.Add(what);

		public static IEnumerable<GameObject> Objects => all.Where(g => g.activeInHierarchy).ToList();

		/// <summary>Drops every object and all engine state, points PlayerPrefs at the file, loads scene 0.</summary>
		public static void Start(string prefsFile)
		{
			Unload(all.ToList());
			routines.Clear();
			Time.timeScale = 1f; Time.time = 0; Time.realtimeSinceStartup = 0; Time.deltaTime = 0;
			Input.escapeNow = Input.escapeNext = false;
			shown.Clear(); errors.Clear(); quit = false; pendingLevel = null;
			PlayerPrefs.File = prefsFile;
			Everyplay.Reset();
			Application.loadedLevel = 0;
			Batch(scenes[0]);
		}

		public static void PressEscape() => Input.escapeNext = true;

		internal static void Register(GameObject go) { all.Add(go); batch?.Add(go); }

		/// <summary>Takes an object and its children out of every scene: it is never found and never run.</summary>
		public static void MakePrefab(GameObject go)
		{
			all.Remove(go); batch?.Remove(go);
			go.isPrefab = true;
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
		}

		static void Batch(Action build)
		{
			List<GameObject> saved = batch;
			batch = new List<GameObject>();
			List<GameObject> mine = batch;
			try { build(); }
			finally { batch = saved; }
			foreach (GameObject go in mine)
				if (!go.destroyed && !go.isPrefab && go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
						if (!mb.awoken) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Send(mb, "Awake");
			Send(mb, "OnEnable");
		}

		internal static void Added(Component c)
		{
			if (batch == null && c is MonoBehaviour mb && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Wake(mb);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.isPrefab) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (nowActive && !mb.awoken) { if (batch == null) Wake(mb); }
				else if (nowActive) Send(mb, "OnEnable");
				else if (mb.awoken) { Send(mb, "OnDisable"); StopCoroutines(mb, null); }
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
		}

		public static GameObject Find(string name)
		{
			if (!name.Contains('/')) return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			string rootName = name.Split('/')[0];
			foreach (GameObject g in all.Where(g => g.transform.parent == null && g.name == rootName))
			{
				Transform t = g.transform.Find(name.Substring(rootName.Length + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		internal static MethodInfo Method(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		static void Error(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			string text = "exception " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			errors.Add(text);
			Show(text);
		}

		public static void Send(Component c, string message, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), message, args.Length);
			// A message with no method of that name and argument count is silently skipped here,
			// while Unity's GameObject.SendMessage by default logs an error when nothing receives
			// it.
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (Exception e) { Error(e); }
		}

		/// <summary>Sends a message by name to every script on the object, private methods included.</summary>
		public static void SendMessage(GameObject go, string message, params object[] args)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Send(mb, message, args);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			// Starting a coroutine on an inactive object gives back a coroutine already marked
			// done and runs none of it, without the error Unity logs in that case.
			if (!owner.gameObject.activeInHierarchy) { c.done = true; return c; }
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Error(e); more = false; }
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				routines.Remove(c);
				foreach (Coroutine w in c.waiters) if (!w.done) Advance(w);
				return;
			}
			c.wait = c.routine.Current;
			c.frame = frame;
			if (c.wait is WaitForSeconds s) c.until = Time.time + s.seconds;
			else if (c.wait is Coroutine child)
			{
				if (child.done) Advance(c);
				else child.waiters.Add(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in routines.Where(c => c.owner == owner && (name == null || c.name == name)).ToList())
			{
				c.done = true;
				routines.Remove(c);
			}
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in routines.ToList()) if (!c.done && c.frame < frame && ready(c)) Advance(c);
		}

		/// <summary>One frame of 1/60 s: physics, Start and Update, coroutines, then a pending scene load.</summary>
		public static void Frame()
		{
			frame++;
			Input.escapeNow = Input.escapeNext;
			Input.escapeNext = false;
			Time.realtimeSinceStartup += step;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;

			// Physics here is only gravity and motion, once a frame and only while time runs;
			// unlike Unity, no collisions or triggers are detected, so contacts come only from the
			// host's commands.
			if (Time.deltaTime > 0)
			{
				foreach (GameObject go in Objects)
				{
					Rigidbody2D rb = go.rigidbody2D;
					if (rb == null || rb.isKinematic) continue;
					rb.velocity = rb.velocity + new Vector2(0, -9.81f * rb.gravityScale) * Time.deltaTime;
					go.transform.position = go.transform.position + (Vector3)(rb.velocity * Time.deltaTime);
				}
				Resume(c => c.wait is WaitForFixedUpdate);
			}

			List<MonoBehaviour> live = Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.awoken).ToList();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && mb.gameObject.activeInHierarchy) { mb.started = true; Send(mb, "Start"); }
			foreach (MonoBehaviour mb in live)
				if (mb.started && mb.gameObject.activeInHierarchy && !mb.destroyed) Send(mb, "Update");

			Resume(c => c.wait == null || (c.wait is WaitForSeconds && Time.time >= c.until));
			Input.escapeNow = false;

			if (pendingLevel is int level)
			{
				pendingLevel = null;
				Unload(all.Where(g => !g.transform.root.gameObject.kept).ToList());
				Application.loadedLevel = level;
				Batch(scenes[level]);
				foreach (GameObject go in Objects) SendMessage(go, "OnLevelWasLoaded", level);
			}
		}

		static void Unload(List<GameObject> doomed)
		{
			foreach (GameObject go in doomed)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(mb => mb.awoken))
				{
					if (go.activeInHierarchy) Send(mb, "OnDisable");
					StopCoroutines(mb, null);
				}
			foreach (GameObject go in doomed)
			{
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(mb => mb.awoken)) Send(mb, "OnDestroy");
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				all.Remove(go);
			}
		}

		/// <summary>Copies the object and its children; scripts keep their public fields, engine
		/// components all of theirs; references into the copied tree point at the copy.</summary>
		internal static Object Instantiate(Object original, Vector3? position)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Batch(() =>
			{
				copy = CloneTree(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				if (position is Vector3 p) { copy.transform.position = p; copy.transform.localEulerAngles = new Vector3(); }
			});
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, activeSelfFlag = src.activeSelfFlag };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool script = src is MonoBehaviour && src.GetType().Assembly != typeof(Engine).Assembly;
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// For game scripts only public fields are copied, so a private field marked
					// SerializeField starts at its default in the copy, unlike Unity, which copies
					// it; delegate fields are never copied.
					if ((script && !f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType)
						|| f.DeclaringType == typeof(MonoBehaviour)) continue;
					f.SetValue(dst, MapValue(f.GetValue(src), map));
				}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}
	}
}
