/*
 * Covers village play: summoning and merging heroes, the shop, level-up, power-up, hero book,
 * guardian and awakened-hero popups, and the move, auto-ruby and auto-spawn items. Each test acts
 * through taps, clicks and drags, then reads object lines, counts of tagged objects and the prefs.
 */
using Xunit;

public class VillageTests
{
	[Fact]
	public void SummonSpendsASavedChargeOnATier1HeroAndAFullFieldOpensThePopup()
	{
		var play = new Play();
		// After 13 seconds, one summon still leaves one charge saved.
		play.Type("wait 13", "click HeroSpawnManager HeroSpawnAction");
		Assert.Equal(1, play.Count("hero1(Clone) [hero1]"));
		Assert.Contains("spawnNowNumSaved = 1", play.Prefs());
		Assert.Contains("mission_spawn = 1", play.Prefs());

		// Fifteen heroes already fill the default maximum that HeroMaxLabel shows, so the saved
		// charge summons nothing and Pop_HeroFull opens.
		var full = new Play("ClearHeroLevel=1", "UpgradeLevelHero1=1", "LevelHero1=15", "spawnNowNumSaved=1");
		full.Type("click HeroSpawnManager HeroSpawnAction");
		Assert.Equal(15, full.Count("hero1(Clone) [hero1]"));
		Assert.Contains("Pop_HeroFull", full.Type("show Pop_HeroFull"));
	}

	[Fact]
	public void DoubleTapMergesPairsIntoANewTierAndOpensTheNewHeroPopup()
	{
		// Two taps on a tier-9 hero merge a pair of the three into one tier-10 hero: 3 - 2 leaves
		// LevelHero9 at 1, and ClearHeroLevel rises to 10, which is posted to leaderboard 1.
		var play = new Play("ClearHeroLevel=9", "UpgradeLevelHero9=1", "LevelHero9=3");
		string log = play.Type("tap hero9", "tap hero9", "wait 1");
		Assert.Contains("score new leaderboard1 10", log);
		Assert.Contains("achievement new achievment1", log);
		Assert.Contains("NewHeroName (0, 0) text=\"Tier 10 Hero\"", play.Type("show Pop_NewHero"));
		string prefs = play.Prefs();
		Assert.Contains("LevelHero10 = 1", prefs);
		Assert.Contains("LevelHero9 = 1", prefs);
		Assert.Contains("ClearHeroLevel = 10", prefs);
		play.Type("wait 10");
		Assert.Equal("", play.Shown("Pop_NewHero"));
	}

	[Fact]
	public void NoMergeForADontEvolveHeroOrWhileAPopupIsOpen()
	{
		// DontEvoHero2 stops the merge, and so does an open Pop_Shop, so both tier-2 heroes
		// remain.
		var blocked = new Play("ClearHeroLevel=2", "UpgradeLevelHero2=1", "LevelHero2=2", "DontEvoHero2=1");
		blocked.Type("tap hero2", "tap hero2", "wait 1");
		Assert.Equal(2, blocked.Count("[hero2]"));

		var popup = new Play("ClearHeroLevel=2", "UpgradeLevelHero2=1", "LevelHero2=2");
		popup.Type("open Pop_Shop", "tap hero2", "tap hero2", "wait 1");
		Assert.Equal(2, popup.Count("[hero2]"));
	}

	[Fact]
	public void MoveItemIsBoughtOnceAndItsSwitchIsSaved()
	{
		var play = new Play("Rubys=150");
		play.Type("open Pop_Shop", "click MoveItem PurchaseMoveControl");
		Assert.Contains("MoveLabel (0, 0) text=\"Move Off\"", play.Type("show MoveControl"));
		play.Type("click MoveManager MoveOnOff");
		Assert.Contains("moveOnOff = on", play.Prefs());
		// 150 rubies less the 100 the move item costs leaves 50; the item is bought switched off
		// until MoveOnOff turns it on.
		Assert.Contains("Rubys = 50", play.Prefs());
		Assert.Contains("PurchasedLabel", play.Type("show MoveItem"));
	}

