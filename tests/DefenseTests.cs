/*
 * Covers the village boss defense: the ten-minute timer that brings a boss, bosses called with
 * rubies from Pop_BossList, and what a kill or a walk-out leaves in the prefs, the music and
 * HeroInfoManager's monsterDefenseMode.
 */
using Xunit;

public class DefenseTests
{
	/// <summary>
	/// Name of the clip the music source is playing.
	/// </summary>
	static string Music() { return SoundManager.Instance.musicSource.clip.name; }

	[Fact]
	public void TimerCountsTenMinutesResumesAfterARestartAndThenABossWalksIn()
	{
		var play = new Play();
		play.Type("wait 5");
		Assert.Contains("text=\"09:55\"", play.Shown("BossTimeLabel"));
		// Relaunching the host on the same save folder continues the countdown instead of
		// restarting it at 10:00.
		play.Host.Launch();
		play.Type("wait 4");
		Assert.Contains("text=\"09:52\"", play.Shown("BossTimeLabel"));
		Assert.Equal("villageBgm", Music());
		// When the timer runs out, a boss walks in, the music switches, the open Pop_Defense
		// closes and defense mode turns on.
		play.Type("open Pop_Defense", "wait 600");
		Assert.Contains("[boss]", play.Shown("boss1(Clone)"));
		Assert.Equal("bossDefenseBgm", Music());
		Assert.Equal("", play.Shown("Pop_Defense"));
		Assert.True(HeroInfoManager.Instance.monsterDefenseMode);
	}

	[Fact]
	public void HeroesKillACalledBossForItsRewardAndTheTimerStartsAgain()
	{
		// Eight heroes with boots hit faster than the death clip lasts; the clip still completes once.
		var play = new Play("ClearHeroLevel=20", "UpgradeLevelHero20=100", "LevelHero20=8", "powerup_boot=20", "Rubys=10", "bossCallTimeNow=100");
		play.Type("open Pop_BossList", "click BossRow1 RequestBossCallByRuby", "close Pop_BossList", "wait 1");
		string log = play.Type("wait 10");
		Assert.Contains("score new leaderboard3 1", log);
		Assert.Equal("", play.Shown("boss1(Clone)"));
		string prefs = play.Prefs();
		// Calling boss 1 costs 5 rubies, as the walk-out test shows, so 10 drops to 5 and the kill
		// adds 20, ending at 25.
		Assert.Contains("Rubys = 25", prefs);
		Assert.Contains("Stones = 1", prefs);
		Assert.Contains("bossKill1 = 1", prefs);
		Assert.Contains("bossClear = 1", prefs);
		Assert.Equal("villageBgm", Music());
		Assert.False(HeroInfoManager.Instance.monsterDefenseMode);

		play.Type("open Pop_BossList", "click BossRow1 RequestBossCallByRuby", "close Pop_BossList", "wait 10");
		Assert.Contains("Coins = 1000", play.Prefs());
		Assert.Contains("bossKill1 = 2", play.Prefs());
	}

	[Fact]
	public void ABossLeftAloneWalksOutWithNoReward()
	{
		var play = new Play("Rubys=5", "guardian_1=25", "ClearHeroLevel=1", "UpgradeLevelHero1=1", "LevelHero1=1");
		// After 29 seconds the boss keeps 0.9 of its energy with a -12 hit shown; two seconds
		// later it is gone with no kill saved, its 5-ruby cost spent and the timer back at 09:59.
		play.Type("open Pop_BossList", "click BossRow1 RequestBossCallByRuby", "close Pop_BossList", "wait 29");
		Assert.Contains("[boss]", play.Shown("boss1(Clone)"));
		Assert.Matches("EnergyBar .* value=0\\.9", play.Type("show boss1(Clone)"));
		Assert.Contains("text=\"-12\"", play.Type("show boss1(Clone)"));
		play.Type("wait 2");
		Assert.Equal("", play.Shown("boss1(Clone)"));
		Assert.DoesNotContain("bossKill1", play.Prefs());
		Assert.Contains("Rubys = 0", play.Prefs());
		Assert.Contains("text=\"09:59\"", play.Shown("BossTimeLabel"));

		// Felled just before its walk ends, the boss is cleared once, so one boss comes next.
		var late = new Play("Rubys=5", "guardian_1=25");
		late.Type("open Pop_BossList", "click BossRow1 RequestBossCallByRuby", "close Pop_BossList", "wait 29.6");
		late.Type("click boss1(Clone) BossDamage 5000", "wait 601");
		Assert.Equal(1, late.Count("boss1(Clone) [boss]"));
	}

	[Fact]
	public void BossListShowsUnlockedBossesAndCallsOnlyWithRubiesAndOutsideADefense()
	{
		// bossClear=5 unlocks rows 1 to 6 and grays row 7 with no call button; 4 rubies are short
		// of row 1's 5, so no boss comes.
		var play = new Play("Rubys=4", "bossClear=5");
		play.Type("open Pop_BossList");
		Assert.Contains("sprite=boss6", play.Type("show BossRow6"));
		Assert.Contains("CostLabel (0, 0) text=\"10\"", play.Type("show BossRow6"));
		Assert.Contains("sprite=boss_gray7", play.Type("show BossRow7"));
		Assert.DoesNotContain("CallBt", play.Type("show BossRow7"));
		play.Type("click BossRow1 RequestBossCallByRuby", "wait 1");
		Assert.Equal("", play.Shown("boss1(Clone)"));

		// bossCallTimeNow=599 plus the waits passes the ten-minute mark, so a defense is under way
		// and the call buttons are hidden.
		var defending = new Play("bossCallTimeNow=599");
		defending.Type("wait 2", "open Pop_BossList");
		Assert.DoesNotContain("CallBt", defending.Type("show BossRow1"));
	}
}
