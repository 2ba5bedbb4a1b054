// The engine's part: runs the frames, plays the animation clips whose events the scripts wait for,
// delivers the player's steps, and tells what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	public const float frame = 0.1f;
	public static List<string> logged = new List<string>();
	public static Action<string> echo;
	static Dictionary<GameObject, float> cooling = new Dictionary<GameObject, float>();
	static Dictionary<(GameObject, string), string> shown = new Dictionary<(GameObject, string), string>();

	// a new player with its save in folder, on 1Main
	public static void Start(string folder)
	{
		Engine.Reset();
		Engine.log = line => { logged.Add(line); echo?.Invoke(line); };
		logged.Clear();
		cooling.Clear();
		shown.Clear();
		AndroidJavaObject.installed.Clear();
		Application.persistentDataPath = folder;
		Scenes.Register();
		Engine.Load(0);
		Run(1);
	}

	public static string Scene { get { return Engine.scenes[Engine.loadedLevel].Key; } }

	public static T Get<T>(string name)
	{
		return Engine.objects.First(g => g.name == name).GetComponent<T>();
	}

	static IEnumerable<T> OnScreen<T>()
	{
		return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>());
	}

	public static T Active<T>()
	{
		return OnScreen<T>().FirstOrDefault();
	}

	// runs n frames, and on until the scene that one asked for has started
	public static void Run(int n)
	{
		bool loaded = false;
		for (int i = 0; (i < n || loaded) && !Engine.quit; i++)
		{
			loaded = Engine.Frame(frame);
			Clips();
		}
	}

	// the clips' events: the hero's attack, the enemy's attack, the skills' cooldowns
	static void Clips()
	{
		if (Time.timeScale == 0)
			return;
		Ads ads = Active<Ads>();
		if (ads != null && ads.character.activeInHierarchy && ads.character.GetComponent<Animator>().GetInteger("Attack") > 0)
		{
			Hero hero = ads.character.GetComponent<Hero>();
			hero.Damage();
			hero.EndAttack();
		}
		HudManager hud = Active<HudManager>();
		if (hud == null)
			return;
		if (hud.anims[1].ResetTrigger("Attack"))
			hud.TakeDamage();
		foreach (GameObject cooldown in hud.cooldowns)
		{
			if (!cooldown.activeSelf)
				cooling.Remove(cooldown);
			else if (!cooling.TryGetValue(cooldown, out float start))
				cooling[cooldown] = Time.time;
			else if (Time.time - start >= 1 / cooldown.GetComponent<Animator>().speed)
			{
				cooldown.SetActive(false);
				cooling.Remove(cooldown);
			}
		}
	}

	// one step of a run; see the README
	public static void Step(string step)
	{
		string[] words = step.Split(':');
		int frames = 1;
		switch (words[0])
		{
		case "esc":
			Input.keysDown.Add(KeyCode.Escape);
			break;
		case "wait":
			frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / frame);
			break;
		case "load":
			Application.LoadLevel(words[1]);
			break;
		case "install":
			AndroidJavaObject.installed.Add(words[1]);
			break;
		case "drag":
			ShopSkills skills = Active<ShopSkills>();
			RectTransform icon = skills.allDrags[int.Parse(words[1]) - 1];
			skills.DragStart(icon);
			Vector3 slot = words[2] == "off" ? new Vector3(0, 0, 0) : skills.skillImages[int.Parse(words[2])].position;
			Input.mousePosition = new Vector3(slot.x + 10, slot.y - 10, 0); // a finger is never just on the point
			skills.Dragging(icon);
			skills.Drop(icon);
			break;
		default:
			Tap(step);
			break;
		}
		Run(frames);
	}

	// a tap on the button wired to Type.Method, when the button can be pressed
	static void Tap(string step)
	{
		string[] words = step.Split(':', 2);
		string[] names = words[0].Split('.');
		MonoBehaviour target = OnScreen<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == names[0]);
		if (target == null || Scenes.gates.TryGetValue(step, out Func<bool> gate) && !gate())
		{
			echo?.Invoke("(no such button on screen)");
			return;
		}
		var method = target.GetType().GetMethod(names[1]);
		object[] args = method.GetParameters().Select(p => Convert.ChangeType(words[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		method.Invoke(target, args);
	}

	// what changed on screen since the last call: texts, sliders, buttons, objects switched on or off
	public static IEnumerable<string> Changes()
	{
		var now = new Dictionary<(GameObject, string), string>();
		foreach (GameObject g in Engine.objects)
		{
			now[(g, "")] = g.activeSelf ? "on" : "off";
			if (g.GetComponent<Text>() is Text t)
				now[(g, ": ")] = "\"" + t.text + "\"";
			if (g.GetComponent<Slider>() is Slider s)
				now[(g, " = ")] = s.value.ToString(CultureInfo.InvariantCulture);
			if (g.GetComponent<Button>() is Button b)
				now[(g, " ")] = b.interactable ? "interactable" : "not interactable";
		}
		var changed = now.Where(p => !(shown.TryGetValue(p.Key, out string v) ? v == p.Value : p.Value == "on" || p.Value == "interactable" || p.Value == "\"\"")).ToList();
		shown = now;
		foreach (string state in new[] { "on", "off" })
		{
			string names = string.Join(", ", changed.Where(p => p.Key.Item2 == "" && p.Value == state).Select(p => p.Key.Item1.name));
			if (names != "")
				yield return state + ": " + names;
		}
		foreach (var p in changed.Where(p => p.Key.Item2 != ""))
			yield return p.Key.Item1.name + p.Key.Item2 + p.Value;
	}
}
