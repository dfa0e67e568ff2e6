// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject): a plain single-scene player, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		// The engine treats a destroyed object as null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return base.Equals(o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static GameObject Instantiate(GameObject original)
		{
			var copy = GameObject.Clone(original, null);
			copy.name = original.name + "(Clone)";
			copy.AwakeAll();
			return copy;
		}

		// Gone at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null) Player.destroyQueue.Add(obj);
		}

		// One scene only: nothing is ever unloaded.
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool _active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach<Transform>(null);
			all.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get
			{
				var parent = transform.parent;
				return _active && !destroyed && (parent == null ? !prefab : parent.gameObject.activeInHierarchy);
			}
		}

		public static GameObject Find(string name)
		{
			return Live().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		internal static List<GameObject> Live() { return all.ToList(); }

		public void SetActive(bool value)
		{
			_active = value;
			if (activeInHierarchy) AwakeAll();
		}

		public T AddComponent<T>() where T : Component
		{
			var c = Attach<T>(null);
			if (activeInHierarchy) Player.Awake(c);
			return c;
		}

		T Attach<T>(T template) where T : Component
		{
			var c = (T)Activator.CreateInstance(template == null ? typeof(T) : template.GetType());
			// A copy takes the fields of the original's own classes, not the engine's bookkeeping.
			for (var t = c.GetType(); template != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(c, f.GetValue(template));
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			var own = GetComponent<T>();
			return own != null ? own : transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName, object value = null)
		{
			var args = value == null ? new object[0] : new[] { value };
			var received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				received |= Player.Message(b, methodName, args, out _);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			var copy = new GameObject(original.name);
			copy._active = original._active;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			foreach (var c in original.components.Where(c => !(c is Transform)))
				copy.Attach(c);
			foreach (var child in original.transform.children)
				Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal void AwakeAll()
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.ToList()) Player.Awake(c);
			foreach (var child in transform.children.ToList()) child.gameObject.AwakeAll();
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Player.invokes.Add(new Player.Call { owner = this, method = methodName, due = Time.time + time });
		}

		// Runs up to the first yield at once, then on the frames after.
		public void StartCoroutine(IEnumerator routine)
		{
			var co = new Player.Call { owner = this, routine = routine };
			if (Player.Advance(co)) Player.coroutines.Add(co);
		}

		public void StartCoroutine(string methodName)
		{
			object routine;
			if (Player.Message(this, methodName, new object[0], out routine)) StartCoroutine((IEnumerator)routine);
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Vector3 position
		{
			// Adds parent positions only, unlike Unity, whose world position also applies the
			// parents' rotation and scale.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform Find(string name)
		{
			// Matches direct children by exact name only, unlike Unity's Transform.Find, which
			// also takes a slash-separated path such as "a/b".
			return children.FirstOrDefault(t => t.gameObject.name == name);
		}

		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + translation;
		}
	}

	public class ScriptableObject : Object
	{
		internal static readonly List<ScriptableObject> all = new List<ScriptableObject>();

		public ScriptableObject() { all.Add(this); }

		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T { name = typeof(T).Name };
		}
	}
}
