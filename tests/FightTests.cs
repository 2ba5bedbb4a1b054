/*
 * Drives fights through the level select with Game's helpers, then reads health texts, floating
 * labels, drops, pause windows and the save after each step. Each Game.Fight starts from a new
 * save folder, while InterstitialAd.shown is static and carries over between tests. Player.Clips
 * plays the attack clip events every frame, so a tapped attack lands in the frame of the tap.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
	[Fact]
	public void LevelSelectShowsTheBossesAndLocksTheNewer()
	{
		// The option array holds the newest unlocked level, the selected level and the sound flag,
		// in the order Game.Fight builds it.
		Game.LevelSelect(new[] { 1, 0, 1 });
		Assert.Equal("IRON MANTIS", Game.Text("Victims.textes[0]"));
		Assert.False(Player.Get<Button>("Victims.arrows[0]").interactable);
		// Each SetMiddle step moves the selection and runs one frame. Forward twice and back once
		// leaves level 1 chosen, and GoGame saves that as option[1].
		Game.Do("Victims.SetMiddle:1");
		Assert.Equal(new[] { "CROOK BACK", "700", "38-52" }, Enumerable.Range(0, 3).Select(i => Game.Text("Victims.textes[" + i + "]")));
		Assert.True(Game.On("Victims.victims[11]"));
		Game.Do("Victims.SetMiddle:1");
		Assert.True(Game.On("Victims.victims[9]"));
		Assert.False(Game.On("Victims.victims[11]"));
		Game.Do("Victims.SetMiddle:-1", "Victims.GoGame:true");
		Assert.Equal("Level1", Player.Scene);
		Assert.Equal(1, Game.Saved("beastOption")[1]);
	}

	[Fact]
	public void LevelSelectFromSurvivalShowsTheLastBoss()
	{
		Game.LevelSelect(new[] { 10, 9, 1 });
		Assert.Equal("AZHTRON", Game.Text("Victims.textes[0]"));
		Assert.False(Player.Get<Button>("Victims.arrows[1]").interactable);
		Game.Do("esc");
		Assert.Equal("3Shop", Player.Scene);
	}

	[Fact]
	public void TheHeroAndTheEnemyHitEachOther()
	{
		// Level 0 starts the hero at 300 and the enemy at 350, as the health texts show.
		Game.Fight(0, Game.Stats());
		Assert.NotNull(Player.Get<SpriteRenderer>("background").sprite);
		Assert.Equal("300/300", Game.Text("HudManager.texts[0]"));
		Assert.Same(Player.Active<HudManager>().skillSprites[4], Player.Get<Button>("HudManager.skillButtons[1]").image.sprite);
		// With speed 1/3.5, Player.Clips switches this cooldown off 1/speed = 3.5 s after it comes
		// on.
		Assert.Equal(1 / 3.5f, Player.Get<Animator>("HudManager.cooldowns[0]").speed, 4);
		Game.Do("HudManager.ClickedButton:0");
		// The hit is read back from the enemy's text. The bounds truncate 13*2.2 = 28.6 to 28, and
		// 25*2.2 = 55 stays 55.
		int hit = 350 - Game.Health(1);
		Assert.InRange(hit, (int)(13 * 2.2f), (int)(25 * 2.2f));
		Assert.Equal("-" + hit, Game.Text("DamageManager.labels[0]"));
		// wait:5 runs round(5/0.1) = 50 frames. The hero's loss must fall between 21 and
		// (int)(29*1.5) = 43.
		Game.Do("wait:5");
		Assert.InRange(300 - Game.Health(0), 21, (int)(29 * 1.5f));
	}

	[Fact]
	public void CertainCriticalsHitHalfAgainAndCertainDodgesKeepTheHealth()
	{
		Game.Fight(1, Game.Stats(critical: 25, dodge: 34));
		Game.Do("HudManager.ClickedButton:0", "wait:5");
		// Level 1's enemy starts at 700. The bounds are (int)42.9 = 42 and (int)82.5 = 82.
		Assert.InRange(700 - Game.Health(1), (int)(13 * 2.2f * 1.5f), (int)(25 * 2.2f * 1.5f));
		// Labels are taken in turn from 0, so the hit used labels[0] and the dodged enemy attack
		// used labels[1].
		Assert.StartsWith("CRITICAL", Game.Text("DamageManager.labels[0]"));
		Assert.Equal(300, Game.Health(0));
		Assert.Equal("DODGE", Game.Text("DamageManager.labels[1]"));
	}

	/// <summary>
	/// Switches the coin (0) or gem (1) on by hand, so the tap does not depend on the fight having
	/// dropped one.
	/// </summary>
	static void Drop(int collectable)
	{
		Player.Get<Transform>("DamageManager.collectables[" + collectable + "]").gameObject.SetActive(true);
		Game.Do("DamageManager.ClickedCollectable:" + collectable);
	}

	[Fact]
	public void DropsAddGoldAndHealUpToFullHealth()
	{
		Game.Fight(0, Game.Stats(drop: 25));
		Game.Do("HudManager.ClickedButton:0");
		Assert.True(Game.On("DamageManager.collectables[0]") || Game.On("DamageManager.collectables[1]"));
		Drop(0);
		Assert.Equal("$1", Game.Text("HudManager.texts[2]"));
		Assert.Equal(1, Game.Saved("beastGold")[0]);
		Game.Do("wait:5");
		// Each gem must heal 15 to 29 but never past 300. The loop stops once health is full or
		// after five gems.
		for (int i = 0; i < 5 && Game.Health(0) < 300; i++)
		{
			int before = Game.Health(0);
			Drop(1);
			Assert.InRange(Game.Health(0), Math.Min(300, before + 15), Math.Min(300, before + 29));
		}
		Drop(1);
		Assert.Equal(300, Game.Health(0));
		// A gem at full health adds nothing, so one of the first five labels reads "+0".
		Assert.Contains(Enumerable.Range(0, 5), i => Game.Text("DamageManager.labels[" + i + "]") == "+0");
	}

	[Fact]
	public void AWinUnlocksTheNextLevelOnlyFromTheNewest()
	{
		Game.Fight(0, Game.Stats(damage: 30));
		// 2.8 s is 28 frames. By then the enemy is dead and option[0] is already raised, but the
		// scene has not changed yet; 0.3 s more reaches WinLoose.
		Game.Do("HudManager.ClickedButton:0", "wait:2.8");
		Assert.Equal("0/350", Game.Text("HudManager.texts[1]"));
		Assert.Equal(1, Game.Saved("beastOption")[0]);
		Assert.Equal("Level0", Player.Scene);
		Game.Do("wait:0.3");
		Assert.Equal("WinLoose", Player.Scene);

		// Three levels are unlocked while level 0 is fought, so the win must leave option[0] at 3
		// rather than raise it.
		Game.Fight(0, Game.Stats(damage: 30), 3);
		Game.Do("HudManager.ClickedButton:0");
		Assert.Equal(3, Game.Saved("beastOption")[0]);
	}

	[Fact]
	public void TheHeroAttacksAgainOnceTheAttackEnds()
	{
		Game.Fight(1, Game.Stats());
		// Clips calls EndAttack in the same frame as Damage, so a second tap one frame later
		// starts a new attack.
		Game.Do("HudManager.ClickedButton:0");
		int first = Game.Health(1);
		Game.Do("HudManager.ClickedButton:1");
		Assert.True(Game.Health(1) < first);
	}

	[Fact]
	public void PauseStopsTheFightAndTheMenuLeavesIt()
	{
		Game.Fight(0, Game.Stats());
		// While paused, Time.timeScale is 0. Engine.Frame then adds no time and Clips returns
		// early, so 100 frames leave the hero's health untouched.
		Game.Do("esc", "wait:10");
		Assert.True(Game.On("HudManager.objects[0]"));
		Assert.False(Game.On("HudManager.objects[1]"));
		Assert.Equal(300, Game.Health(0));
		Game.Do("esc", "wait:5");
		Assert.True(Game.Health(0) < 300);
		// RestartLevel puts the hero back at 300, and the next tap hits the new enemy.
		Game.Do("HudManager.OpenUrl", "HudManager.RestartLevel", "HudManager.ClickedButton:0");
		Assert.Contains("OpenURL market://search?q=pub:Elrerex", Player.logged);
		Assert.Equal(300, Game.Health(0));
		Assert.True(Game.Health(1) < 350);
		Game.Do("esc", "HudManager.GoShop");
		Assert.Equal("3Shop", Player.Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AWonFightPaysGoldAndGems()
	{
		Game.Fight(0, Game.Stats(damage: 30));
		// 3.2 s covers the kill and the switch to WinLoose. Level 0 is expected to pay 2 gold and
		// 1 gem, saved as beastGold {gold, gems}.
		Game.Do("HudManager.ClickedButton:0", "wait:3.2");
		Assert.Equal("2", Game.Text("WinLoose.texts[0]"));
		Assert.Equal("+1", Game.Text("WinLoose.texts[2]"));
		Assert.Equal(new[] { 2, 1 }, Game.Saved("beastGold"));
		Assert.True(Game.On("WinLoose.objects[7]"));
		Assert.False(Game.On("WinLoose.objects[4]"));
		Game.Do("WinLoose.GoLevel:1");
		Assert.Equal("Level1", Player.Scene);
		Assert.Equal(1, Game.Saved("beastOption")[1]);
	}

	[Fact]
	public void ALostFightPaysGoldOnly()
	{
		// With health stat 0 the hero falls within 140 frames. A loss pays 7 gold and no gems,
		// leaves option[0] at 8, and GoLevel:0 replays Level8.
		Game.Fight(8, Game.Stats(health: 0));
		Game.Do("wait:14");
		Assert.Equal("WinLoose", Player.Scene);
		Assert.Equal("7", Game.Text("WinLoose.texts[0]"));
		Assert.Equal(new[] { 7, 0 }, Game.Saved("beastGold"));
		Assert.Equal(8, Game.Saved("beastOption")[0]);
		Assert.True(Game.On("WinLoose.objects[4]"));
		Assert.False(Game.On("WinLoose.objects[7]"));
		Game.Do("WinLoose.GoLevel:0");
		Assert.Equal("Level8", Player.Scene);
	}

	[Fact]
	public void EveryThirdCountedPlayShowsAnInterstitial()
	{
		// The static counter survives earlier tests, so only its increase is checked.
		int shown = InterstitialAd.shown;
		Game.Launch(Game.Stats(), null, new[] { 1, 0, 1 });
		Game.Do("Main.LoadShop", "load:3Shop", "esc");
		Assert.Equal(shown, InterstitialAd.shown);
		Game.Do("Main.LoadShop", "esc");
		Assert.Equal(shown + 1, InterstitialAd.shown);
	}
}
