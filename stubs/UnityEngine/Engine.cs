// Stand-in for the Unity engine (not Unity itself): the host's side, what Unity's player does. It builds the
// levels that the host registers by name, keeps the loaded scene and runs fixed 1/30 s frames: Start, physics,
// Update, invokes and coroutines, LateUpdate, pending Destroy calls, then a pending level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Host-side runner with no class of that name in Unity. Level builders are stored by name and
	/// run between clearing the scene and waking it. Messages are called by reflection, with each
	/// method cached per type and name, and objects whose own flag is off are skipped. Instantiate
	/// comes through Clone, which copies a hierarchy and points fields and Object arrays at the
	/// copied parts. Kill marks objects and their components destroyed, so they test as null.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static string pendingLevel;

		public static IReadOnlyList<GameObject> Objects => objects;
		public static string level { get; private set; }
		public static event Action<string> LevelLoaded;

		/// <summary>An invoke by name (method set) or a coroutine, counting scaled time.</summary>
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator co;
			public string method;
			public float wait, rate;
		}

		public static void Register(string name, Action build) => levels[name] = build;

		/// <summary>Unloads the scene, builds the level, then wakes its active objects.</summary>
		public static void Load(string name)
		{
			Clear();
			building = true;
			levels[name]();
			building = false;
			level = name;
			foreach (GameObject o in objects.ToArray()) if (o.own) Activate(o);
			LevelLoaded?.Invoke(name);
		}

		/// <summary>No scene, no input, normal time.</summary>
		public static void Reset()
		{
			Clear();
			level = null;
			Input.Reset();
			Time.timeScale = 1;
		}

		static void Clear()
		{
			foreach (GameObject o in objects.ToArray()) Kill(o);
			routines.Clear();
			doomed.Clear();
			Physics.Reset();
			pendingLevel = null;
		}

		public static void Run(float seconds)
		{
			// Seconds round to whole frames: Run(1) takes 30 steps, and Run(0.01) takes none.
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
		}

		public static void Step()
		{
			Input.NextFrame();
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.gameObject.own)
				{
					b.started = true;
					Send(b, "Start");
				}
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour b in Live()) if (b.started && b.gameObject.own) Send(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || r.co != null && !r.owner.gameObject.own)
					routines.Remove(r);
				else if (r.owner.gameObject.own && (r.wait -= Time.deltaTime) <= 0)
				{
					if (r.co != null) Resume(r, false);
					else
					{
						r.wait += r.rate;
						Send(r.owner, r.method);
					}
				}
			}
			foreach (MonoBehaviour b in Live()) if (b.started && b.gameObject.own) Send(b, "LateUpdate");
			foreach (Object o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			if (pendingLevel != null) Load(pendingLevel);
		}

		static MonoBehaviour[] Live() => objects.Where(o => o.own).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		internal static void Activate(GameObject o)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
				Send(b, "OnEnable");
			}
		}

		/// <summary>Calls a message by name, private or public; an exception is reported and the frame goes on, as in Unity.</summary>
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			if (b.destroyed) return;
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(b, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}

		internal static void Resume(Routine r, bool isNew)
		{
			try
			{
				if (r.co.MoveNext())
				{
					r.wait = r.co.Current is WaitForSeconds w ? w.seconds : 0;
					if (isNew) routines.Add(r);
					return;
				}
			}
			catch (Exception e) { Console.Error.WriteLine(e); }
			routines.Remove(r);
		}

		/// <summary>Copies the hierarchy with its components' values; references into the copy point at the copy's parts.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(b, Remap(f.GetValue(b), map));
			foreach (GameObject o in map.Values.OfType<GameObject>().ToArray()) if (o.own) Activate(o);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject o = new GameObject(original.name) { tag = original.tag, own = original.own };
			map[original] = o;
			map[original.transform] = o.transform;
			o.transform.parent = parent;
			o.transform.localPosition = original.transform.localPosition;
			o.transform.localRotation = original.transform.localRotation;
			o.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component n = c.CloneTo(o);
				o.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, o.transform, map);
			return o;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (!(value is Object[] list)) return value;
			Array copy = (Array)list.Clone();
			for (int i = 0; i < list.Length; i++) copy.SetValue(Remap(list[i], map), i);
			return copy;
		}

		static void Kill(Object o)
		{
			if (o is GameObject g && !g.destroyed)
			{
				foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			o.destroyed = true;
		}
	}
}
