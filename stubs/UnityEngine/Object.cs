// Stand-in for the Unity engine (not Unity itself): the objects, components and messages that the
// game's scripts use, with Unity's rules where a job rests on them. Engine.cs runs them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// the object itself, or the one a component is on
		static GameObject Owner(Object o)
		{
			return (o as Component)?.gameObject ?? (GameObject)o;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			Owner(o).kept = true;
		}

		public static void Destroy(Object o)
		{
			// Destroys at once, unlike Unity, where Destroy waits until the end of the current
			// frame.
			DestroyImmediate(o);
		}

		public static void DestroyImmediate(Object o)
		{
			// A component passed in takes its whole GameObject with it, unlike Unity, which
			// removes only that component.
			GameObject g = Owner(o);
			foreach (Transform child in g.transform.children.ToArray())
				DestroyImmediate(child.gameObject);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			g.transform.SetParent(null);
			Engine.objects.Remove(g);
		}

		// as in Unity, a destroyed object equals null
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object x && this == x; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform { gameObject = this, name = name };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			if (!Engine.building && activeInHierarchy)
				Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool on)
		{
			bool was = activeInHierarchy;
			// Switching an object off sends no OnDisable here, as Unity would.
			active = on;
			if (!was && activeInHierarchy && !Engine.building)
				Engine.WakeTree(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 position;

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public void SetAsLastSibling()
		{
			parent?.children.Remove(this);
			parent?.children.Add(this);
		}
	}

	// every object of the stand-in has one; its anchored point is its position
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get { return position; } set { position = value; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string method, float delay)
		{
			InvokeRepeating(method, delay, -1);
		}

		public void InvokeRepeating(string method, float delay, float rate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, name = method, due = Time.time + delay, rate = rate });
		}

		public void CancelInvoke(string method)
		{
			Engine.timers.RemoveAll(t => t.owner == this && t.name == method && t.routine == null);
		}

		public void StartCoroutine(string method)
		{
			Engine.Step(new Engine.Timer { owner = this, name = method, routine = (System.Collections.IEnumerator)Engine.Send(this, method) });
		}

		public void StopCoroutine(string method)
		{
			Engine.timers.RemoveAll(t => t.owner == this && t.name == method && t.routine != null);
		}
	}
}
