/*
 * Manages the charges used to summon random heroes. Each frame Update runs Cooltime, which fills
 * the slider and adds one charge every createTime seconds until spawnMaxNum is reached; the charge
 * count is saved under "spawnNowNumSaved". HeroSpawnAction spends a charge on
 * HeroManager.AddHeroInstantiate when there is room, and otherwise opens the full popup. Limits
 * and cool time come from ItemUpgradeManager through RefreshSpawnCountLabel.
 */
using UnityEngine;
using System.Collections;

public class HeroSpawnManager : MonoBehaviour {

	// Spawn UI Variables
	public UISprite summonerSprite;
	public UILabel spawnNowAvailibleNumLabel;
	public UILabel spawnMaxAvailibleNumLabel;
	public UISlider heroSpawnCountSlider;

	// Number Variables
	private int spawnNowNum;
	private int spawnMaxNum;
	private float time = 0f;
	private float createTime = 0f;

	// Script Variables
	private HeroManager heroManagerScript;
	private ItemUpgradeManager itemUpgradeManagerScript;
	private NavigationManager navigationManagerScript;

	void Awake() {
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();

	}

	void Start () {
		spawnNowNum = StatController.instance.GetPrefsInt ("spawnNowNumSaved");
		createTime = 5.5f;
		// spawnMaxNum stays 0 until this call, so for the first 0.1 seconds Cooltime shows a full
		// slider and adds nothing.
		Invoke("RefreshSpawnCountLabel", 0.1f);

	}


	private void Cooltime() {
		// At or above the cap the timer stops, but time keeps its value.
		if (spawnNowNum >= spawnMaxNum) {
			heroSpawnCountSlider.value = 1f;
			return;
		}

		if (spawnNowNum < spawnMaxNum) {
			if (time < createTime) {
				time += Time.deltaTime;
				heroSpawnCountSlider.value = time / createTime;
			} else {
				time = 0f;
				heroSpawnCountSlider.value = 0;
				spawnNowNum++;
				StatController.instance.SetPrefs ("spawnNowNumSaved", spawnNowNum);

				RefreshSpawnCountLabel ();
			}
		}

	}


	public void RefreshSpawnCountLabel(){
		spawnMaxNum = itemUpgradeManagerScript.itemNowNum_SpawnCount;	// max spawn count
		createTime = itemUpgradeManagerScript.itemNowNum_SpawnCoolTime;	// cooltime
		spawnMaxAvailibleNumLabel.text = spawnMaxNum.ToString ();
		spawnNowAvailibleNumLabel.text = spawnNowNum.ToString ();

	}


	public void HeroSpawnAction(){
		int heroAmountNowNum = heroManagerScript.heroAmountNow;
		int heroMaxNum = heroManagerScript.heroAmountMax;

		// Under capacity with no charges, nothing happens at all.
		if (heroAmountNowNum < heroMaxNum && spawnNowNum > 0) {

			int heroSpawnLevelNum = itemUpgradeManagerScript.itemNowNum_SpawnLevel;
			// The integer Range excludes its maximum. At level 8, a first roll of 6 is above 4; a
			// second roll under 6 (60%) picks again from 0 to 5, and otherwise it picks again from
			// 0 to 7.
			int randomNumInstantiate = Random.Range (0, heroSpawnLevelNum);
			if (randomNumInstantiate > 4) {
				int randForFive = Random.Range (0, 10);
				if (randForFive < 6) {
					randomNumInstantiate = Random.Range (0, 6);
				} else {
					randomNumInstantiate = Random.Range (0, heroSpawnLevelNum);
				}
			}

			// Any index at or above heroesGetNum - 1 becomes 0. With 4 tiers, indices 0 to 2 stay
			// and 3 becomes 0.
			if (randomNumInstantiate >= HeroInfoManager.Instance.heroesGetNum-1) {
				randomNumInstantiate = 0;
			}

			heroManagerScript.AddHeroInstantiate (randomNumInstantiate);
			spawnNowNum--;
			StatController.instance.SetPrefs ("spawnNowNumSaved", spawnNowNum);
			RefreshSpawnCountLabel ();

			MissionManager.Instance.MissionDataSave ("spawn", 1);


			// The coroutine is started by its string name, so the method name must match.
			StartCoroutine ("SpriteSpawnAction");

		}

		else if( heroAmountNowNum >= heroMaxNum) {
			navigationManagerScript.OpenHeroFullPop ();
		}

	}
		


	private IEnumerator SpriteSpawnAction(){
		summonerSprite.spriteName = "menu_icon_spawn_over";
		yield return new WaitForSeconds(0.1f);
		summonerSprite.spriteName = "menu_icon_spawn";

	}


	void Update(){
		Cooltime ();

	}



}
