/*
 * Sets up one god monster battle. Start reads the monster number and level from
 * BattleStageManager, and CsvDataLoad reads that monster's base stats. StatSetting scales them by
 * level, fills the reward label and spawns the monster with a full energy bar. MonsterEnergyReduce
 * takes hits and, at zero, stops the stage and runs LyingMonster to save progress and open the
 * result screens.
 */
using UnityEngine;
using System.Collections;

public class GodManager : MonoBehaviour {

	// 보스몬스터 오브젝트
	public GameObject[] godMonsterObject;

	// 보스몬스터 공격이펙트
	public GameObject[] godAttackEffect;

	// 보스몬스터 데이타 불러오기
	private int godMonsterNum;
	private int godLevelNum;
	private int godAttackNum;
	private int godAddAttackNum;
	private int godEnergyNum;
	private int godAddEnergyNum;
	private int rewardNum;

	public int godAttackNumFinal;
	public int godEnergyNumFinal;
	public float godSpeedNumFinal;
	public int rewardNumFinal;
	
	private int monsterMaxEnergy;
	private int monsterNowEnergy;
	private bool monsterClearCheck;

	// 보스 몬스터 공격 이펙트
	public GameObject damageEffect;
	// 보스 몬스터 흔적 (천천히 사라짐)
	public GameObject disappearEffect;
	// 보스 에너지바
	public GameObject godEnergySet;
	public UISlider godEnergySlider;

	private BattleStageManager battleStageManagerScript;
	
	void Awake () 
	{
		// 스크립트 불러오기
		battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
	}

	void Start () 
	{
		//몬스터 레벨정보 불러오기
		godMonsterNum = battleStageManagerScript.godListNum;
		godLevelNum = battleStageManagerScript.godLevelNum;
		CsvDataLoad();

		godEnergySet.SetActive(false);
	}
	
	// CSV 파일에서 Boss 정보 불러오기
	void CsvDataLoad()
	{
		// godListNum is 1-based, so monster 1 reads row 0.
		godAttackNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum-1]["GodAttack"];
		godAddAttackNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum-1]["GodAddAttack"];
		godEnergyNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum-1]["GodEnergy"];
		godAddEnergyNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum-1]["GodAddEnergy"];
		rewardNum = (int)CsvLoader.Instance.godMonsterData[godMonsterNum-1]["BattleReward"];

		StatSetting();		
	}

	void StatSetting()
	{
		// Stats grow linearly for each level above 1: base 50, add 10 and level 4 give 50 + 30 =
		// 80.
		godAttackNumFinal = godAttackNum + godAddAttackNum * (godLevelNum-1);
		godEnergyNumFinal = godEnergyNum + godAddEnergyNum * (godLevelNum-1);

		float statLevelOption = 1.0f;
		float statSpeedOption = 0.02f;
		// Speed drops 0.02 per level, so level 10 gives 1.0 - 0.2 = 0.8.
		godSpeedNumFinal = statLevelOption - statSpeedOption * godLevelNum;

		rewardNumFinal = rewardNum + (godLevelNum-1);

		// An already cleared monster shows DefeatStonePoint instead of the level-scaled reward.
		if(battleStageManagerScript.godClearCheck == 1)
		{
			battleStageManagerScript.rewardStoneNumLabel.text = battleStageManagerScript.DefeatStonePoint.ToString();
		}
		else
		{
			battleStageManagerScript.rewardStoneNumLabel.text = rewardNumFinal.ToString();
		}

		MonsterInstantiate();
	}

	void MonsterInstantiate()
	{
		Vector3 effectPosition = new Vector3(6.0f, -1.3f, 0f);
		Instantiate(godMonsterObject[godMonsterNum-1], effectPosition, Quaternion.identity);

		// Energy is set after spawning, so the slider starts at 1.
		monsterMaxEnergy = godEnergyNumFinal;
		monsterNowEnergy = monsterMaxEnergy;
		
		float monsterEnergyFloat = (float)monsterNowEnergy / (float)monsterMaxEnergy;
		godEnergySlider.value = monsterEnergyFloat;
	}

	public void MonsterEnergyReduce(int damageNum)
	{
		// 에너지가 남아 있을 때 연산
		if(monsterNowEnergy > 0)
		{
			// 에너지 abs 차감
			monsterNowEnergy = monsterNowEnergy - damageNum;
			// 에너지 percent 
			float monsterEnergyFloat = (float)monsterNowEnergy / (float)monsterMaxEnergy;
			godEnergySlider.value = monsterEnergyFloat;
		}
		// 에너지가 0일 때
		if(monsterNowEnergy <= 0)
		{
			// 스테이지 멈추기
			battleStageManagerScript.battleCondition = "stop";

			// 보스몬스터 에너지바 끄기_사라지게 하기
			godEnergySet.SetActive(false);
			GameObject godmonObject = GameObject.FindGameObjectWithTag("godmon");
			godmonObject.SendMessage("DeadCondition");
			
			StartCoroutine("LyingMonster");
		}
	}

	
	IEnumerator LyingMonster ()
	{
		int savedGodLevel = StatController.instance.GetPrefsInt("godMonsterLevel" +godMonsterNum.ToString());
		// The saved level rises by one per win up to 30; a win at 30 marks the monster cleared
		// instead.
		if ( savedGodLevel < 30)
		{
			// 보스몬스터 클리어 - 데이타 저장
			StatController.instance.SetPrefs("godMonsterLevel" +godMonsterNum.ToString(), savedGodLevel + 1);
		}
		else if ( savedGodLevel == 30)
		{
			StatController.instance.SetPrefs("godMonsterClear" +godMonsterNum.ToString(), 1);
		}

		battleStageManagerScript.battleResult = "win";
		// The delays space out the result: the outcome is set, then 0.4 s to the game-over window,
		// then 1.2 s more to its extra contents.
		yield return new WaitForSeconds (0.4f);

		battleStageManagerScript.GameOverOpen();
		yield return new WaitForSeconds (1.2f);
		// 게임 오버 추가 창 보이게
		battleStageManagerScript.GameOverOpen_Contents();
	}


	void Update () {
	
	}


}
