using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, from a save folder of the test's own, and reads the screen and the save.
public static class Game
{
	// a first launch, or one from the save given
	public static void Launch(int[] stat = null, int[] gold = null, int[] option = null, int[] skill = null)
	{
		// A new folder for each launch keeps saves from leaking between tests.
		string folder = Path.Combine(Path.GetTempPath(), "beast-tests", Guid.NewGuid().ToString());
		Application.persistentDataPath = folder;
		// Without stats no save is written, and the game then takes this as a first launch.
		if (stat != null)
		{
			ES2.Save(stat, "beastStat");
			ES2.Save(gold ?? new int[2], "beastGold");
			ES2.Save(option ?? new[] { 0, 0, 1 }, "beastOption");
			ES2.Save(skill ?? new int[25], "beastSkill");
			ES2.Save(new int[12], "beastArchi");
		}
		Player.Start(folder);
	}

	// the stats given, with the skills equipped at first
	public static int[] Stats(int damage = 1, int health = 1, int critical = 0, int dodge = 0, int drop = 0)
	{
		// Entries 0-4 are stat levels; entries 5-9 are the equipped skill numbers.
		return new[] { damage, health, critical, dodge, drop, 1, 5, 9, 13, 26 };
	}

	public static void Shop(int gold, int gems = 0, int[] stat = null, int[] skill = null)
	{
		Launch(stat ?? Stats(), new[] { gold, gems }, null, skill);
		Do("Main.LoadShop", "load:3Shop");
	}

	public static void LevelSelect(int[] option, int[] stat = null)
	{
		Launch(stat ?? Stats(), null, option);
		Do("Main.LoadShop", "load:3Shop", "Shop.LoadLevel:4Victims");
	}

	// into a fight through the level select
	public static void Fight(int level, int[] stat, int unlocked = -1)
	{
		// Max keeps the newest unlocked level at or above the one played; -1 means the played one.
		LevelSelect(new[] { Math.Max(level, unlocked), level, 1 }, stat);
		Do("Victims.GoGame:true");
		Assert.Equal("Level" + level, Player.Scene);
	}

	public static void Do(params string[] steps)
	{
		foreach (string step in steps)
			Player.Step(step);
	}

	public static string Text(string name) { return Player.Get<Text>(name).text; }
	public static bool On(string name) { return Player.Get<Transform>(name).gameObject.activeSelf; }
	public static int[] Saved(string key) { return ES2.LoadArray<int>(key); }

	// HudManager.texts: 0 the hero's health, 1 the enemy's
	public static int Health(int who) { return int.Parse(Text("HudManager.texts[" + who + "]").Split('/')[0]); }
}
