/*
 * Drives one row of the upgrade shop, configured by the inspector strings itemListName,
 * itemNumDataType and purchsePointType. On enable and start it reads its base, step, max and cost
 * values from the ItemUpgradeManager arrays and reads the saved level under "item_" +
 * itemListName. It writes the resulting stat back into the matching ItemUpgradeManager field and
 * shows one panel: unbought, maxed or upgradable. PurchseItem spends gold or rubies;
 * PurchaseAction then raises the level, recomputes, reloads the item data and refreshes the hero
 * cap label. The first purchase of an auto item also sets a one-time activation flag.
 */
using UnityEngine;

public class ItemListItems : MonoBehaviour {
	public int itemListNum;
	public string itemListName;
	public string itemNumDataType;
	private int itemLevelNum;
	public string purchsePointType;

	public UILabel itemNameLabel;
	public UILabel itemMentLabel;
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
	private float coolTime_base;
	private float coolTime_upgrade;
	private float coolTime_max;

	private float floatNowNum;
	private float floatUpgradeNum;

	private ItemUpgradeManager itemUpgradeManagerScript;
	private NavigationManager navigationManagerScript;
	private HeroManager heroManagerScript;


	void Awake() {



	}

		
	void OnEnable () {
		// The lookups run on every enable, before RefreshFunction uses them.
		itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
		navigationManagerScript = GameObject.Find ("NavigationManager").GetComponent<NavigationManager> ();
		heroManagerScript = GameObject.Find ("HeroManager").GetComponent<HeroManager> ();
		RefreshFunction ();
		TextInfoLabelLoad ();
	}


	void Start (){
		RefreshFunction ();
		TextInfoLabelLoad ();
	}		


	private void RefreshFunction(){
		BaseDataLoad ();
		FloatDataSet ();
		RefreshItemListInfo ();
	}


	private void TextInfoLabelLoad(){
		itemNameLabel.text = I2.Loc.ScriptLocalization.Get ("Items/itemTitle" + itemListNum.ToString ());
		itemMentLabel.text = I2.Loc.ScriptLocalization.Get ("Items/itemInfo" + itemListNum.ToString ());

		if (purchsePointType == "gold") {
			costTypeIcon.spriteName = "icon_small_gold";
		} else {
			costTypeIcon.spriteName = "icon_small_ruby";
		}

	}


	private void BaseDataLoad(){
		// itemListNum is 1-based.
		baseData = itemUpgradeManagerScript.itemBaseNum[itemListNum - 1];
		upgradeData = itemUpgradeManagerScript.itemUpgradeNum[itemListNum - 1];
		maxData = itemUpgradeManagerScript.itemMaxNum [itemListNum - 1];
		baseCost = itemUpgradeManagerScript.baseCostNum[itemListNum - 1];
		addCost = itemUpgradeManagerScript.addCostNum[itemListNum - 1];
	}


	private void FloatDataSet(){
		// The cooltime row takes its stat from these constants, not from the manager arrays.
		coolTime_base = 5.6f;		// base
		coolTime_upgrade = 0.2f;		// upgrade
		coolTime_max = 1f;		// max
	}


