/*
 * Checks the shop, each time from a save holding the gold, gems, stats and skills given: stat and
 * skill purchases through the confirm window, the price checks, dragging skills in and out of the
 * equipped slots, achievement payouts and the save written on leaving.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	[Fact]
	public void BuyingAStatTakesItsPrice()
	{
		Game.Shop(100);
		Game.Do("Shop.UpgradeStat:0");
		Assert.True(Game.On("Shop.windows[4]"));
		// Stat level 1 costs 20 and is shown before confirming. After confirming, the next level
		// costs $40 and the slider shows level 2.
		Assert.Equal("20", Game.Text("Shop.notificationTexts[1]"));
		Game.Do("Shop.ConfirmNotification");
		Assert.Equal(2, Game.Saved("beastStat")[0]);
		Assert.Equal(80, Game.Saved("beastGold")[0]);
		Assert.Equal("$80", Game.Text("Shop.notificationTexts[2]"));
		Assert.Equal("$40", Game.Text("Shop.statPrices[0]"));
		Assert.Equal(2, Player.Get<Slider>("Shop.statSliders[0]").value);
		// Closing instead of confirming buys nothing.
		Game.Do("Shop.UpgradeStat:1", "Shop.CloseNotification");
		Assert.False(Game.On("Shop.windows[4]"));
		Assert.Equal(80, Game.Saved("beastGold")[0]);
	}

	[Fact]
	public void StatButtonsShowWhenTheGoldSufficesAndMaxAtSeven()
	{
		// Stat 0 is at level 7 and shows MAX with no button. With 20 gold, $15 keeps stat 2's
		// button on and $25 hides stat 4's.
		Game.Shop(20, 0, new[] { 7, 1, 1, 1, 1, 1, 5, 9, 13, 26 });
		Assert.Equal("MAX", Game.Text("Shop.statPrices[0]"));
		Assert.False(Game.On("Shop.statButtons[0]"));
		Assert.True(Game.On("Shop.statButtons[1]"));
		Assert.Equal("$15", Game.Text("Shop.statPrices[2]"));
		Assert.Equal("$25", Game.Text("Shop.statPrices[4]"));
		Assert.False(Game.On("Shop.statButtons[4]"));
	}

	[Fact]
	public void BuyingSkillsTakesGoldOrGems()
	{
		int[] skill = new int[25];
		// A skill already owned has its lock off when its window opens.
		skill[3] = 1;
		Game.Shop(100, 100, null, skill);
		Game.Do("Shop.OpenWindow:1");
		Assert.True(Game.On("Shop.windows[1]"));
		Assert.False(Game.On("Shop.windows[0]"));
		Assert.False(Game.On("Shop.locks[3]"));
		Game.Do("Shop.UpgradeSkill:0", "Shop.ConfirmNotification");
		Assert.False(Game.On("Shop.locks[0]"));
		Assert.Equal(1, Game.Saved("beastSkill")[0]);
		Assert.Equal(new[] { 60, 100 }, Game.Saved("beastGold"));
		// Skill 16 opens windows[6] instead and is paid in gems: 100 - 75 = 25.
		Game.Do("Shop.OpenWindow:3", "Shop.UpgradeSkill:16");
		Assert.True(Game.On("Shop.windows[6]"));
		Game.Do("Shop.ConfirmNotification");
		Assert.Equal(new[] { 60, 25 }, Game.Saved("beastGold"));
		Assert.Equal(1, Game.Saved("beastSkill")[16]);
	}

	[Fact]
	public void ConfirmIsOffWhenTheGoldIsShort()
	{
		Game.Shop(99);
		Game.Do("Shop.OpenWindow:1", "Shop.UpgradeSkill:1", "Shop.ConfirmNotification");
		// With 99 gold, skill 1's price is out of reach: confirm is not pressable and nothing is
		// saved.
		Assert.False(Player.Get<Button>("Shop.notiButton").interactable);
		Assert.Equal(99, Game.Saved("beastGold")[0]);
		Assert.Equal(0, Game.Saved("beastSkill")[1]);
	}

	[Fact]
	public void DraggingEquipsTheNearestFreeSlotOrGoesBack()
	{
		Game.Shop(0);
		RectTransform katana = Player.Get<RectTransform>("ShopSkills.allDrags[0]");
		Assert.Equal(Player.Get<RectTransform>("ShopSkills.skillImages[0]").anchoredPosition, katana.anchoredPosition);
		// The drag step drops the icon at (10, -10), off every slot, so skill 1 goes back to its
		// place in skillGrid.
		Game.Do("drag:1:off");
		Assert.Equal(new Vector2(-450, 200), katana.anchoredPosition);
		Assert.Equal("skillGrid", katana.parent.name);
		Game.Do("drag:26:off", "drag:2:4");
		Assert.Contains("Katana lv.2", Game.Text("ShopSkills.specsText"));
		Assert.Equal(Player.Get<RectTransform>("ShopSkills.skillImages[4]").anchoredPosition, Player.Get<RectTransform>("ShopSkills.allDrags[1]").anchoredPosition);
		// beastStat[5..9] hold the equipped slots' skill numbers, with 0 for an empty slot.
		// Unequipping 1 and 26 frees slots 0 and 4, and skill 2 dropped on slot 4 lands there.
		Assert.Equal(new[] { 0, 5, 9, 13, 2 }, Player.Active<Shop>().beastStat.Skip(5));
	}

	[Fact]
	public void AchievementsPayOnce()
	{
		Game.Shop(0);
		// The second ClickGet pays nothing, so gold stays 10.
		Game.Do("Shop.OpenWindow:7", "Shop.ClickGet:0", "Shop.ClickGet:0");
		Assert.Contains("OpenURL market://search?q=Elrerex,Game0", Player.logged);
		Assert.True(Game.On("Shop.archiDone[0]"));
		Assert.Equal(10, Game.Saved("beastGold")[0]);
		// An install is noticed within a second of frames and pays 25 more, but only once.
		Game.Do("install:com.elrerex.game3", "wait:1");
		Assert.Equal(35, Game.Saved("beastGold")[0]);
		Assert.True(Game.On("Shop.archiDone[3]"));
		Game.Do("wait:2");
		Assert.Equal(35, Game.Saved("beastGold")[0]);
		// With the achievements window closed, a later install pays nothing.
		Game.Do("esc", "install:com.elrerex.game4", "wait:2");
		Assert.False(Game.On("Shop.windows[7]"));
		Assert.Equal("3Shop", Player.Scene);
		Assert.Equal(35, Game.Saved("beastGold")[0]);
	}

	[Fact]
	public void LeavingTheShopSavesTheStats()
	{
		Game.Shop(0);
		Game.Do("drag:1:off", "Shop.LoadLevel:4Victims");
		Assert.Equal("4Victims", Player.Scene);
		Assert.Equal(0, Game.Saved("beastStat")[5]);
		// Returning to 3Shop and leaving for 1Main saves too, this time for skill 5's slot, index
		// 6.
		Game.Do("esc", "drag:5:off", "esc");
		Assert.Equal("1Main", Player.Scene);
		Assert.Equal(0, Game.Saved("beastStat")[6]);
	}
}
