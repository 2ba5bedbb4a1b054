/*
 * Checks the main menu, each time from a new save folder: the save written on first launch, the
 * effect of a loaded save, sound toggling in the menu and in a fight, the intro, survival, and the
 * exit window.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstLaunchWritesTheSave()
	{
		Game.Launch();
		// First launch writes every stat as 1 plus the equipped skills 1, 5, 9, 13 and 26, the
		// same tail that Game.Stats uses.
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 5, 9, 13, 26 }, Game.Saved("beastStat"));
		Assert.Equal(new[] { 0, 0 }, Game.Saved("beastGold"));
		Assert.Equal(new[] { 0, 0, 1 }, Game.Saved("beastOption"));
		Assert.Equal(new int[25], Game.Saved("beastSkill"));
		Assert.Equal(new int[12], Game.Saved("beastArchi"));
		Assert.Equal(1, AudioListener.volume);
		Assert.False(Player.Get<Button>("Main.survivalButton").interactable);
		// No play is counted on a first launch.
		Assert.DoesNotContain(Player.logged, line => line.StartsWith("plays"));
	}

	[Fact]
	public void LaterLaunchReadsTheSaveAndCountsAPlay()
	{
		// option[2] at 0 mutes the sound, and option[0] at 9 makes survival pressable.
		Game.Launch(Game.Stats(), null, new[] { 9, 0, 0 });
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Game.On("Main.objects[0]"));
		Assert.True(Player.Get<Button>("Main.survivalButton").interactable);
		Assert.Contains("plays: 1", Player.logged);
	}

	[Fact]
	public void SoundTogglesInTheMenuAndTheFight()
	{
		Game.Launch();
		Game.Do("Main.ChangeSound");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, Game.Saved("beastOption")[2]);
		Assert.True(Game.On("Main.objects[0]"));
		Game.Do("Main.LoadShop", "load:3Shop", "Shop.LoadLevel:4Victims", "Victims.GoGame:true");
		Assert.True(Game.On("HudManager.objects[2]"));
		Game.Do("HudManager.ChangeSound");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, Game.Saved("beastOption")[2]);
		Assert.False(Game.On("HudManager.objects[2]"));
	}

	[Fact]
	public void PlayShowsTheIntroOncePerRun()
	{
		Game.Launch();
		Game.Do("Main.LoadShop");
		Assert.Equal("2Intro", Player.Scene);
		// esc leaves 3Shop for 1Main. In the same run, LoadShop then skips the intro.
		Game.Do("load:3Shop", "esc", "Main.LoadShop");
		Assert.Equal("3Shop", Player.Scene);
	}

	[Fact]
	public void SurvivalLoadsLevel9()
	{
		Game.Launch(Game.Stats(), null, new[] { 9, 2, 1 });
		Game.Do("Main.LoadSurvival");
		Assert.Equal("Level9", Player.Scene);
		// Survival copies the newest level, 9, into the selected slot option[1].
		Assert.Equal(new[] { 9, 9, 1 }, Game.Saved("beastOption"));
	}

	[Fact]
	public void EscapeOpensTheExitWindowAndExitQuits()
	{
		Game.Launch();
		Game.Do("esc");
		Assert.True(Game.On("Main.objects[1]"));
		Game.Do("esc");
		Assert.False(Game.On("Main.objects[1]"));
		// Tap splits only at the first colon, so the URL keeps its own colon and is passed whole
		// as the argument.
		Game.Do("Main.OpenUrl:market://details?id=x", "Main.ExitGame");
		Assert.Contains("OpenURL market://details?id=x", Player.logged);
		// Engine.quit also ends Player.Run's frame loop.
		Assert.True(Engine.quit);
	}
}