	[Fact]
	public void HeroesHopOnlyWhileMoveIsOnAndADraggedHeroKeepsItsSpotWhileOff()
	{
		// With the move item owned but off, the hero keeps its spot for 20 seconds, and a dragged
		// spot survives reloading the Village scene.
		var play = new Play("ClearHeroLevel=1", "UpgradeLevelHero1=1", "LevelHero1=1", "moveItemActivate=1", "moveOnOff=off");
		string before = play.Shown("hero1(Clone)");
		play.Type("wait 20");
		Assert.Equal(before, play.Shown("hero1(Clone)"));
		play.Type("drag hero1 -2 1", "wait 1");
		UnityEngine.Engine.LoadScene("Village");
		play.Type("wait 1");
		Assert.Contains("(-2, 1)", play.Shown("hero1(Clone)"));
		play.Type("click MoveManager MoveOnOff", "wait 20");
		Assert.DoesNotContain("(-2, 1)", play.Shown("hero1(Clone)"));
	}

	[Fact]
	public void ShopRowBuysItsLevelAndTheStatTakesEffect()
	{
		// The first ItemRow1 purchase takes 500 of the 600 coins and lifts the maximum from 15 to
		// 20; the second click cannot be paid from 100, so item_amount stays 1.
		var play = new Play("Coins=600");
		play.Type("open Pop_Shop", "click ItemRow1 PurchseItem");
		Assert.Contains("text=\"20\"", play.Shown("HeroMaxLabel"));
		Assert.Contains("NowLabel (0, 0) text=\"20\"", play.Type("show ItemRow1"));
		play.Type("click ItemRow1 PurchseItem");
		Assert.Contains("Coins = 100", play.Prefs());
		Assert.Contains("item_amount = 1", play.Prefs());
	}

	[Fact]
	public void AutoRubyDropsItsRewardAndCollectingItStartsTheNext()
	{
		// Nothing drops at 99 seconds, and the ruby reward is there by 101; collecting it pays a
		// stone and leaves 3 or 4 rubies, and the next timer has started a second later.
		var play = new Play("Rubys=280", "item_autoruby=10");
		play.Type("open Pop_Shop", "click ItemRow7 PurchseItem", "close Pop_Shop", "wait 99");
		Assert.Equal("", play.Shown("AutoRubyReward(Clone)"));
		play.Type("wait 2");
		Assert.Contains("[reward_ruby]", play.Shown("AutoRubyReward(Clone)"));
		play.Type("click ItemUpgradeManager AutoRubyRewardAction");
		Assert.Matches("Rubys = [3-4]\n", play.Prefs());
		Assert.Contains("Stones = 1", play.Prefs());
		Assert.Contains("currentTime_autoruby = 1", play.Type("wait 1.1", "prefs"));
	}

	[Fact]
	public void AutoSpawnSummonsEachIntervalOnlyWhileOn()
	{
		var play = new Play("Rubys=40");
		// Bought but off, auto-spawn summons nothing in 61 seconds; once it is switched on, one
		// hero appears within the next 60.
		play.Type("open Pop_Shop", "click ItemRow5 PurchseItem", "close Pop_Shop", "wait 61");
		Assert.Equal(0, play.Count("[hero1]"));
		play.Type("click ItemUpgradeManager AutoSpawnOnOff", "wait 60");
		Assert.Equal(1, play.Count("[hero1]"));
		Assert.Contains("itemOnOff_autospawn = 1", play.Prefs());
	}

	[Fact]
	public void LevelUpCostsGoldThenFlatRubiesFromLevel150()
	{
		// Tier 1 from level 1 to 2 costs 100 gold and then shows a price of 110; tier 2 at level
		// 150 costs its 12 rubies, and tier 3, past ClearHeroLevel 2, shows a blank sprite.
		var play = new Play("Coins=200", "Rubys=12", "ClearHeroLevel=2", "UpgradeLevelHero1=1", "UpgradeLevelHero2=150");
		play.Type("open Pop_LevelUp", "click LevelUpRow1 LevelUpAction");
		Assert.Contains("UpgradeLevelHero1 = 2", play.Prefs());
		Assert.Contains("Coins = 100", play.Prefs());
		Assert.Contains("PriceLabel (0, 0) text=\"110\"", play.Type("show LevelUpRow1"));
		play.Type("click LevelUpRow2 LevelUpAction");
		Assert.Contains("UpgradeLevelHero2 = 151", play.Prefs());
		Assert.Contains("Rubys = 0", play.Prefs());
		Assert.Contains("HeroSprite (0, 0) sprite=hero_blank", play.Type("show LevelUpRow3"));
	}

