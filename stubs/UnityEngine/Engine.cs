// Stand-in for the Unity engine's host: the scenes registered by build index, the frame loop
// (simulated time, 0.02 s a frame with one FixedUpdate), script messages, Invoke, coroutines,
// Instantiate and Destroy. Written from what the game's scripts rely on (see shared/DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal sealed class Pending
		{
			public readonly MonoBehaviour target;
			public readonly string method;
			public readonly float due;
			public Pending(MonoBehaviour target, string method, float due) { this.target = target; this.method = method; this.due = due; }
		}

		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building, frame;
		internal static int? levelToLoad;

		/// <summary>True once Application.Quit has been called.</summary>
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

		/// <summary>A clean engine: no objects, empty PlayerPrefs, time 0, scene 0 current, nobody signed in.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear();
			Time.time = 0f; frame = 0; levelToLoad = null; QuitRequested = false;
			Application.loadedLevel = 0;
			Input.Clear();
			PlayerPrefs.DeleteAll();
			Social.Active = null;
			Random.InitState(0);
		}

		/// <summary>Loads scene n at once: everything not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
		public static void LoadScene(int n)
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
			Application.loadedLevel = n;
			building++;
			try { scenes[n](); }
			finally { building--; }
			Awaken();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !QuitRequested; n--) Frame();
		}

		public static void Frame()
		{
			frame++;
			Time.time += FrameTime;
			RunStarts();
			// Each frame adds exactly FrameTime and runs FixedUpdate once, whereas in Unity the
			// frame time varies and FixedUpdate runs as many times as its fixed timestep fits in
			// it, none or several.
			Broadcast("FixedUpdate");
			RunStarts();
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.frame == frame || !coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				Step(c);
			}
			foreach (Pending p in invokes.Where(i => i.due <= Time.time + 1e-4f).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(p);
				if (!p.target.destroyed) Call(p.target, p.method, null);
			}
			Broadcast("LateUpdate");
			foreach (var d in doomed.Where(d => d.due <= Time.time + 1e-4f).ToList())
			{
				doomed.Remove(d);
				DestroyNow(d.obj);
			}
			Input.Clear();
			if (levelToLoad is int n)
			{
				levelToLoad = null;
				LoadScene(n);
			}
		}

		static void RunStarts()
		{
			List<MonoBehaviour> ready;
			while ((ready = behaviours.Where(b => !b.started && b.awoken && Live(b)).ToList()).Count > 0)
				foreach (MonoBehaviour b in ready)
				{
					if (b.started || !Live(b)) continue;
					b.started = true;
					Call(b, "Start", null);
				}
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (b.started && Live(b)) Call(b, message, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine, frame = frame };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) coroutines.Remove(c);
			}
			catch (Exception e)
			{
				coroutines.Remove(c);
				Debug.LogException(e);
			}
		}

		public static IEnumerable<GameObject> Objects => objects;

		/// <summary>Calls the named method on each script of the object; false when none has it.</summary>
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) received |= Call(b, name, arg);
			return received;
		}

		/// <summary>Calls the named method, public or private, declared on the script's class or a base class.</summary>
		internal static bool Call(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (building == 0) Awaken();
			}
		}

		/// <summary>Runs Awake on every script of an active object that has not had it yet.</summary>
		static void Awaken()
		{
			foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken && !b.destroyed && b.gameObject.activeInHierarchy).ToList())
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			// Becoming active runs only Awake for scripts that have not had it; OnEnable is not
			// sent here, unlike Unity, which sends it to each enabled script of an object that
			// becomes active.
			if (nowActive)
			{
				Awaken();
				return;
			}
			foreach (MonoBehaviour b in go.GetComponentsInChildrenAll<MonoBehaviour>().Where(b => b.enabled)) Call(b, "OnDisable", null);
			coroutines.RemoveAll(c => c.owner.gameObject == go || IsUnder(c.owner.transform, go.transform));
		}

		static bool IsUnder(Transform t, Transform root)
		{
			for (; t != null; t = t.parent) if (t == root) return true;
			return false;
		}

		static IEnumerable<T> GetComponentsInChildrenAll<T>(this GameObject go) =>
			go.components.OfType<T>().Concat(go.transform.children.ToList().SelectMany(c => c.gameObject.GetComponentsInChildrenAll<T>()));

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed) return;
			doomed.Add((obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Forget(c);
				c.gameObject.components.Remove(c);
				return;
			}
			if (!(obj is GameObject go))
			{
				obj.destroyed = true;
				return;
			}
			// Destroying sends OnDisable only; OnDestroy is never sent in this stub, while Unity
			// sends it to each script it destroys.
			if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.GetComponentsInChildrenAll<MonoBehaviour>().Where(b => b.enabled)) Call(b, "OnDisable", null);
			go.transform.parent?.children.Remove(go.transform);
			Bury(go);
		}

		static void Bury(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) Forget(c);
			foreach (Transform child in go.transform.children) Bury(child.gameObject);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour b)
			{
				behaviours.Remove(b);
				invokes.RemoveAll(i => i.target == b);
				coroutines.RemoveAll(r => r.owner == b);
			}
		}

		/// <summary>
		/// Instantiate: copies the whole hierarchy with its components; fields that point into the
		/// copied hierarchy point at the copies; the copy is named "X(Clone)" and placed at the root.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			building++;
			GameObject copy;
			try
			{
				copy = Copy(source, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localScale = source.transform.lossyScale;
				foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
			}
			finally { building--; }
			Awaken();
			return original is GameObject ? copy : map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// Every field is copied as it stands, non-serialized ones too, and references
				// outside the copied tree stay shared, unlike Unity's Instantiate, which copies
				// only serialized fields.
				var clone = (Component)MemberwiseCopy(c);
				clone.owner = copy;
				if (clone is MonoBehaviour b) { b.awoken = false; b.started = false; }
				copy.components.Add(clone);
				map[c] = clone;
				Added(clone);
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, map).transform.Attach(copy.transform);
			}
			return copy;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object MemberwiseCopy(object o) => memberwiseClone.Invoke(o, null);

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (v is Object[] array) f.SetValue(c, array.Select(e => e is not null && map.TryGetValue(e, out Object m) ? m : e).ToArray().CastTo(f.FieldType));
					else if (v is IList list && v.GetType().IsGenericType) f.SetValue(c, Activator.CreateInstance(v.GetType(), list));
				}
		}

		static Array CastTo(this Object[] items, Type arrayType)
		{
			Array a = Array.CreateInstance(arrayType.GetElementType(), items.Length);
			Array.Copy(items, a, items.Length);
			return a;
		}
	}
}
