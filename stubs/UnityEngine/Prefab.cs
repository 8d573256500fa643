// Stand-in for the Unity engine (not Unity's code): Resources, and the prefab (view) files read from Resources/Prefabs/*.json.
// A prefab object is {"name", "active", "children", "<ComponentType>": {field: value}}; a name like "map{0-19}_{0-19}"
// stands for every name it spans; a string for a GameObject or component field names a prefab ("Prefabs/X") or an object
// inside the same prefab; a string for a texture, sprite or clip is a blank placeholder of that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LitJson;

namespace UnityEngine
{
	/// <summary>
	/// Resources.Load here builds prefabs from JSON and gives .json or .txt files as a new
	/// TextAsset on each call, where Unity hands back the same loaded asset; any other path, such
	/// as an image, gives null, where Unity would load it.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			if (path.StartsWith("Prefabs/")) return Prefab.Load(path);
			foreach (var ext in new[] { ".json", ".txt" })
			{
				var file = Path.Combine(Engine.ResourcesPath, path + ext);
				if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	static class Prefab
	{
		internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static GameObject Load(string path)
		{
			if (assets.TryGetValue(path, out var asset)) return asset;
			var file = Path.Combine(Engine.ResourcesPath, path + ".json");
			if (!File.Exists(file)) return null;
			var json = JsonMapper.ToObject(File.ReadAllText(file));
			var pending = new List<(GameObject, JsonData)>();
			var root = Build(json, (string)json["name"], null, pending);
			assets[path] = root;
			foreach (var (g, spec) in pending)
				foreach (var key in spec.Keys.Where(k => k != "name" && k != "active" && k != "children"))
				{
					var c = g.components.First(x => x.GetType().Name == key);
					foreach (var field in spec[key].Keys)
					{
						var f = Engine.SerializedFields(c.GetType()).FirstOrDefault(x => x.Name == field)
							?? throw new Exception(path + ": no field " + key + "." + field);
						f.SetValue(c, Value(spec[key][field], f.FieldType, root));
					}
				}
			return root;
		}

		static GameObject Build(JsonData spec, string name, Transform parent, List<(GameObject, JsonData)> pending)
		{
			var g = new GameObject(name, true);
			if (spec.Keys.Contains("active")) g.active = (bool)spec["active"];
			foreach (var key in spec.Keys.Where(k => k != "name" && k != "active" && k != "children"))
			{
				var type = FindType(key);
				if (type == typeof(RectTransform)) { g.components.Clear(); g.transform = new RectTransform(); g.Attach(g.transform); }
				else g.Attach((Component)Activator.CreateInstance(type, true));
			}
			if (parent != null) g.transform.SetParent(parent);
			pending.Add((g, spec));
			if (spec.Keys.Contains("children"))
				foreach (JsonData child in spec["children"])
					foreach (var n in Expand((string)child["name"]))
						Build(child, n, g.transform, pending);
			return g;
		}

		static IEnumerable<string> Expand(string name)
		{
			var m = Regex.Match(name, @"\{(\d+)-(\d+)\}");
			if (!m.Success) return new[] { name };
			int from = int.Parse(m.Groups[1].Value), to = int.Parse(m.Groups[2].Value);
			return Enumerable.Range(from, to - from + 1).SelectMany(i =>
				Expand(name.Substring(0, m.Index) + i + name.Substring(m.Index + m.Length)));
		}

		static Type FindType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			Assembly.Load("Game");
			t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name) ?? a.GetType("UnityEngine.UI." + name))
				.FirstOrDefault(x => x != null) ?? throw new Exception("no component type " + name);
			return types[name] = t;
		}

		static object Value(JsonData v, Type t, GameObject root)
		{
			if (v == null) return null;
			if (t.IsArray)
			{
				var a = Array.CreateInstance(t.GetElementType(), v.Count);
				for (int i = 0; i < v.Count; i++) a.SetValue(Value(v[i], t.GetElementType(), root), i);
				return a;
			}
			if (t == typeof(string)) return (string)v;
			if (t == typeof(bool)) return (bool)v;
			if (t == typeof(int)) return (int)v;
			if (t == typeof(float)) return (float)Number(v);
			if (t == typeof(double)) return Number(v);
			if (t.IsEnum) return Enum.Parse(t, (string)v);
			if (t == typeof(Rect)) return new Rect(N(v, 0), N(v, 1), N(v, 2), N(v, 3));
			if (t == typeof(Vector2)) return new Vector2(N(v, 0), N(v, 1));
			if (t == typeof(Vector3)) return new Vector3(N(v, 0), N(v, 1), N(v, 2));
			if (t == typeof(Color)) return new Color(N(v, 0), N(v, 1), N(v, 2), N(v, 3));
			var s = (string)v;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				// Unity keeps references by asset identity; here the name picks the first matching
				// object that SceneObjects yields under the prefab's root, and a Prefabs/ path
				// with no file gives null rather than an error.
				var g = s.StartsWith("Prefabs/") ? Load(s) : Engine.SceneObjects(root).FirstOrDefault(x => x.name == s);
				if (g == null && !s.StartsWith("Prefabs/")) throw new Exception("no object " + s + " for " + root.name);
				return t == typeof(GameObject) ? g : g?.components.FirstOrDefault(t.IsInstanceOfType);
			}
			var placeholder = (Object)Activator.CreateInstance(t, true);
			placeholder.name = s;
			return placeholder;
		}

		static double Number(JsonData v) => v.IsInt ? (int)v : v.IsLong ? (long)v : (double)v;
		static float N(JsonData v, int i) => (float)Number(v[i]);
	}
}