	private void RefreshItemListInfo(){

		// Level 0 means not bought. The formulas use level - 1, so at level 0 an increasing stat
		// comes out one step below base.
		itemLevelNum = StatController.instance.GetPrefsInt ("item_" + itemListName);

		// ------------------ Reload latest item stats ------------------ //
		switch (itemListName) {
		case "amount":
			// Base 10, step 2, level 3 gives 14, and the next level shows 16.
			itemUpgradeManagerScript.itemNowNum_HeroAmount = baseData + upgradeData * (itemLevelNum - 1);
			nowItemStatNum = itemUpgradeManagerScript.itemNowNum_HeroAmount;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "cooltime":
			// Level 4 gives 5.6 - 0.6 = 5.0, rounded to two decimals. Level 24 gives 1.0, which
			// reaches the 1.0 maximum.
			itemUpgradeManagerScript.itemNowNum_SpawnCoolTime = Mathf.Round((coolTime_base - coolTime_upgrade * (itemLevelNum - 1)) * 100) / 100f;
			floatNowNum = itemUpgradeManagerScript.itemNowNum_SpawnCoolTime;
			floatUpgradeNum = floatNowNum - coolTime_upgrade;
			maxFloatData = coolTime_max;
			break;
		case "count":
			itemUpgradeManagerScript.itemNowNum_SpawnCount = baseData + upgradeData * (itemLevelNum - 1);
			nowItemStatNum = itemUpgradeManagerScript.itemNowNum_SpawnCount;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "levelup":
			itemUpgradeManagerScript.itemNowNum_SpawnLevel = baseData + upgradeData * (itemLevelNum - 1);
			nowItemStatNum = itemUpgradeManagerScript.itemNowNum_SpawnLevel;
			upgradeItemStatNum = nowItemStatNum + upgradeData;
			break;
		case "autospawn":
			// The auto items decrease by one step per level.
			itemUpgradeManagerScript.itemNowNum_AutoSpawn = baseData - upgradeData * (itemLevelNum - 1);
			nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoSpawn;
			upgradeItemStatNum = nowItemStatNum - upgradeData;
			break;
		case "autoevolution":
			itemUpgradeManagerScript.itemNowNum_AutoEvolution = baseData - upgradeData * (itemLevelNum - 1);
			nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoEvolution;
			upgradeItemStatNum = nowItemStatNum - upgradeData;
			break;
		case "autoruby":
			itemUpgradeManagerScript.itemNowNum_AutoRuby = baseData - upgradeData * (itemLevelNum - 1);
			nowItemStatNum = itemUpgradeManagerScript.itemNowNum_AutoRuby;
			upgradeItemStatNum = nowItemStatNum - upgradeData;
			break;

		default:
			break;
		}
		// --------------------------------------------- //
		if (itemNumDataType == "int") {
			nowNumLabel.text = nowItemStatNum.ToString ();
			upgradeNumLabel.text = upgradeItemStatNum.ToString ();
			maxLevelInfoLabel.text = maxData.ToString ();
		} else {
			nowNumLabel.text = floatNowNum.ToString ();
			upgradeNumLabel.text = floatUpgradeNum.ToString ();
			maxLevelInfoLabel.text = maxFloatData.ToString ();
		}

		// -------------- Initial (Before Purchase) ------------- //
		if (itemLevelNum == 0) {
			beforePurchase.gameObject.SetActive (true);
			maxLevelInfo.SetActive (false);
			itemInfo.SetActive (false);
		} 
		// --------------- When Upgrade is finished ------------- //
		else if (nowItemStatNum == maxData && itemNumDataType == "int" && itemListName != "autoruby" ) {
			beforePurchase.gameObject.SetActive (false);
			maxLevelInfo.SetActive (true);
			itemInfo.SetActive (false);
			purchaseBtObject.SetActive (false);
		} else if (nowItemStatNum <= maxData && itemNumDataType == "int" && itemListName == "autoruby" ) {
			beforePurchase.gameObject.SetActive (false);
			maxLevelInfo.SetActive (true);
			itemInfo.SetActive (false);
			purchaseBtObject.SetActive (false);
		} else if (floatNowNum <= maxFloatData && itemNumDataType == "float") {
			beforePurchase.gameObject.SetActive (false);
			maxLevelInfo.SetActive (true);
			itemInfo.SetActive (false);
			purchaseBtObject.SetActive (false);
		}
		
		// --------------- Else ------------- //
		else {
			beforePurchase.gameObject.SetActive (false);
			maxLevelInfo.SetActive (false);
			itemInfo.SetActive (true);
		}

		// ------------- Upgrade Cost Setting  -------------- //
		if (purchsePointType == "gold") {
			// Gold cost grows with L·(L-1): base 100, add 50, level 3 gives 100 + 50·2·3 = 400.
			// Ruby cost is linear and gives 200 for the same values.
			nowCost = baseCost + addCost * (itemLevelNum - 1) * (itemLevelNum);
		} else {
			nowCost = baseCost + addCost * (itemLevelNum - 1);
		}

		upgradeCostLabel.text = nowCost.ToString ();
	}


	// ------------- Button Event  -------------- //
	public void PurchseItem() {
		// If purchsePointType is neither "gold" nor "ruby", the else branch always runs.
		if (nowCost <= CoinManager.Instance.Coins && purchsePointType == "gold") {
			CoinManager.Instance.RemoveCoins (nowCost);
			PurchaseAction ();
		} else if (nowCost <= CoinManager.Instance.Rubys && purchsePointType == "ruby") {
			CoinManager.Instance.RemoveRubys (nowCost);
			PurchaseAction ();
		} else {
			Debug.Log ("No Coins~~!!!");
			SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		}
	}


	private void PurchaseAction() {
		SoundManager.Instance.PlaySound (SoundManager.Instance.levelUpClip);

		// Uses the level cached by the last refresh.
		int itemLevelNumAdd = itemLevelNum + 1;

		StatController.instance.SetPrefs ("item_" + itemListName, itemLevelNumAdd);

		RefreshFunction ();
		navigationManagerScript.ListUpgradeEffect ();

		// Item Amount Stat Reload
		itemUpgradeManagerScript.ReloadItemsData ();

		heroManagerScript.RefreshCountLabel ();

		switch (itemListName) {
		case "autospawn":
			// The activation flag is set only on the first purchase; later upgrades skip the
			// activation call.
			int autoStatCheck = StatController.instance.GetPrefsInt ("itemActivation_"+ itemListName);
			if (autoStatCheck == 0) {
				StatController.instance.SetPrefs ("itemActivation_"+ itemListName, 1);
				itemUpgradeManagerScript.AutoSpawnActivationCheck ();

				SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement ("new achievment5");

			}
			break;
		case "autoevolution":
			int autoStatCheck2 = StatController.instance.GetPrefsInt ("itemActivation_"+ itemListName);
			if (autoStatCheck2 == 0) {
				StatController.instance.SetPrefs ("itemActivation_"+ itemListName, 1);
				itemUpgradeManagerScript.AutoEvolutionActivationCheck ();
			}
			break;
		case "autoruby":
			int autoStatCheck3 = StatController.instance.GetPrefsInt ("itemActivation_"+ itemListName);
			if (autoStatCheck3 == 0) {
				StatController.instance.SetPrefs ("itemActivation_"+ itemListName, 1);
				itemUpgradeManagerScript.AutoRubyActivationCheck ();
			}
			break;

		default:
		break;
		}

	}


	void Update () {

	}

}
