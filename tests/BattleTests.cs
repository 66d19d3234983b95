/*
 * Runs the god battle through Play sessions: each test writes a save, opens Pop_GodList and clicks
 * a row's GoGodBattle, then reads shown objects, prefs, the scene name and the time scale. Save
 * keys such as Coins and LevelRareHero decide which entry check passes, and waits let the scene
 * change and the fight run.
 */
using Xunit;

public class BattleTests
{
	[Fact]
	public void GodListNeedsGoldAndAnAwakenedHeroToStartTheBattle()
	{
		// Row 1 costs 10000, so 20000 coins pass the gold check and the missing awakened hero
		// alone blocks the start.
		var noHero = new Play("Coins=20000");
		noHero.Type("open Pop_GodList");
		Assert.Contains("CostLabel (0, 0) text=\"10000\"", noHero.Type("show GodRow1"));
		Assert.Contains("CostLabel (0, 0) text=\"30000\"", noHero.Type("show GodRow7"));
		noHero.Type("click GodRow1 GoGodBattle");
		Assert.Contains("Ment_LackHero", noHero.Type("show Ment_LackHero"));
		noHero.Type("wait 2.1");
		Assert.Equal("", noHero.Shown("Ment_LackHero"));

		// 9999 is one coin short of 10000 while an awakened hero is present, so only the gold
		// check fails and the scene stays Village.
		var noGold = new Play("Coins=9999", "LevelRareHero1=1");
		noGold.Type("open Pop_GodList", "click GodRow1 GoGodBattle", "wait 1");
		Assert.Contains("Ment_LackGold", noGold.Type("show Ment_LackGold"));
		Assert.Equal("Village", UnityEngine.Engine.SceneName);
	}

	[Fact]
	public void HeroesAndTheGodWearEachOtherDown()
	{
		var play = new Play("Coins=10000", "LevelRareHero1=1");
		play.Type("open Pop_GodList", "click GodRow1 GoGodBattle", "wait 6");
		Assert.Equal("Battle", UnityEngine.Engine.SceneName);
		// Starting with exactly 10000 coins leaves 0 once row 1's cost is paid.
		Assert.Contains("Coins = 0", play.Prefs());
		// The pattern value=0\.[0-9] means both the god and the hero are below full after six
		// seconds.
		Assert.Matches("GodEnergySlider .* value=0\\.[0-9]", play.Type("show GodEnergySet"));
		Assert.Matches("EnergyBar .* value=0\\.[0-9]", play.Type("show nhero1(Clone)"));
		Assert.Contains("text=\"-50\"", play.Type("show nhero1(Clone)"));
		// A hero dragged near the left edge can still be dragged back.
		play.Type("drag nhero1(Clone) -6.3 -0.62", "drag nhero1(Clone) -3 -0.62");
		Assert.Contains("(-3, -0.62)", play.Shown("nhero1(Clone)"));
		// The blow that empties the god's energy ends the battle.
		play.Type("click GodManager MonsterEnergyReduce 20000");
		Assert.Equal("", play.Shown("GodEnergySet"));
	}

	[Fact]
	public void WinRaisesTheGodLevelAndPaysStonesThenTheVillageComesBack()
	{
		// A level-200 awakened hero wins inside five seconds; the win lifts godMonsterLevel1 to 2
		// and pays 6 stones to a save without Stones.
		var play = new Play("Coins=10000", "LevelRareHero5=200");
		play.Type("open Pop_GodList", "click GodRow1 GoGodBattle", "wait 5");
		Assert.Contains("ResultMent (0, 0) text=\"You Win!\"", play.Type("show BattleResult"));
		Assert.Contains("godMonsterLevel1 = 2", play.Prefs());
		Assert.Contains("Stones = 6", play.Prefs());
		play.Type("wait 6");
		Assert.Equal("Village", UnityEngine.Engine.SceneName);
	}

	[Fact]
	public void LossWhenAllHeroesFallPaysOneToThreeStones()
	{
		var play = new Play("Coins=30000", "LevelRareHero1=1", "ClearHeroLevel=1", "UpgradeLevelHero1=1", "godMonsterLevel10=30");
		play.Type("open Pop_GodList", "click GodRow10 GoGodBattle");
		// The blow that empties a hero's energy fells it.
		for (int i = 0; i < 80; i++) Assert.DoesNotContain("value=-", play.Type("wait 0.1", "show nhero1(Clone)"));
		Assert.Contains("ResultMent (0, 0) text=\"You Lost~\"", play.Type("show BattleResult"));
		Assert.Contains("HeroAmountLabel (0, 0) text=\"0\"", play.Type("show UI"));
		// The trailing newline pins Stones to one digit from 1 to 3, while the god's level stays
		// at the saved 30.
		Assert.Matches("Stones = [1-3]\n", play.Prefs());
		Assert.Contains("godMonsterLevel10 = 30", play.Prefs());
	}

	[Fact]
	public void SpeedUpSpendsASavedCountOrPlaysTheRewardedAd()
	{
		// The saved count of 1 lets the speed-up skip the ad popup, and the speed-up uses that
		// count up.
		var play = new Play("Coins=20000", "LevelRareHero1=1", "speedUpNowNumSaved=1");
		play.Type("open Pop_GodList", "click GodRow1 GoGodBattle", "wait 1");
		string log = play.Type("click BattleStageManager SpeedUpStart");
		Assert.Contains("achievement new achievment4", log);
		Assert.Equal(2f, UnityEngine.Time.timeScale);
		Assert.Contains("SpeedPlayMark", play.Type("show SpeedPlayMark"));
		Assert.Contains("speedUpNowNumSaved = 0", play.Prefs());

		var ad = new Play("Coins=20000", "LevelRareHero1=1");
		// Without a saved count, SpeedUpStart opens AdViewCheckPop at time scale 1;
		// ClickChageSpeedUp then doubles the scale, closes the popup and still leaves the count at
		// 0.
		ad.Type("open Pop_GodList", "click GodRow1 GoGodBattle", "wait 1", "click BattleStageManager SpeedUpStart");
		Assert.Contains("AdViewCheckPop", ad.Type("show AdViewCheckPop"));
		Assert.Equal(1f, UnityEngine.Time.timeScale);
		ad.Type("click BattleStageManager ClickChageSpeedUp");
		Assert.Equal(2f, UnityEngine.Time.timeScale);
		Assert.Equal("", ad.Shown("AdViewCheckPop"));
		Assert.Contains("speedUpNowNumSaved = 0", ad.Prefs());
	}

	[Fact]
	public void BackKeyOpensTheExitPopupAndExitReturnsToTheVillage()
	{
		var play = new Play("Coins=1011000", "Rubys=1500", "LevelRareHero1=1");
		play.Type("open Pop_GodList", "click GodRow1 GoGodBattle", "wait 1");
		// 1011000 minus row 1's 10000 shows as 1,001,000, with separators as on the rubies.
		Assert.Contains("GoldLabel (0, 0) text=\"1,001,000\"", play.Type("show UI"));
		Assert.Contains("RubyLabel (0, 0) text=\"1,500\"", play.Type("show UI"));
		play.Type("key escape");
		Assert.Contains("ExitPopup", play.Type("show ExitPopup"));
		play.Type("click BattleStageManager ExitBattleStage", "wait 0.1");
		Assert.Equal("Village", UnityEngine.Engine.SceneName);
	}
}
