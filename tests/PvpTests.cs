/*
 * Exercises PvP against the GameServer reached through the proxy that Play sets up: entry checks
 * in PvpLauncher, seat changes in PvpManager, the sync that fills the popup and picks an opponent,
 * a battle, and auto-play. Most tests put a new GameServer in Play.Server and sign players in with
 * Play.As, so alice is already on the server when bob syncs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PvpTests
{
	/// <summary>A save with ten hero tiers and that many awakened heroes.</summary>
	static string[] Team(int awakened, params string[] more)
	{
		// Ten tiers unlocked at level 1 and three RandomRareHero keys; LevelRareHero1 up to the
		// given count is set to 1, and any extra keys are appended last.
		var save = new List<string> { "ClearHeroLevel=10", "RandomRareHero1=1", "RandomRareHero2=2", "RandomRareHero3=3" };
		for (int i = 1; i <= 10; i++) save.Add("UpgradeLevelHero" + i + "=1");
		for (int i = 1; i <= awakened; i++) save.Add("LevelRareHero" + i + "=1");
		return save.Concat(more).ToArray();
	}

	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	[Fact]
	public void EntryNeedsFiveTiersAndFiveAwakenedHeroesAndSyncs()
	{
		Play.Server = new GameServer();
		// Four awakened heroes are one short, so the condition popup opens and Pop_Pvp does not.
		var few = Play.As("few", Team(4));
		few.Type("click PvpLauncher HeroCountCheck");
		Assert.Contains("Pop_PvpCondition", few.Type("show Pop_PvpCondition"));
		Assert.Equal("", few.Shown("Pop_Pvp"));

		var full = Play.As("full", Team(5));
		full.Type("click PvpLauncher HeroCountCheck", "wait 0.1");
		Assert.Contains("NickNameLabel (0, 0) text=\"full\"", full.Type("show Pop_Pvp"));
		full.Type("click PvpManager PvpPlayButton", "wait 0.1");
		Assert.Equal("Village", Engine.SceneName);
	}

	[Fact]
	public void ASeatChangedThroughTheMemberListIsSavedWithItsStats()
	{
		var play = Play.As("team", Team(5));
		play.Type("click PvpLauncher HeroCountCheck", "click PvpManager OpenMemberList 3");
		Assert.Equal(5, play.Count("MemberBasic"));
		Assert.Contains("HeroSprite (0, 0) sprite=hero7", play.Type("show MemberBasic2"));
		play.Type("click MemberBasic2 MemberChageAction");
		Assert.Contains("pvpHeroSit3 = 7", play.Prefs());
		Assert.Contains("Seat3 (0, 0) sprite=hero7", play.Type("show PvpMain"));
		var team = Find<PvpManager>("PvpManager");
		// The arrays are zero-based: seat 3 is index 2 and hero 7 is index 6, and index 5 holds
		// awakened hero 1's energy.
		Assert.Equal(HeroInfoManager.Instance.heroAttackNum[6], team.heroAttackNum[2]);
		Assert.Equal(HeroInfoManager.Instance.rareHeroEnergyNum[0], team.heroEnergyNum[5]);
		// Seats start as tiers 1 to 5; putting tier 7 in seat 3 frees tier 3, leaving 3, 6, 8, 9
		// and 10 unseated.
		Assert.Equal(new[] { 3, 6, 8, 9, 10 }, team.remainBasicHeroMemberNum);
	}

	[Fact]
	public void TheSyncFillsThePopupSetsAnOpponentAndPaysTheReward()
	{
		// Both devices write decimals with a comma.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The culture is set before any player starts and is restored in finally, so later tests
		// run with their own culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Play.Server = new GameServer();
			Play.As("alice", Team(5, "ClearDungeonStage=20"));
			var bob = Play.As("bob", Team(5, "ClearDungeonStage=18"));
			// The reward queued for bob before he syncs shows up as 30 rubies and 2 stones in his
			// prefs.
			Play.Server.Reward("bob", 30, 2);
			bob.Type("click PvpLauncher HeroCountCheck", "wait 0.1");
			string main = bob.Type("show PvpMain");
			Assert.Contains("NickNameLabel (0, 0) text=\"bob\"", main);
			Assert.Contains("TicketLabel (0, 0) text=\"5\"", main);
			Assert.Contains("FireLabel (0, 0) text=\"3\"", main);
			Assert.Contains("MyRankingLabel (0, 0) text=\"1\"", main);
			Assert.Equal("alice", HeroInfoManager.Instance.pvpNickNameOpp);
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 1, 2, 3, 4, 5 }, HeroInfoManager.Instance.pvpOpponentHeroMemberNum);
			Assert.Equal(0.995f, HeroInfoManager.Instance.pvpOpponentHeroSpeedNum[0]);
			Assert.Equal(1, HeroInfoManager.Instance.pvpRankingOpp);
			Assert.Equal(new[] { "alice;0", "bob;0" }, Find<PvpServerManager>("PvpServerManager").rankerInfo);
			Assert.Contains("Rubys = 30", bob.Prefs());
			Assert.Contains("Stones = 2", bob.Prefs());
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void TheDragonHitsEveryOpponentAndAWinIsReportedAtTheNextSync()
	{
		Play.Server = new GameServer();
		Play.As("alice", Team(5));
		var bob = Play.As("bob", Team(5, "SpecialPack4=1"));
		bob.Type("click PvpManager PvpPlayButton", "wait 0.1", "click PvpBattleManager DragonButton", "wait 1.5");
		// Each fire takes 5000 or more, beyond what alice's heroes have, and fells them at once.
		Assert.DoesNotContain(bob.Type("show").Split('\n'), l => Regex.IsMatch(l, @"^\s*EnergyBar \(\d"));
		// One dragon use drops the fire count from the 3 that a fresh sync shows to 2.
		Assert.Contains("FireCountLabel (0, 0) text=\"2\"", bob.Type("show FireCountLabel"));
		Assert.Contains("ResultLabel (0, 0) text=\"win\"", bob.Type("show PvpResult"));
		bob.Type("wait 3.1", "click PvpLauncher HeroCountCheck", "wait 0.1");
		string main = bob.Type("show PvpMain");
		// After 3.1 seconds and a new sync, the win shows as a score of 20.
		Assert.Contains("ScoreLabel (0, 0) text=\"20\"", main);
		Assert.Contains("FireLabel (0, 0) text=\"2\"", main);
	}

	[Fact]
	public void AutoPlaySpendsATicketForEachBattleUntilNoneIsLeft()
	{
		Play.Server = new GameServer();
		Play.As("alice", Team(5));
		var bob = Play.As("bob", Team(5));
		bob.Type("click PvpLauncher HeroCountCheck", "wait 0.1", "click PvpManager AutoPlayButton", "wait 0.1");
		Assert.Equal("PvpBattle", Engine.SceneName);
		for (int i = 0; i < 600 && HeroInfoManager.Instance.pvpAutoPlay == "on"; i++) bob.Type("wait 1");
		Assert.Equal("Village", Engine.SceneName);
		bob.Type("click PvpLauncher HeroCountCheck", "wait 0.1");
		// All five tickets that a new player syncs with are spent, and the auto-play button is
		// hidden.
		Assert.Contains("TicketLabel (0, 0) text=\"0\"", bob.Type("show PvpMain"));
		Assert.Equal("", bob.Shown("AutoPlayBt"));
	}

	[Fact]
	public void TheServerPopupShowsRestoreOnlyWhenSignedIn()
	{
		var signedIn = new Play();
		signedIn.Type("open Pop_Server");
		Assert.Contains("RestoreBt", signedIn.Type("show Pop_Server"));

		// SIGNED_IN=no signs the next Play out; the variable is cleared in finally so later
		// players start signed in.
		Environment.SetEnvironmentVariable("SIGNED_IN", "no");
		try
		{
			var signedOut = new Play();
			signedOut.Type("open Pop_Server");
			Assert.DoesNotContain("RestoreBt", signedOut.Type("show Pop_Server"));
		}
		finally { Environment.SetEnvironmentVariable("SIGNED_IN", null); }
	}
}
