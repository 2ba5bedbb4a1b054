// The engine's part: each scene of the build, made in code as its Unity scene holds it. Every
// object is named after the field that points at it; art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when Engine.Load calls its builder, and fills gates for Player.Tap;
/// a gate's key is the whole step text, so it covers exactly that step, and a step with no gate
/// goes straight to its handler.
/// </summary>
public static class Scenes
{
	// the bosses as the level select lists them: health and attack range
	static readonly int[,] bosses = { { 350, 21, 29 }, { 700, 38, 52 }, { 2500, 43, 57 }, { 5500, 51, 69 }, { 12000, 55, 75 },
		{ 15000, 64, 86 }, { 20000, 72, 98 }, { 35000, 94, 126 }, { 50000, 108, 193 }, { 100000, 108, 193 } };

	// the taps that reach their handler only while this holds (the button is there and can be pressed)
	public static Dictionary<string, Func<bool>> gates = new Dictionary<string, Func<bool>>();

	/// <summary>
	/// Sets the build order that Engine.Index and Application.LoadLevel count by: 1Main is 0, which
	/// Player.Start loads, then 2Intro 1, 3Shop 2, 4Victims 3, Level0 to Level9 4 to 13, and
	/// WinLoose 14.
	/// </summary>
	public static void Register()
	{
		// Player.Start calls Register for every new player, so without this the list would keep
		// growing with repeated names.
		Engine.scenes.Clear();
		Add("1Main", Menu);
		Add("2Intro", () => { });
		Add("3Shop", Shop);
		Add("4Victims", Victims);
		for (int i = 0; i < 10; i++)
		{
			// Each pass needs its own copy: the lambdas would otherwise share the loop variable
			// and all call Level(10), past the last row of bosses.
			int level = i;
			Add("Level" + i, () => Level(level));
		}
		Add("WinLoose", WinLoose);
	}

