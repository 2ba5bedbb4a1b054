// Stand-in for the Unity engine (not Unity itself): values, time, input, the player, sound and
// animation that only record, and the Android device, each with the members the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static float value { get { return (float)random.NextDouble(); } }
	}

	public enum KeyCode { Escape }

	// the host sets the keys down and the pointer for one frame
	public static class Input
	{
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
	}

	public static class Time
	{
		public static float time, timeScale = 1;
	}

	public static class Application
	{
		public static string persistentDataPath = "save";
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static void LoadLevel(string name) { Engine.pending = Engine.Index(name); }
		public static void LoadLevel(int index) { Engine.pending = index; }
		/// <summary>
		/// This only logs the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.log("OpenURL " + url); }

		public static void Quit()
		{
			Engine.quit = true;
			Engine.log("Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log(message.ToString()); }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public int plays;
		public void PlayOneShot(AudioClip clip) { plays++; }
		public void Play() { plays++; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	// keeps the parameters; the host reads them and plays the clips
	public class Animator : Behaviour
	{
		Dictionary<string, int> values = new Dictionary<string, int>();
		public float speed = 1;
		public void SetInteger(string name, int v) { values[name] = v; }
		public int GetInteger(string name) { return values.TryGetValue(name, out int v) ? v : 0; }
		public void SetBool(string name, bool v) { values[name] = v ? 1 : 0; }
		public void SetTrigger(string name) { values[name] = 1; }
		/// <summary>
		/// Returns whether the trigger was set and clears it, which Player.Clips relies on; Unity's
		/// ResetTrigger returns nothing.
		/// </summary>
		public bool ResetTrigger(string name) { return values.Remove(name); }
	}

	public class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspectorAttribute : System.Attribute { }

	// the device: an app is installed when the host has added its package id
	public class AndroidJavaObject
	{
		public static HashSet<string> installed = new HashSet<string>();

		public T Call<T>(string method, params object[] args) where T : class
		{
			if (method == "getLaunchIntentForPackage" && !installed.Contains((string)args[0]))
				return null;
			// Any other method gives a fresh empty object and makes no Java call, unlike Unity,
			// which calls the named Java method.
			return new AndroidJavaObject() as T;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string field) where T : class { return new AndroidJavaObject() as T; }
	}
}
