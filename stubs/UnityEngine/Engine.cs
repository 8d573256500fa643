// Stand-in for the Unity engine (not Unity's code): the frame loop, Instantiate and Destroy, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static int frame;
		public static Action<string> Output = Console.WriteLine;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the scene and the loaded assets, as a new run of the player starts.</summary>
		public static void Reset()
		{
			roots.Clear(); destroyQueue.Clear(); routines.Clear(); Prefab.assets.Clear();
			frame = 0;
		}

		public static IEnumerable<GameObject> SceneObjects() => roots.ToList().SelectMany(SceneObjects);

		/// <summary>An object and everything under it, depth first.</summary>
		public static IEnumerable<GameObject> SceneObjects(GameObject g) =>
			new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => SceneObjects(c.gameObject)));

		/// <summary>One frame: Start for the new scripts, Update, coroutines, OnGUI, then the destroys.</summary>
		public static void Frame()
		{
			frame++;
			var scripts = SceneObjects().ToList().SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(m => m.createdFrame < frame).ToList();
			bool Live(MonoBehaviour m) => !m.dead && m.enabled && m.gameObject.activeInHierarchy;
			foreach (var m in scripts)
				if (!m.started && Live(m)) { m.started = true; Call(m, "Start", out _); }
			foreach (var m in scripts) if (m.started && Live(m)) Call(m, "Update", out _);
			foreach (var c in routines.ToList())
			{
				// A script that is only disabled loses its coroutines here, while Unity keeps them
				// running until the object goes inactive or the script is destroyed.
				if (!Live(c.owner)) { c.done = true; continue; }
				if (c.steppedFrame < frame && Ready(c.routine.Current)) Step(c);
			}
			routines.RemoveAll(c => c.done);
			// OnGUI runs once a frame here; Unity calls it once per GUI event, so at least twice a
			// frame for layout and repaint.
			foreach (var m in scripts) if (m.started && Live(m)) Call(m, "OnGUI", out _);
			foreach (var o in destroyQueue.ToList()) Kill(o);
			destroyQueue.Clear();
			Input.down = Input.up = false;
		}

		/// <summary>
		/// WaitForSeconds here counts frames at a fixed 60 a second, while Unity waits on scaled
		/// game time.
		/// </summary>
		public static float time => frame / 60f;

		static bool Ready(object current) => current switch
		{
			WaitForSeconds w => time >= w.until,
			Coroutine c => c.done,
			_ => true,
		};

		static void Step(Coroutine c)
		{
			c.steppedFrame = frame;
			try
			{
				if (!c.routine.MoveNext()) c.done = true;
				else if (c.routine.Current is WaitForSeconds w) w.until = time + w.seconds;
			}
			catch (Exception e) { c.done = true; Print(e); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Calls a message on a script, private ones too; an exception is printed and the caller goes on.</summary>
		internal static bool Call(MonoBehaviour m, string name, out object result)
		{
			result = null;
			var key = (m.GetType(), name);
			if (!methods.TryGetValue(key, out var mi))
			{
				for (var t = m.GetType(); mi == null && t != null; t = t.BaseType)
					mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = mi;
			}
			if (mi == null) return false;
			try { result = mi.Invoke(m, null); }
			catch (TargetInvocationException e) { Print(e.InnerException); }
			if (result is IEnumerator r) StartCoroutine(m, r);
			return true;
		}

		internal static void Print(Exception e) => Output(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());

		internal static void AwakeTree(GameObject g)
		{
			foreach (var o in SceneObjects(g).Where(o => o.activeInHierarchy).ToList())
				foreach (var m in o.components.OfType<MonoBehaviour>().ToList())
					if (!m.awoken) { m.awoken = true; Call(m, "Awake", out _); }
		}

		static void Kill(Object o)
		{
			if (o is GameObject g)
			{
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				else roots.Remove(g);
				foreach (var d in SceneObjects(g)) d.destroyed = true;
			}
			else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}

		/// <summary>Instantiate: copies the tree, its public and [SerializeField] fields, references inside the tree pointing to the copies.</summary>
		internal static Object Clone(Object original)
		{
			var srcRoot = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component, Component)>();
			var copy = CloneTree(srcRoot, null, map, pairs);
			foreach (var (s, d) in pairs) CopyFields(s, d, map);
			copy.name = srcRoot.name + "(Clone)";
			foreach (var m in SceneObjects(copy).SelectMany(g => g.components.OfType<MonoBehaviour>()))
				m.createdFrame = frame;
			if (copy.activeInHierarchy) AwakeTree(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name, true) { active = src.active };
			g.components.Clear();
			foreach (var c in src.components)
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				if (n is Transform t) g.transform = t;
				map[c] = n;
				pairs.Add((c, n));
			}
			map[src] = g;
			if (parent != null) { g.transform._parent = parent; parent.children.Add(g.transform); }
			else { g.isAsset = false; roots.Add(g); }
			foreach (var ch in src.transform.children) CloneTree(ch.gameObject, g.transform, map, pairs).isAsset = false;
			return g;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o && map.TryGetValue(o, out var m)) return m;
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			// Only Unity objects and arrays are remapped or copied here, so any other reference,
			// such as a List or a serializable class, is shared with the copy, whereas Unity's
			// Instantiate gives the copy its own.
			return v;
		}
	}
}