	static void Add(string name, Action build)
	{
		Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));
	}

	static GameObject Make(string name, bool on = true, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.SetActive(on);
		return g;
	}

	static T Make<T>(string name, bool on = true, Transform parent = null) where T : Component, new()
	{
		return Make(name, on, parent).AddComponent<T>();
	}

	/// <summary>
	/// Unlike the typed Many, these objects start off by default. With n of 1 the index is dropped,
	/// so the lone survival button is named Main.survivalButton.
	/// </summary>
	static GameObject[] Many(string field, int n, bool on = false, Transform parent = null)
	{
		return Enumerable.Range(0, n).Select(i => Make(n == 1 ? field : field + "[" + i + "]", on, parent)).ToArray();
	}

	static T[] Many<T>(string field, int n, bool on = true, Transform parent = null) where T : Component, new()
	{
		// A fresh object carries only its RectTransform, so asking for that type reuses it instead
		// of adding a second one. Any other type is added.
		return Many(field, n, on, parent).Select(g => g.GetComponent<T>() ?? g.AddComponent<T>()).ToArray();
	}

	static Button[] Buttons(string field, int n, bool on = true, Transform parent = null)
	{
		Button[] buttons = Many<Button>(field, n, on, parent);
		foreach (Button b in buttons)
			b.gameObject.AddComponent<Image>();
		return buttons;
	}

	/// <summary>
	/// These assets sit on no GameObject, so they never join Engine.objects or what Player.Changes
	/// reports.
	/// </summary>
	static T[] Blank<T>(string field, int n) where T : UnityEngine.Object, new()
	{
		return Enumerable.Range(0, n).Select(i => new T { name = field + "[" + i + "]" }).ToArray();
	}

	static bool On(Component c)
	{
		return c.gameObject.activeInHierarchy && (c.GetComponent<Button>()?.interactable ?? true);
	}

	static void Menu()
	{
		Ads ads = Make<Ads>("Ads");
		ads.interstitialId = "interstitial";
		// As a child of Ads, it survives scene loads along with the kept Ads object. It starts
		// off.
		ads.character = Make("Ads.character", false, ads.transform);
		ads.character.AddComponent<Hero>().sounds = Blank<AudioClip>("Hero.sounds", 9);
		ads.character.AddComponent<Animator>();
		ads.character.AddComponent<AudioSource>();

		Main main = Make<Main>("Main");
		main.objects = Many("Main.objects", 2);
		main.survivalButton = Buttons("Main.survivalButton", 1)[0];
		gates["Main.LoadSurvival"] = () => On(main.survivalButton);
	}

	static void Shop()
	{
		Shop shop = Make<Shop>("Shop");
		shop.gameObject.AddComponent<AudioSource>();
		shop.archiGet = Many("Shop.archiGet", 12);
		shop.archiDone = Many("Shop.archiDone", 12);
		// An install step must name one of these exact ids for AndroidJavaObject to report that
		// game as present; there are twelve, as many as archiGet.
		shop.archiBundles = Enumerable.Range(0, 12).Select(i => "com.elrerex.game" + i).ToArray();
		shop.archiNames = Enumerable.Range(0, 12).Select(i => "Game" + i).ToArray();
		shop.notiButton = Buttons("Shop.notiButton", 1)[0];
		shop.notificationTexts = Many<Text>("Shop.notificationTexts", 4);
		shop.statSliders = Many<Slider>("Shop.statSliders", 5);
		shop.statPrices = Many<Text>("Shop.statPrices", 5);
		shop.statButtons = Buttons("Shop.statButtons", 5).Select(b => b.gameObject).ToArray();
		shop.windows = Many("Shop.windows", 8);
		shop.locks = Many("Shop.locks", 25, true);
		shop.sounds = Blank<AudioClip>("Shop.sounds", 2);
		shop.buttonAnims = Many<Animator>("Shop.buttonAnims", 4);
		gates["Shop.ConfirmNotification"] = () => On(shop.notiButton);
		for (int i = 0; i < 12; i++)
		{
			GameObject get = shop.archiGet[i];
			// Captured per pass, like get; the step must carry the index, as in Shop.ClickGet:3.
			gates["Shop.ClickGet:" + i] = () => get.activeInHierarchy;
			if (i < 5)
			{
				GameObject button = shop.statButtons[i];
				gates["Shop.UpgradeStat:" + i] = () => On(button.transform);
			}
		}

		// the active slots in the row at the bottom, the skill icons in their grid above it
		ShopSkills skills = Make<ShopSkills>("ShopSkills");
		skills.shopScript = shop;
		skills.activeSkills = Make("ShopSkills.activeSkills").transform;
		skills.specsText = Make<Text>("ShopSkills.specsText", false);
		skills.skillImages = Many<RectTransform>("ShopSkills.skillImages", 5, true, skills.activeSkills);
		Transform grid = Make("skillGrid").transform;
		// Every GameObject's transform is a RectTransform, so this picks up the transform of each
		// DragObject's object.
		skills.allDrags = Many<DragObject>("ShopSkills.allDrags", 30, true, grid).Select(d => d.GetComponent<RectTransform>()).ToArray();
		for (int i = 0; i < 30; i++)
		{
			// Numbered from 1 to match Player's drag step, which takes allDrags[n - 1] for drag:n.
			skills.allDrags[i].GetComponent<DragObject>().skillNumber = i + 1;
			// Ten icons to a row, 100 apart: icon 0 sits at (-450, 200), icon 9 at (450, 200),
			// icon 10 at (-450, 100) and icon 29 at (450, 0).
			skills.allDrags[i].anchoredPosition = new Vector2(-450 + i % 10 * 100, 200 - i / 10 * 100);
		}
		// The slots lie along y = -250 at x -300, -150, 0, 150 and 300. A drag to slot 2 lets go
		// at (10, -260), and a drag to off lets go at (10, -10).
		for (int i = 0; i < 5; i++)
			skills.skillImages[i].anchoredPosition = new Vector2(-300 + i * 150, -250);
	}

	static void Victims()
	{
		Victims victims = Make<Victims>("Victims");
		victims.textes = Many<Text>("Victims.textes", 3);
		victims.victims = Many("Victims.victims", 12);
		victims.arrows = Buttons("Victims.arrows", 2);
		gates["Victims.GoGame:true"] = () => victims.victims[11].activeInHierarchy;
		gates["Victims.SetMiddle:-1"] = () => On(victims.arrows[0]);
		gates["Victims.SetMiddle:1"] = () => On(victims.arrows[1]);
	}

	static void Level(int level)
	{
		SetBackground background = Make<SetBackground>("background");
		background.gameObject.AddComponent<SpriteRenderer>();
		background.sprites = Blank<Sprite>("SetBackground.sprites", 3);

		GameObject hud = Make("GameHud");
		hud.AddComponent<AudioSource>();
		HudManager manager = hud.AddComponent<HudManager>();
		DamageManager damager = hud.AddComponent<DamageManager>();
		// This reads the boss row for the level: level 0 gives 350 health and attacks from 21 to
		// 29.
		manager.enemyStartingHealth = bosses[level, 0];
		manager.enemyAttack = new Vector2(bosses[level, 1], bosses[level, 2]);
		manager.enemyAttackTimer = 4;
		manager.survivalMode = level == 9;
		manager.sliders = Many<Slider>("HudManager.sliders", 2);
		manager.texts = Many<Text>("HudManager.texts", 4);
		manager.objects = Many("HudManager.objects", 3);
		// Many makes this object off, so it is switched on here to show its skill buttons and
		// cooldowns; objects[0] and objects[2] stay off.
		Transform buttons = manager.objects[1].transform; // the skill buttons, hidden by the pause window
		manager.objects[1].SetActive(true);
		manager.skillButtons = Buttons("HudManager.skillButtons", 5, true, buttons);
		manager.skillSprites = Blank<Sprite>("HudManager.skillSprites", 30);
		// Cooldowns start off. Player.Clips switches each one off again 1 / speed seconds after
		// first seeing it on.
		manager.cooldowns = Many<Animator>("HudManager.cooldowns", 5, false, buttons).Select(a => a.gameObject).ToArray();
		Animator enemy = Make<Animator>("HudManager.anims[1]");
		enemy.gameObject.AddComponent<AudioSource>();
		// Slot 0 is left null; Player.Clips reads only anims[1], for the enemy's Attack trigger.
		manager.anims = new Animator[] { null, enemy };
		manager.sounds = Blank<AudioClip>("HudManager.sounds", 6);
		damager.labels = Many<Text>("DamageManager.labels", 5, false);
		damager.collectables = Buttons("DamageManager.collectables", 2, false).Select(b => b.gameObject).ToArray();
		for (int i = 0; i < 5; i++)
		{
			int slot = i;
			// A skill can be tapped only while its button is pressable and its cooldown is off.
			gates["HudManager.ClickedButton:" + i] = () => On(manager.skillButtons[slot]) && !manager.cooldowns[slot].activeSelf;
		}
		for (int i = 0; i < 2; i++)
		{
			GameObject collectable = damager.collectables[i];
			gates["DamageManager.ClickedCollectable:" + i] = () => collectable.activeInHierarchy;
		}
	}

	static void WinLoose()
	{
		WinLoose results = Make<WinLoose>("WinLoose");
		results.gameObject.AddComponent<AudioSource>();
		results.objects = Many("WinLoose.objects", 10);
		results.texts = Many<Text>("WinLoose.texts", 3);
	}
}
