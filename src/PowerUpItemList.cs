/*
 * Drives one power-up shop row and copies its CSV numbers from PowerUpManager by 1-based
 * powerUpListNum. It derives the current stat from the saved level, publishes it to
 * HeroInfoManager, and shows the price and state. powerUpListName picks both the pref key and the
 * stat field. A purchase deducts currency, saves level + 1, refreshes this row and asks
 * PowerUpManager to reload.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;
using UnityEngine;

public class PowerUpItemList : MonoBehaviour
{
	public int powerUpListNum;

	public string powerUpListName;

	public string powerUpNumDataType;

	private int powerUpLevelNum;

	public string purchsePointType;

	public UISprite powerupListIcon;

	public UILabel powerupListName;

	public UILabel powerupListInfo;

	public UISprite costTypeIcon;

	public UILabel beforePurchase;

	public GameObject itemInfo;

	public GameObject purchaseBtObject;

	public GameObject maxLevelInfo;

	public UILabel maxLevelInfoLabel;

	public UILabel nowNumLabel;

	public UILabel upgradeNumLabel;

	public UILabel upgradeCostLabel;

	private int baseData;

	private int upgradeData;

	private int maxData;

	private float maxFloatData;

	private int baseCost;

	private int addCost;

	private int nowCost;

	private int nowItemStatNum;

	private int upgradeItemStatNum;

	private PowerUpManager powerUpManagerScript;

	private NavigationManager navigationManagerScript;

	private void OnEnable()
	{
		powerUpManagerScript = GameObject.Find("PowerUpManager").GetComponent<PowerUpManager>();
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		RefreshFunction();
		TextInfoLabelLoad();
	}

	private void Start()
	{
		RefreshFunction();
		TextInfoLabelLoad();
	}

	private void RefreshFunction()
	{
		BaseDataLoad();
		RefreshItemListInfo();
	}

	private void TextInfoLabelLoad()
	{
		powerupListName.text = ScriptLocalization.Get("PowerUp/equipment_name" + powerUpListNum);
		powerupListInfo.text = ScriptLocalization.Get("PowerUp/equipment_info" + powerUpListNum);
		powerupListIcon.spriteName = "powerup_icon" + powerUpListNum;
		if (purchsePointType == "gold")
		{
			costTypeIcon.spriteName = "icon_small_gold";
		}
		else
		{
			costTypeIcon.spriteName = "icon_small_ruby";
		}
	}

	private void BaseDataLoad()
	{
		// Row 1 reads index 0.
		baseData = powerUpManagerScript.powerUpBaseNum[powerUpListNum - 1];
		upgradeData = powerUpManagerScript.powerUpUpgradeNum[powerUpListNum - 1];
		maxData = powerUpManagerScript.powerUpMaxNum[powerUpListNum - 1];
		baseCost = powerUpManagerScript.baseCostNum[powerUpListNum - 1];
		addCost = powerUpManagerScript.addCostNum[powerUpListNum - 1];
	}

	private void RefreshItemListInfo()
	{
		powerUpLevelNum = StatController.instance.GetPrefsInt("powerup_" + powerUpListName);
		// The stat is base + upgrade × (level − 1): base 5, upgrade 2, level 3 gives 9, shown
		// beside 11 for the next level. A name matching no case leaves nowItemStatNum from the
		// previous refresh.
		switch (powerUpListName)
		{
		case "weapon":
			HeroInfoManager.Instance.powerUpNowNum_Weapon = baseData + upgradeData * (powerUpLevelNum - 1);
			nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Weapon;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "armor":
			HeroInfoManager.Instance.powerUpNowNum_Armor = baseData + upgradeData * (powerUpLevelNum - 1);
			nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Armor;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "boot":
			HeroInfoManager.Instance.powerUpNowNum_Boot = baseData + upgradeData * (powerUpLevelNum - 1);
			nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Boot;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "shield":
			HeroInfoManager.Instance.powerUpNowNum_Shield = baseData + upgradeData * (powerUpLevelNum - 1);
			nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Shield;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "ring":
			HeroInfoManager.Instance.powerUpNowNum_Ring = baseData + upgradeData * (powerUpLevelNum - 1);
			nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Ring;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "arrow":
			HeroInfoManager.Instance.powerUpNowNum_Arrow = baseData + upgradeData * (powerUpLevelNum - 1);
			nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Arrow;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "gold":
			HeroInfoManager.Instance.powerUpNowNum_Gold = baseData + upgradeData * (powerUpLevelNum - 1);
			nowItemStatNum = HeroInfoManager.Instance.powerUpNowNum_Gold;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		}
		nowNumLabel.text = nowItemStatNum.ToString();
		upgradeNumLabel.text = upgradeItemStatNum.ToString();
		// Level 0 means not yet bought. Otherwise the max state shows only when the stat equals
		// maxData exactly, and only that branch hides the buy button.
		if (powerUpLevelNum == 0)
		{
			beforePurchase.gameObject.SetActive(true);
			maxLevelInfo.SetActive(false);
			itemInfo.SetActive(false);
		}
		else if (nowItemStatNum == maxData)
		{
			beforePurchase.gameObject.SetActive(false);
			maxLevelInfo.SetActive(true);
			itemInfo.SetActive(false);
			purchaseBtObject.SetActive(false);
		}
		else
		{
			beforePurchase.gameObject.SetActive(false);
			maxLevelInfo.SetActive(false);
			itemInfo.SetActive(true);
		}
		// Level 0 costs the base price. Gold then grows as base + add × (L − 1) × L and rubies
		// grow linearly: base 100, add 10, level 3 gives 160 gold or 120 rubies. An unknown
		// currency type keeps the previous nowCost.
		if (powerUpLevelNum == 0)
		{
			nowCost = baseCost;
		}
		else if (purchsePointType == "gold" && powerUpLevelNum != 0)
		{
			nowCost = baseCost + addCost * (powerUpLevelNum - 1) * powerUpLevelNum;
		}
		else if (purchsePointType == "ruby" && powerUpLevelNum != 0)
		{
			nowCost = baseCost + addCost * (powerUpLevelNum - 1);
		}
		upgradeCostLabel.text = nowCost.ToString();
		maxLevelInfoLabel.text = maxData.ToString();
	}

	/// <summary>
	/// Charges nowCost from the last refresh, and each branch also requires the matching currency
	/// type.
	/// </summary>
	public void PurchseItem()
	{
		if (nowCost <= CoinManager.Instance.Coins && purchsePointType == "gold")
		{
			CoinManager.Instance.RemoveCoins(nowCost);
			PurchaseAction();
		}
		else if (nowCost <= CoinManager.Instance.Rubys && purchsePointType == "ruby")
		{
			CoinManager.Instance.RemoveRubys(nowCost);
			PurchaseAction();
		}
		else
		{
			Debug.Log("No Points~~!!!");
			SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
		}
	}

	/// <summary>
	/// The level is saved before RefreshFunction because that method rereads it from prefs.
	/// </summary>
	private void PurchaseAction()
	{
		StatController.instance.SetPrefs("powerup_" + powerUpListName, powerUpLevelNum + 1);
		RefreshFunction();
		navigationManagerScript.ListUpgradeEffect();
		powerUpManagerScript.ReloadPowerUpData();
		SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);
	}

	private void Update()
	{
	}
}
