// Stand-in for the Unity engine (not Unity's code): the objects, components and scene that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's objects in plain memory, where Unity backs them with native engine objects:
	/// a new GameObject joins Engine's root list unless it is a prefab asset, and Transform keeps
	/// its parent and child lists by hand.
	/// </summary>
	public enum HideFlags { None, HideAndDontSave }

	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public HideFlags hideFlags;

		internal virtual bool dead => destroyed;

		public static implicit operator bool(Object o) => !(o is null) && !o.dead;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, isAsset;
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = new Transform();
			Attach(transform);
			if (!asset) Engine.roots.Add(this);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !isAsset && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) Engine.AwakeTree(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (c is MonoBehaviour m) m.createdFrame = Engine.frame;
			if (activeInHierarchy) Engine.AwakeTree(this);
			return c;
		}

		public void SendMessage(string methodName)
		{
			bool found = false;
			foreach (var m in components.OfType<MonoBehaviour>().ToList())
				found |= Engine.Call(m, methodName, out _);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Compares whole names, while Unity reads a name holding "/" as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool dead => destroyed || gameObject == null || gameObject.destroyed;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int createdFrame = -1;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int steppedFrame;
		internal bool done;
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// A plain field: unlike Unity's world position, it does not move when a parent moves.
		/// </summary>
		public Vector3 position;

		public Transform parent { get => _parent; set => SetParent(value); }

		public void SetParent(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			_parent = p;
			if (p != null) p.children.Add(this);
			else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
			if (gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
		}

		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
	}

	public class RectTransform : Transform
	{
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
