/*
 * Keeps one persistent record of how many heroes of each tier the player owns, and derives each
 * tier's attack, energy, gold and speed stats. Awake keeps a single instance across scene loads
 * and reads the owned counts through HeroInfoLoad. Start then runs HeroStatLoad, which combines
 * saved upgrade levels, per-tier rows from CsvLoader.heroData and the percentage fields for items
 * and guardians. HeroStatLoad sizes every array from heroesGetNum, so HeroInfoLoad must run before
 * it. Other scripts read the public arrays and call HeroGetSave to add heroes.
 */
using UnityEngine;

public class HeroInfoManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake to run; any later copy destroys its own GameObject.
	/// </summary>
	public static HeroInfoManager Instance;

	//HeroInfo
	public int heroesGetNum;
	public int[] heroesAmount;
	private int heroesAmountCheck;

	// UpgradeInfo
	public int[] heroLevelNum;
	public int[] heroAttackNum;
	public int[] addAttackNum;
	public int[] heroEnergyNum;
	public int[] addEnergyNum;
	public int[] heroEarnGoldNum;
	public float[] heroSpeedNum;

	// Item Powerup related --------------
	public int powerUpNowNum_Weapon;
	public int powerUpNowNum_Armor;
	public int powerUpNowNum_Boot;
	public int powerUpNowNum_Shield;
	public int powerUpNowNum_Ring;
	public int powerUpNowNum_Arrow;
	public int powerUpNowNum_Gold;
	// --------------------------

	// Guardian Powerup related --------------
	public int guardianNowNum_1;
	public int guardianNowNum_2;
	public int guardianNowNum_3;
	public int guardianNowNum_4;
	public int guardianNowNum_5;
	public int guardianNowNum_6;
	public int guardianNowNum_7;

	// Ruby Hero --------------------------------
	public int rareHeroTypeAmount;
	public int rareHeroGetAmount;
	public int[] rareHeroLevelNum;
	public int[] rareHeroAttackNum;
	public int[] rareHeroEnergyNum;
	public float[] rareHeroSpeedNum;
	public int[] inGameRareHeroNum;
	// ---------------------------------------

	// Pvp Data ------------------------------
	public string pvpNickNamePlayer;
	public string pvpNickNameOpp;
	public int pvpRankingPlayer;
	public int pvpRankingOpp;
	public int pvpScorePlayer;
	public int pvpScoreOpp;
	public int[] pvpMyHeroMemberNum;
	public int[] pvpOpponentHeroMemberNum;
	public int[] pvpMyHeroAttackNum;
	public int[] pvpMyHeroEnergyNum;
	public float[] pvpMyHeroSpeedNum;
	public int[] pvpOpponentHeroAttackNum;
	public int[] pvpOpponentHeroEnergyNum;
	public float[] pvpOpponentHeroSpeedNum;
	public int pvpBattlePoint;
	public string pvpResultString;
	public int fireInfinite;
	public int fireCount;
	public int fireCharge;
	public int fireCountReduce;
	public int pvpPlayed;
	public int ticketUsed;
	public string pvpAutoPlay;

	public string[,] heroPositionData;

	//HeroMoveEnd
	private float setSpeedNum;

	// Passed Data
	public int detailViewHeroNum;

	// Etc
	public bool dontTouchHeroes;
	public string playMode;
	public string moveCheck;

	private int bannerId = 0;
	public int admobCheckCount;
	public bool monsterDefenseMode;
	public bool pvpPlayMode;

	#region
	void Awake() {
		if (Instance) {
			// Awake keeps running after this call, so the lines below still execute on the
			// duplicate.
			DestroyImmediate(this.gameObject);	// Object Delete
		} else {
			Instance = this;
			DontDestroyOnLoad (this.gameObject);

		}

		HeroInfoLoad();
		monsterDefenseMode = false;
		pvpBattlePoint = 0;
		pvpPlayed = 0;
		fireCountReduce = 0;
		fireCharge = 0;
		// Grid indexed [tier, copy] holding "x;y" strings, read by HeroManager.HeroInitialize, so
		// a tier's owned count must stay under 60.
		heroPositionData = new string[60, 60];

	}

	void Start() {
		PvpPlayDataReset();
		HeroStatLoad();
		pvpAutoPlay = "off";

	}


		

	public void PvpPlayDataReset(){
		pvpBattlePoint = 0;
	}

	#endregion

	public void HeroInfoLoad(){
		// A saved value above 50 is cut to 50. A value of 0 leaves every array empty, and the
		// loops below then do nothing.
		heroesGetNum = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("ClearHeroLevel"); 
		if (heroesGetNum > 50) {
			heroesGetNum = 50;
		}
		heroesAmount = new int[heroesGetNum];

		for (int i = 0; i < heroesGetNum; i++) {
			// Keys are 1-based: "LevelHero1" fills index 0.
			heroesAmount [i] = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("LevelHero" + (i + 1));
		}

	}
		

	public void HeroStatLoad(){

			heroLevelNum = new int[heroesGetNum];
			for (int i = 0; i < heroesGetNum; i++) {
				heroLevelNum [i] = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("UpgradeLevelHero" + (i + 1));
			}

			addAttackNum = new int[heroesGetNum];
			for (int i = 0; i < heroesGetNum; i++) {
				// heroData is read by tier position i, so it needs at least heroesGetNum rows.
				addAttackNum [i] = (int)CsvLoader.Instance.heroData [i] ["AddAttack"];
			}

			addEnergyNum = new int[heroesGetNum];
			for (int i = 0; i < heroesGetNum; i++) {
				addEnergyNum [i] = (int)CsvLoader.Instance.heroData [i] ["AddEnergy"];
			}

			heroAttackNum = new int[heroesGetNum];
			for (int i = 0; i < heroesGetNum; i++) {
				int heroAttackInit = (int)CsvLoader.Instance.heroData [i] ["HeroAttack"];
				// Each step uses integer division and truncates. Base 10, add 2, level 5 gives 20;
				// weapon 10 gives 20 + 200/100 = 22; guardian 10 gives 22 + 220/100 = 24.
				int upgradeAttackNum = heroAttackInit + (addAttackNum [i] * heroLevelNum [i]);
				int itempowerUp = upgradeAttackNum + upgradeAttackNum * powerUpNowNum_Weapon / 100;
				int guardianUp = itempowerUp + itempowerUp * guardianNowNum_5 / 100;
				heroAttackNum [i] = guardianUp;
			}


			heroEnergyNum = new int[heroesGetNum];
			for (int i = 0; i < heroesGetNum; i++) {
				int heroEnergyInit = (int)CsvLoader.Instance.heroData [i] ["HeroEnergy"];
				int upgradeEnergyNum = heroEnergyInit + (addEnergyNum [i] * heroLevelNum [i]);
				// Same as attack, but armor is the only percentage applied.
				int itempowerUp = upgradeEnergyNum + upgradeEnergyNum * powerUpNowNum_Armor / 100;
				heroEnergyNum [i] = itempowerUp;
			}

			heroEarnGoldNum = new int[heroesGetNum];
			for (int i = 0; i < heroesGetNum; i++) {
				int heroEarnGoldInit = (int)CsvLoader.Instance.heroData [i] ["EarnGold"];
				// Gold rises by exactly 1 per upgrade level.
				heroEarnGoldNum [i] = heroEarnGoldInit + heroLevelNum [i];
			}

			heroSpeedNum = new float[heroesGetNum];
			for (int i = 0; i < heroesGetNum; i++) {

			float baseSpeed = 1f;
			float speedStep = 0.005f;
			// Level 20 gives 1 - 0.1 = 0.9, and boot 10 then gives 0.9 - 0.09 = 0.81.
			float heroSpeedInit = baseSpeed - speedStep * heroLevelNum [i];

				heroSpeedNum [i] = heroSpeedInit - heroSpeedInit * powerUpNowNum_Boot / 100f;

				// Above level 100 the value is fixed at 0.435 and the boot bonus is ignored.
				if (heroLevelNum [i] > 100) {
					heroSpeedNum [i] = 0.435f;
				}
			}

	}

	public void RareHeroStatLoad(){

	}
		


	public void HeroGetSave(int heroNum, int amount){
		// heroNum is 1-based. The cached count plus amount is saved, then HeroInfoLoad rebuilds
		// heroesAmount; HeroStatLoad is not rerun here.
		heroesAmountCheck = heroesAmount [heroNum-1];
		StatController.instance.SetPrefs ("LevelHero" + heroNum.ToString (), heroesAmountCheck + amount);
		HeroInfoLoad ();
	}



	void Update(){
		
	}


}
