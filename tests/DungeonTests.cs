/*
 * Checks the dungeon run started from NavigationManager.GoDungeon: the floor it starts on, the
 * gold bonus, the heroes it brings, how it ends when the last hero falls, and its speed-up and
 * exit controls.
 */
using Xunit;

public class DungeonTests
{
	[Fact]
	public void DungeonStartsAfterTheBestFloorAndPaysEachFloorBeaten()
	{
		// ClearDungeonStage=4 starts the cover at floor 5, powerup_gold=2 shows 10 added gold, and
		// LevelHero10=3 brings three tier-10 heroes.
		var play = new Play("ClearHeroLevel=10", "UpgradeLevelHero10=1", "LevelHero10=3", "ClearDungeonStage=4", "powerup_gold=2");
		play.Type("click NavigationManager GoDungeon", "wait 0.5");
		Assert.Equal("Dungeon", UnityEngine.Engine.SceneName);
		Assert.Contains("CoverFloorLabel (0, 0) text=\"5\"", play.Type("show Cover"));
		Assert.Contains("AddGoldLabel (0, 0) text=\"10\"", play.Type("show UI"));
		Assert.Equal(3, play.Count("hero10(Clone)"));
		// A hero dragged near the left edge can still be dragged back.
		play.Type("drag hero10(Clone) -6.3 -1", "drag hero10(Clone) -2 -1");
		Assert.Contains("(-2, ", play.Shown("hero10(Clone)"));
		play.Type("wait 10");
		string prefs = play.Prefs();
		// The pattern accepts any saved best floor of 5 or more after ten seconds.
		Assert.Matches("ClearDungeonStage = ([5-9]|[1-9][0-9])\n", prefs);
		Assert.DoesNotContain("Coins = 0\n", prefs);
	}

	[Fact]
	public void LastHeroFallenEndsTheRunWithItsSumsAndTheVillageComesBack()
	{
		// A single level-1 hero sent to floor 301 falls without earning gold.
		var play = new Play("ClearHeroLevel=1", "UpgradeLevelHero1=1", "LevelHero1=1", "ClearDungeonStage=300");
		play.Type("click NavigationManager GoDungeon");
		// Waits one second at a time, for at most 15 seconds, until GameOverPopup is shown.
		for (int i = 0; i < 15 && play.Shown("GameOverPopup") == ""; i++) play.Type("wait 1");
		Assert.Contains("RewardGold (0, 0) text=\"0\"", play.Type("show GameOverPopup"));
		Assert.Contains("mission_dungeonPlay = 1", play.Prefs());
		play.Type("wait 6");
		Assert.Equal("Village", UnityEngine.Engine.SceneName);
	}

	[Fact]
	public void SpeedUpPlaysTheRewardedAdOrRunsInfiniteAndTheBackKeyLeaves()
	{
		var ad = new Play("ClearHeroLevel=10", "UpgradeLevelHero10=1", "LevelHero10=3");
		ad.Type("click NavigationManager GoDungeon", "wait 1", "click DungeonStageManager SpeedUpStart");
		Assert.Contains("AdViewCheckPop", ad.Type("show AdViewCheckPop"));
		ad.Type("click DungeonStageManager ClickChageSpeedUp");
		Assert.Equal(2f, UnityEngine.Time.timeScale);
		Assert.Equal("", ad.Shown("AdViewCheckPop"));
		Assert.Contains("speedUpNowNumSaved = 0", ad.Prefs());
		ad.Type("key escape");
		Assert.Contains("ExitPopup", ad.Type("show ExitPopup"));
		ad.Type("click DungeonStageManager GoVillage", "wait 0.1");
		Assert.Equal("Village", UnityEngine.Engine.SceneName);
		// Leaving through GoVillage puts the time scale back to 1.
		Assert.Equal(1f, UnityEngine.Time.timeScale);

		// speedUpInfinite=1 hides the free speed-up button and lets SpeedUpStartInfinite double
		// the time scale at once.
		var paid = new Play("ClearHeroLevel=10", "UpgradeLevelHero10=1", "LevelHero10=3", "speedUpInfinite=1");
		paid.Type("click NavigationManager GoDungeon", "wait 1");
		Assert.Equal("", paid.Shown("FreeSpeedUpBt"));
		paid.Type("click DungeonStageManager SpeedUpStartInfinite");
		Assert.Contains("SpeedPlayMark", paid.Type("show SpeedPlayMark"));
		Assert.Equal(2f, UnityEngine.Time.timeScale);
	}
}
