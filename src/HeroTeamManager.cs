/*
 * Spawns and counts the hero team for a dungeon run. Start spawns the normal heroes from
 * HeroInfoManager counts, then finds the rare heroes with a nonzero level and spawns up to three
 * of them at fixed spots, adding each spawn to heroAmount. HeroDungeonControl calls
 * HeroAmountCount when a hero dies; the death that takes heroAmount from 1 to 0 stops the dungeon,
 * opens game over and records a dungeonPlay mission. DungeonStageManager and HeroDungeonControl
 * read heroAmount for labels and effect rates.
 */
using UnityEngine;

public class HeroTeamManager : MonoBehaviour {

	public GameObject[] heroObjectList;
	public GameObject[] heroAttackEffect;
	public GameObject heroDamageEffect;

	Vector3 heroPosition;

	Vector3 effectPosition;

	public tk2dUIProgressBar progressBar;

	//heroAmount
	public int heroAmount;
	public int rareHeroAmount;
	public int rareHeroTypeAmount;
	public int rareHeroGetAmount;

	public GameObject[] rareHeroObjectList;
	public GameObject[] rareHeroAttackEffect;

	public int[] activatedHeroCheck;
	public int inGameHeroNum_Center;
	public int inGameHeroNum_Left;
	public int inGameHeroNum_Right;
	public int activatedHeroAmount;
	private int countNum;

	//rarPosionSetting
	private Vector3 rareHeroPosition1;
	private Vector3 rareHeroPosition2;
	private Vector3 rareHeroPosition3;

	//외부 스크립트 참조 변수
	private DungeonStageManager dungeonStageManagerScript;

	void Awake(){

		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();

	}

	// Use this for initialization
	void Start () {

		HeroInitialize ();

		rareHeroTypeAmount = HeroInfoManager.Instance.rareHeroTypeAmount;
		//영웅들이 생성 되었네요
		CheckRareHeroAmount ();
	}

	public void HeroInitialize(){

		//heroesAmount
		for (int j = 0; j < HeroInfoManager.Instance.heroesGetNum; j++) {
			for (int i = 0; i < HeroInfoManager.Instance.heroesAmount [j]; i++) {
				//Initial heroList
				float AutoPosion_1 = Random.Range (-5.5f, -0.8f);

				heroPosition = new Vector3 (AutoPosion_1, -0.62f, 0f);

				Instantiate (heroObjectList[j], heroPosition, Quaternion.identity);

				//Add heroAmount
				this.heroAmount++;
			}
		}
	}

	public void HeroAmountCount(){
		// Only the death that finds exactly one hero left ends the run; every other call just
		// decrements.
		if (heroAmount == 1) {
			heroAmount--;
			dungeonStageManagerScript.dungeonCondition = "stop";
			dungeonStageManagerScript.GameOverOpen ();

			//미션 처리
			MissionManager.Instance.MissionDataSave ("dungeonPlay", 1);
		} else {
			heroAmount--;
		}
	}

	public void CheckRareHeroAmount(){
		activatedHeroAmount = 0;
		countNum = 0;

		//활성화된 영웅 수를 체크
		for (int i = 0; i < rareHeroTypeAmount; i++) {
			if (HeroInfoManager.Instance.rareHeroLevelNum [i] != 0) {
				activatedHeroAmount++;
			}
		}

		//활성화된 영웅 종류
		activatedHeroCheck = new int[activatedHeroAmount];

		//영웅 타겟 넘버
		for (int i = 0; i < rareHeroTypeAmount; i++) {
			if (HeroInfoManager.Instance.rareHeroLevelNum [i] != 0) {
				activatedHeroCheck [countNum] = i+1;
				countNum++;
			}
		}



		RareHeroInDungeon();
	}

	//던전에 전투 가능 영웅 출연
	public void RareHeroInDungeon(){

		rareHeroPosition1 = new Vector3(-5f, -0.57f,0f);
		rareHeroPosition2 = new Vector3(-4.7f, -0.57f,0f);
		rareHeroPosition3 = new Vector3(-4.4f, -0.57f,0f);

		//random hero Setting
		if (activatedHeroAmount >= 3) {
		//3마리 이상의 희귀 영웅이라면

		//로비에서 구한 영웅들 
			inGameHeroNum_Center = StatController.instance.GetPrefsInt ("RandomRareHero1");
			inGameHeroNum_Left = StatController.instance.GetPrefsInt ("RandomRareHero2");
			inGameHeroNum_Right = StatController.instance.GetPrefsInt ("RandomRareHero3");

		Instantiate (rareHeroObjectList[inGameHeroNum_Left-1], rareHeroPosition1, Quaternion.identity);
		Instantiate (rareHeroObjectList[inGameHeroNum_Center-1], rareHeroPosition2, Quaternion.identity);
		Instantiate (rareHeroObjectList[inGameHeroNum_Right-1], rareHeroPosition3, Quaternion.identity);

		//Add activatedHeroAmount
		this.heroAmount = this.heroAmount + 3;

		} else if (activatedHeroAmount == 2) {
			// With two unlocked, the first type goes to the middle spot and the second to the
			// left; with one, it goes to the middle.
			inGameHeroNum_Center = activatedHeroCheck[0];
			inGameHeroNum_Left = activatedHeroCheck[1];

			Instantiate (rareHeroObjectList[inGameHeroNum_Left-1], rareHeroPosition1, Quaternion.identity);
			Instantiate (rareHeroObjectList[inGameHeroNum_Center-1], rareHeroPosition2, Quaternion.identity);

			//Add activatedHeroAmount
			this.heroAmount = this.heroAmount + 2;
		} else if (activatedHeroAmount == 1) {
			inGameHeroNum_Center = activatedHeroCheck[0];
			Instantiate (rareHeroObjectList[inGameHeroNum_Center-1], rareHeroPosition2, Quaternion.identity);

			//Add activatedHeroAmount
			this.heroAmount++;
		}

	}
	
	// Update is called once per frame
	void Update () {
	}
}
