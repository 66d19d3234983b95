/*
 * Shows one hero's level, stats and level-up price in a list row and buys one level with gold or
 * rubies. heroIdNum is 1-based, and a hero counts as obtained once heroesGetNum reaches heroIdNum.
 * A purchase saves the new level before refreshing, so the reload reads it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using I2.Loc;
using UnityEngine;

public class LevelupListItem : MonoBehaviour
{
	public int heroIdNum;

	public UISprite heroSprite;

	public UISprite pointSprite;

	public UILabel heroLevelLabel;

	public UILabel heroNameLabel;

	private int nowHeroLevel;

	public UILabel statAttackLabel;

	public UILabel statEnergyLabel;

	public UILabel statSpeedLabel;

	public GameObject btLevelUp;

	public string purchsePointType;

	public UILabel pointForPurchaseLabel;

	private int priceForLevelUp;

	private int priceForLevelUpByRuby;

	private NavigationManager navigationManagerScript;

	private void OnEnable()
	{
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		RefreshHeroLevelInfo();
	}

	private void Start()
	{
		RefreshHeroLevelInfo();
	}

	/// <summary>
	/// The button is hidden first, so only obtained heroes below level 200 get it back. From level
	/// 150 the price switches to rubies.
	/// </summary>
	private void RefreshHeroLevelInfo()
	{
		btLevelUp.SetActive(false);
		HeroInfoManager.Instance.HeroStatLoad();
		if (HeroInfoManager.Instance.heroesGetNum >= heroIdNum)
		{
			if (HeroInfoManager.Instance.heroLevelNum[heroIdNum - 1] >= 150)
			{
				purchsePointType = "ruby";
				pointSprite.spriteName = "icon_small_ruby";
			}
			else
			{
				purchsePointType = "gold";
				pointSprite.spriteName = "icon_small_gold";
			}
		}
		if (HeroInfoManager.Instance.heroesGetNum >= heroIdNum)
		{
			heroNameLabel.gameObject.SetActive(true);
			heroNameLabel.text = ScriptLocalization.Get("HeroInfo/heroname" + heroIdNum);
			heroSprite.spriteName = "hero" + heroIdNum;
			nowHeroLevel = HeroInfoManager.Instance.heroLevelNum[heroIdNum - 1];
			heroLevelLabel.text = nowHeroLevel.ToString();
			statAttackLabel.text = HeroInfoManager.Instance.heroAttackNum[heroIdNum - 1].ToString();
			statEnergyLabel.text = HeroInfoManager.Instance.heroEnergyNum[heroIdNum - 1].ToString();
			statSpeedLabel.text = HeroInfoManager.Instance.heroSpeedNum[heroIdNum - 1].ToString();
			if (purchsePointType == "gold")
			{
				int basicPrice = (int)CsvLoader.Instance.levelUpData[heroIdNum - 1]["BasicPrice"];
				int addPrice = (int)CsvLoader.Instance.levelUpData[heroIdNum - 1]["AddPrice"];
				// Gold price grows roughly with level squared: basic 100, add 5, level 3 gives 100
				// + 2 × 5 × 3 = 130; level 1 costs just the basic price.
				priceForLevelUp = basicPrice + (nowHeroLevel - 1) * addPrice * nowHeroLevel;
				pointForPurchaseLabel.text = priceForLevelUp.ToString();
			}
			else
			{
				// Ruby price is a flat tier by hero id: 1–10 costs 12, 11–20 costs 17, 21–30 costs
				// 25, above 30 costs 30.
				if (heroIdNum > 10 && heroIdNum <= 20)
				{
					priceForLevelUpByRuby = 17;
				}
				else if (heroIdNum > 20 && heroIdNum <= 30)
				{
					priceForLevelUpByRuby = 25;
				}
				else if (heroIdNum > 30)
				{
					priceForLevelUpByRuby = 30;
				}
				else
				{
					priceForLevelUpByRuby = 12;
				}
				pointForPurchaseLabel.text = priceForLevelUpByRuby.ToString();
			}
			if (nowHeroLevel < 200)
			{
				btLevelUp.SetActive(true);
			}
		}
		else
		{
			heroSprite.spriteName = "hero_blank";
		}
	}

	/// <summary>
	/// Uses the currency and price set by the last refresh and buys only when the balance covers
	/// it; otherwise it only plays the button sound.
	/// </summary>
	public void LevelUpAction()
	{
		if (purchsePointType == "gold" && priceForLevelUp <= CoinManager.Instance.Coins)
		{
			StatController.instance.SetPrefs("UpgradeLevelHero" + heroIdNum.ToString(), HeroInfoManager.Instance.heroLevelNum[heroIdNum - 1] + 1);
			CoinManager.Instance.RemoveCoins(priceForLevelUp);
			RefreshHeroLevelInfo();
			navigationManagerScript.ListUpgradeEffect();
			SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);
		}
		else if (purchsePointType == "ruby" && priceForLevelUpByRuby <= CoinManager.Instance.Rubys)
		{
			StatController.instance.SetPrefs("UpgradeLevelHero" + heroIdNum.ToString(), HeroInfoManager.Instance.heroLevelNum[heroIdNum - 1] + 1);
			CoinManager.Instance.RemoveRubys(priceForLevelUpByRuby);
			RefreshHeroLevelInfo();
			navigationManagerScript.ListUpgradeEffect();
			SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);
		}
		else
		{
			Debug.Log("No Coins~~!!!");
			SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
		}
	}

	private void Update()
	{
	}
}