	[Fact]
	public void WeaponPowerUpRaisesHeroAttack()
	{
		var play = new Play("Coins=1000", "ClearHeroLevel=5", "UpgradeLevelHero5=1");
		// One weapon power-up shows tier 5's attack as 273 in the hero book detail.
		play.Type("open Pop_PowerUp", "click PowerUpRow1 PurchseItem", "close Pop_PowerUp", "open Pop_HeroBook", "tap HeroBook5");
		Assert.Contains("AttackLabel (0, 0) text=\"273\"", play.Type("show HeroDetail"));
		Assert.Contains("powerup_weapon = 1", play.Prefs());
	}

	[Fact]
	public void HeroBookShowsUnlockedTiersAndRemovesACopyButNotTheLastHero()
	{
		// Tier 3 is past ClearHeroLevel 2 and stays hidden; the tier-2 hero can be removed, but
		// the tier-1 hero, then the only one left, is kept.
		var play = new Play("ClearHeroLevel=2", "UpgradeLevelHero2=3", "LevelHero1=1", "LevelHero2=1");
		play.Type("open Pop_HeroBook");
		Assert.Contains("HiddenLabel", play.Type("show HeroBook3"));
		play.Type("tap HeroBook2");
		Assert.Contains("LevelLabel (0, 0) text=\"3\"", play.Type("show HeroDetail"));
		play.Type("click HeroDetail DontEvoHeroOn");
		Assert.Contains("DontEvoHero2 = 1", play.Prefs());
		play.Type("click HeroDetail RemoveHeroAction", "wait 0.1");
		Assert.Equal(0, play.Count("[hero2]"));
		play.Type("click HeroDetail CloseDetail", "tap HeroBook1", "click HeroDetail RemoveHeroAction", "wait 0.1");
		Assert.Equal(1, play.Count("[hero1]"));
	}

	[Fact]
	public void GuardianCallSpendsRubiesAndRaisesAGuardian()
	{
		// Calling a guardian costs 200 of the 250 rubies and raises one of guardians 1 to 5 to
		// level 1 of 10; opening the check popup a second time then shows nothing.
		var play = new Play("Rubys=250");
		play.Type("open Pop_Guardian", "click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.Contains("GuardianCheckPop", play.Type("show Pop_Guardian"));
		play.Type("click Pop_Guardian ClickCallButton", "wait 2");
		Assert.Contains("Rubys = 50", play.Prefs());
		Assert.Matches("guardian_[1-5] = 1", play.Prefs());
		Assert.Contains("GuardianName (0, 0) text=\"Guardian of", play.Type("show GuardianDetail"));
		// Reads which guardian was called from its prefs key, so the row and big-guardian names
		// can match it.
		string called = System.Text.RegularExpressions.Regex.Match(play.Prefs(), "guardian_([1-5])").Groups[1].Value;
		Assert.Contains("LevelLabel (0, 0) text=\"1/10\"", play.Type("show GuardianRow" + called));
		play.Type("click Pop_Guardian DetailPopUpClose", "click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.Equal("", play.Shown("GuardianCheckPop"));
		play.Type("click GuardianRow" + called + " DetailViewAction");
		Assert.Equal(1, play.Count("BigGuardian" + called + "(Clone) [big_guardian]"));
		play.Type("click Pop_Guardian DetailPopUpClose", "wait 0.1");
		Assert.Equal(0, play.Count("[big_guardian]"));
	}

	[Fact]
	public void AwakenedHeroSummonNeedsFiftyStones()
	{
		// 60 stones pay for one 50-stone summon; the 10 left cannot pay for a second, which shows
		// Ment_LackStone.
		var play = new Play("Stones=60");
		play.Type("open RareHeroPopUp", "click RareHeroPopUp ClickSummonButton", "wait 1");
		Assert.Matches("LevelRareHero[1-5] = 1", play.Prefs());
		Assert.Contains("SummonHeroName (0, 0) text=\"Awakened", play.Type("show RareHeroResultView"));
		Assert.Equal(1, play.Count("[rarehero_intown]"));
		play.Type("click RareHeroPopUp ResultPopUpClose", "click RareHeroPopUp ClickSummonButton");
		Assert.Contains("Ment_LackStone", play.Type("show Ment_LackStone"));
	}

	[Fact]
	public void PackageOpensOnTapButNotOverAnotherPopup()
	{
		var play = new Play();
		// Tapping Package while Pop_Shop is open does nothing; after Pop_Shop closes, the same tap
		// opens Pop_Package.
		play.Type("open Pop_Shop", "tap Package");
		Assert.Equal("", play.Shown("Pop_Package"));
		play.Type("close Pop_Shop", "tap Package");
		Assert.Contains("Pop_Package", play.Shown("Pop_Package"));
	}
}
