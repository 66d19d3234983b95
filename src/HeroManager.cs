/*
 * Places hero objects in the scene and keeps the on-screen hero count in step with saved counts.
 * HeroInitialize spawns one prefab per owned copy, at a saved or random position. EvolutionHeroes
 * turns pairs of a source tier into a target tier, saves both counts and can unlock a new tier.
 * AddHeroInstantiate spawns a single hero. All three finish in HeroAmountCheck, which re-sums the
 * counts, reruns HeroInfoManager.HeroStatLoad and shortly afterwards refreshes the max label from
 * ItemUpgradeManager.
 */
using UnityEngine;

public class HeroManager : MonoBehaviour {
	/// <summary>
	/// Indexed by tier minus one, so it needs one prefab per reachable tier.
	/// </summary>
	public GameObject[] heroObjectList;
	public int limitHeroNum;

	public int evolutionSourceNum;
	public int evolutionTargetNum;
	public int evolutionHeroAmount;
	private int heroShareNum;
	private int heroRestNum;
	private int heroGetNum;

	private Vector3 heroPosition;
	private Vector3 effectPosition;

	public GameObject[] heroAttackObject;

	public GameObject newHeroPopObject;
	public UISprite newHeroSprite;
	public GameObject newHeroEffect;
	public UILabel newHeroNameLabel;

	public UILabel heroAmountNowNum;
	public UILabel heroAmountMaxNum;
	public int heroAmountNow;
	public int heroAmountMax;

	public GameObject heroSpawnEffect;
	public GameObject heroEvolutionEffect;

	private ItemUpgradeManager itemUpgradeManagerScript;

	void Awake() {
		itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();

	}
		
	void Start () {
		HeroInitialize ();
	}


	public void HeroInitialize() {
		for (int i = 0; i < HeroInfoManager.Instance.heroesGetNum; i++) {
			for (int j = 0; j < HeroInfoManager.Instance.heroesAmount [i]; j++) {
				// A saved "x;y" position is used only when the grid entry exists and moveCheck is
				// exactly "off"; in every other case the position is random.
				if (HeroInfoManager.Instance.heroPositionData [i, j] != null && HeroInfoManager.Instance.moveCheck == "off") {
					char separator = ';';
					string[] words = HeroInfoManager.Instance.heroPositionData [i, j].Split (separator);
					float xData = float.Parse (words [0]);
					float yData = float.Parse (words [1]);
					heroPosition = new Vector3 (xData, yData, 0);
				} else {

					// Random x runs from -2 to 2 and random y from -0.8 to 0.8.
					float tempT = Random.Range (-2f, 2f);
					float tempS = Random.Range (-0.8f, 0.8f);
					heroPosition = new Vector3 (tempT, tempS, 0); 
				}
					
					Instantiate (heroObjectList [i], heroPosition, Quaternion.identity); 
				}

		}
		HeroAmountCheck ();

	}


	// HeroAmountCheck
	private void HeroAmountCheck(){
		// Recounts from zero over all unlocked tiers, so it must run after heroesAmount is
		// reloaded.
		heroAmountNow = 0;
		for (int i = 0; i < HeroInfoManager.Instance.heroesGetNum; i++) {
			heroAmountNow = heroAmountNow + HeroInfoManager.Instance.heroesAmount [i];
		}

		heroAmountNowNum.text = heroAmountNow.ToString ();
		HeroInfoManager.Instance.HeroStatLoad ();
		// Called by name after 0.1 seconds, so renaming RefreshCountLabel breaks this refresh.
		Invoke ("RefreshCountLabel", 0.1f);

	}


