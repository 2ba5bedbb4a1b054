// Stand-in for Unity's player loop (not Unity itself): the host registers the scenes in build
// order and runs the frames; the scripts' messages, invokes and coroutines are called by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public class Timer
		{
			public MonoBehaviour owner;
			public string name;
			public float due, rate;
			public IEnumerator routine;
		}

		// each scene's name and how the host builds it, in build order
		public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static Action<string> log = Console.WriteLine;
		public static List<GameObject> objects = new List<GameObject>();
		public static int loadedLevel = -1;
		public static bool quit;
		internal static List<Timer> timers = new List<Timer>();
		internal static bool building;
		internal static int pending = -1;

		// a new player: no objects, no time, nothing asked
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed)
					Object.Destroy(g);
			timers.Clear();
			pending = loadedLevel = -1;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}

		public static int Index(string scene)
		{
			int i = scenes.FindIndex(s => s.Key == scene);
			if (i < 0)
				throw new ArgumentException("scene not in the build: " + scene);
			return i;
		}

		// what the engine does at the end of the frame that asked for a scene
		public static void Load(int index)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.kept)
					Object.Destroy(g);
			timers.RemoveAll(t => t.owner.destroyed);
			loadedLevel = index;
			pending = -1;
			int first = objects.Count;
			building = true;
			scenes[index].Value();
			building = false;
			foreach (GameObject g in objects.GetRange(first, objects.Count - first))
				if (g.transform.parent == null)
					WakeTree(g);
		}

		// one frame of dt seconds: Start, Update, timers, then the scene asked for; true when it loaded one
		public static bool Frame(float dt)
		{
			Time.time += dt * Time.timeScale;
			foreach (MonoBehaviour m in Live())
				if (!m.started && Alive(m))
				{
					m.started = true;
					Send(m, "Start");
				}
			foreach (MonoBehaviour m in Live())
				if (m.started && Alive(m))
					Send(m, "Update");
			foreach (Timer t in timers.ToArray())
				if (t.due <= Time.time && timers.Contains(t) && !t.owner.destroyed)
					Run(t);
			Input.keysDown.Clear();
			if (pending < 0)
				return false;
			Load(pending);
			return true;
		}

		static List<MonoBehaviour> Live()
		{
			return objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
		}

		static bool Alive(MonoBehaviour m)
		{
			return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
		}

		static void Run(Timer t)
		{
			if (t.routine != null)
			{
				Step(t);
				return;
			}
			if (t.rate < 0)
				timers.Remove(t);
			else
				t.due += t.rate;
			Send(t.owner, t.name);
		}

		// runs a coroutine to its next yield
		internal static void Step(Timer t)
		{
			timers.Remove(t);
			if (!t.routine.MoveNext())
				return;
			t.due = Time.time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
			timers.Add(t);
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour m))
				return;
			if (!m.awoken)
			{
				m.awoken = true;
				Send(m, "Awake");
			}
			if (m.enabled && !m.destroyed)
				Send(m, "OnEnable");
		}

		internal static void WakeTree(GameObject g)
		{
			if (g.destroyed || !g.activeInHierarchy)
				return;
			foreach (Component c in g.components.ToArray())
				if (!c.destroyed)
					Wake(c);
			foreach (Transform child in g.transform.children.ToArray())
				WakeTree(child.gameObject);
		}

		// calls a script's message or event by name, as Unity does, when it has one
		public static object Send(object target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return m?.Invoke(target, null);
		}
	}
}