	public void EvolutionHeroes() {
		MissionManager.Instance.MissionDataSave ("evolution", 1);

		// An amount of 5 gives 2 target heroes and 1 left over. The source tier's saved count is
		// then set to that remainder, not reduced by it.
		heroShareNum = evolutionHeroAmount / 2;
		heroRestNum = evolutionHeroAmount % 2;
		heroGetNum = StatController.instance.GetPrefsInt ("LevelHero" + evolutionTargetNum);

		StatController.instance.SetPrefs ("LevelHero" + evolutionTargetNum, heroGetNum + heroShareNum);
		StatController.instance.SetPrefs ("LevelHero" + evolutionSourceNum, heroRestNum);
		// Runs only when the target tier is above the highest unlocked tier. It raises
		// ClearHeroLevel, shows the popup, starts the tier at upgrade level 1 and submits the tier
		// as a score.
		if (HeroInfoManager.Instance.heroesGetNum < evolutionTargetNum) {
			StatController.instance.SetPrefs ("ClearHeroLevel", evolutionTargetNum);
			NewHeroPopupOpen (evolutionTargetNum);
			StatController.instance.SetPrefs ("UpgradeLevelHero" + evolutionTargetNum.ToString(), 1);


			SoundManager.Instance.PlaySound (SoundManager.Instance.newHeroClip);

			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore ("new leaderboard1", evolutionTargetNum);
			if (evolutionTargetNum == 10) {
				SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement ("new achievment1");
			}

		}

		// Reloads counts from storage so that HeroAmountCheck sums the values saved above.
		HeroInfoManager.Instance.HeroInfoLoad ();

		// Each new target hero gets its own evolution effect at one fixed point.
		for (int i = 0; i < heroShareNum; i++) {
			float tempA = Random.Range (-1f, 1f);
			float tempB = Random.Range (-1f, 1f);
			heroPosition = new Vector3 (tempA, tempB, 0); 
			effectPosition = new Vector3 (0f, -0.2f, 0f);
			Instantiate (heroObjectList [evolutionTargetNum - 1], heroPosition, Quaternion.identity); 
			Instantiate (heroEvolutionEffect, effectPosition, Quaternion.identity); 
		}

		// An odd amount puts one source-tier hero back in the scene.
		if (heroRestNum == 1) {
			float tempA = Random.Range (-1f, 1f);
			float tempB = Random.Range (-1f, 1f);
			heroPosition = new Vector3 (tempA, tempB, 0);
			Instantiate (heroObjectList [evolutionSourceNum - 1], heroPosition, Quaternion.identity); 
		}
		HeroAmountCheck ();
		SoundManager.Instance.PlaySound (SoundManager.Instance.evolutionClip);

	}


	/// <summary>
	/// heroNum is a 0-based prefab index; HeroGetSave receives it as a 1-based tier.
	/// </summary>
	public void AddHeroInstantiate(int heroNum) {
		float tempA = Random.Range (-3f, 3f);
		float tempB = Random.Range (0f, 0.8f);
		heroPosition = new Vector3 (tempA, tempB, 0); 
		effectPosition = new Vector3 (tempA, tempB - 0.2f, 0);
		Instantiate (heroObjectList [heroNum], heroPosition, Quaternion.identity);
		Instantiate (heroSpawnEffect, effectPosition, Quaternion.identity);
		HeroInfoManager.Instance.HeroGetSave (heroNum + 1, 1);
		HeroAmountCheck ();
		SoundManager.Instance.PlaySound (SoundManager.Instance.instantiateClip);
	}


	public void RefreshCountLabel(){
		heroAmountMax = itemUpgradeManagerScript.itemNowNum_HeroAmount;
		heroAmountMaxNum.text = heroAmountMax.ToString ();
	}


	public void NewHeroPopupOpen(int target) {
		newHeroPopObject.SetActive (true);
		newHeroSprite.spriteName = "hero" + target.ToString ();
		newHeroNameLabel.text = I2.Loc.ScriptLocalization.Get ("HeroInfo/heroname" + target.ToString ());
		// dontTouchHeroes stays true until NewHeroPopupClose, which runs by name after 10 seconds.
		HeroInfoManager.Instance.dontTouchHeroes = true;

		effectPosition = new Vector3 (-0.3f, -1.7f, 0f);
		Instantiate (newHeroEffect, effectPosition, Quaternion.identity); 
		Invoke ("NewHeroPopupClose", 10f);
	}

	public void NewHeroPopupClose() {
		GameObject newHeroFire = GameObject.FindGameObjectWithTag ("Firework");
		Destroy (newHeroFire);
		newHeroPopObject.SetActive (false);
		HeroInfoManager.Instance.dontTouchHeroes = false;
	}

	void Update(){

	}

}
