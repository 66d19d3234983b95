/*
 * Runs the timed boss summon and its rewards. BossCallManager reloads boss energies and the clear
 * level, then starts BossCallAction. BossCallAction runs the BossCallTime countdown and, when the
 * remaining wait ends, spawns a boss through BossInstantiate and BossInstantiateRun, which also
 * turn on defense mode and switch the music. BossCallByRuby stops both stored coroutines and
 * spawns a chosen boss at once. BossClearReward updates saved progress and pays rubies or gold,
 * spraying reward objects from the boss.
 */
using UnityEngine;
using System.Collections;

public class DefenseManager : MonoBehaviour {

	// 보스몬스터 오브젝트
	public GameObject[] bossCollection;
	// 보스몬스터 에너지량
	public int[] bossEnergyNum;

	public int bossClearLevel;
	public int nowbossNum;
	
	// 중간에 생성시 이펙트
	public GameObject damageEffect;
	public GameObject destroyEffect;

	// 보스 소환 타이머
	private int bossCallTimeNow;
	private int bossCallTimeMax;

	public UILabel timeLabel;
	public UILabel timeLabel2;
	public GameObject timeLabe2Object;

	public GameObject rubyObject;
	public GameObject coinObject;
	
	private int rewardCount;
    private float bossPositionX;
	private float bossPositionY;
	private string rewardTypeName;

	private NavigationManager navigationManagerScript;
	
	/// <summary>
	/// These are kept as fields so BossCallByRuby can stop the exact running instances.
	/// </summary>
	IEnumerator coroutine1;
	IEnumerator coroutine2;
	
	
	void Awake () 
	{
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
	
		// 보스 소환 시간 10분(600)초
		bossCallTimeMax = 600;
	}

	void Start () 
    {
		CsvDataLoad();
		BossCallManager();
    }

	public void CsvDataLoad ()
	{
		bossEnergyNum = new int[bossCollection.Length];

		// CSV 파일에서 Boss 정보 불러오기
		for(int i=0; i < bossCollection.Length; i++)
		{
			// Reads row i of the boss table, so the table needs a row for every boss object.
			// Energy is cut by guardianNowNum_2 percent in integer math: 1000 with 15 gives 1000 -
			// 150 = 850.
			int tempEnergyNum = (int)CsvLoader.Instance.bossData[i]["BossEnergy"];
			bossEnergyNum[i] = tempEnergyNum - (tempEnergyNum * HeroInfoManager.Instance.guardianNowNum_2) /100;
		}
	}

    void BossInstantiate()
    {
		// 보스몹 골고루 생성
		nowbossNum = Random.Range(0, bossClearLevel);
		BossInstantiateRun();
	}

	void BossInstantiateRun()
	{
		navigationManagerScript.DefensePopClose();

		timeLabel.gameObject.SetActive(false);
		timeLabe2Object.gameObject.SetActive(false);
		
		// 몬스터 디펜스 모드 활성화
		HeroInfoManager.Instance.monsterDefenseMode = true;

		// 보스몬스터 오브젝트 생성 및 이동
		Vector3 effectPosition = new Vector3(7.0f, 0f, 0f);
		Instantiate(bossCollection[nowbossNum], effectPosition, Quaternion.identity);
		
		BgmStater();
	}
	
	// 보스몹 소환 리쿼스트
	public void BossCallManager()
	{
		CsvDataLoad();
		
		bossClearLevel = StatController.instance.GetPrefsInt("bossClear");

		coroutine1 = BossCallAction();
		coroutine2 = BossCallTime(bossCallTimeMax);
		StartCoroutine(coroutine1);

		timeLabel.gameObject.SetActive(true);
        timeLabe2Object.gameObject.SetActive(true);
	}
	
	
    IEnumerator BossCallAction ()
    {
		
		// The break makes the body run once. The wait is the time left: with 450 of 600 seconds
		// saved it waits 150, while the countdown runs alongside.
		while(true)
		{		
			bossCallTimeNow = StatController.instance.GetPrefsInt("bossCallTimeNow");
			
			StartCoroutine(coroutine2);
			
			yield return new WaitForSeconds (bossCallTimeMax - bossCallTimeNow);
			BossInstantiate();
			break;
		}
    }
	
	// 보스 BGM 시작
	void BgmStater()
    {
		SoundManager.Instance.Stop();
		SoundManager.Instance.PlayMusic(SoundManager.Instance.bossDefenseBgm, true);
	}
	
	public IEnumerator BossCallTime (int maxTime) 
	{
		int currentTime = StatController.instance.GetPrefsInt("bossCallTimeNow");
		
		while(currentTime < maxTime) 
		{
			yield return new WaitForSeconds(1);
			// Each second is written back, so a later BossCallManager resumes from this count;
			// BossControl's FailBossClear sets it to 0 before calling again.
			currentTime++;
			StatController.instance.SetPrefs("bossCallTimeNow", currentTime);
			
			// This works out to maxTime - currentTime, e.g. 125 seconds shown as 02:05.
			int remainTime = maxTime - (maxTime * currentTime / maxTime); 
			float minute = Mathf.FloorToInt(remainTime / 60);
			float second = remainTime % 60;
			timeLabel.text = string.Format ("{0:00}:{1:00}", minute, second);
			timeLabel2.text = string.Format ("{0:00}:{1:00}", minute, second);

			if(HeroInfoManager.Instance.monsterDefenseMode)
			{
				Debug.Log("Defense mode!!!");
				break;
			}
        }
    }
	
	// 보스몬스터 소환 RUBY 방식
	public void BossCallByRuby(int boss)
	{
		StopCoroutine(coroutine1);
		StopCoroutine(coroutine2);
		nowbossNum = boss;
		BossInstantiateRun();
	}
	
	// 보스 클리어 보상
	public void BossClearReward ()
	{
		// 클리어 스테이 변경
		if(bossClearLevel < nowbossNum+1)
		{
			StatController.instance.SetPrefs("bossClear", nowbossNum+1);
			int bossLeader = nowbossNum+1;
			UM_GameServiceManager.Instance.SubmitScore("new leaderboard3", bossLeader);
			int bossAchiv = StatController.instance.GetPrefsInt("bossClear");
			if(bossAchiv == 5)
			{
				UM_GameServiceManager.Instance.UnlockAchievement("new achievment3");
			}
		}
		
		// 보스처치 수
		int bossListNum = nowbossNum+1;
		int bossKillNum = StatController.instance.GetPrefsInt("bossKill"+ bossListNum.ToString());
		bossKillNum = bossKillNum + 1;
		StatController.instance.SetPrefs("bossKill"+bossListNum.ToString(), bossKillNum);
		
		// 보스처치 보상 단계
		int rewardLevel = StatController.instance.GetPrefsInt("bossReward"+bossListNum.ToString());		
		// At most one tier step per kill, checked from the highest. The first kill gives 20
		// rubies, a kill at 40 or more gives 200, and one at 100 or more gives 2000. Every other
		// kill pays 1000 gold per list number, e.g. 3000 for boss 3.
		if(rewardLevel == 2 && bossKillNum >= 100)
		{
			StatController.instance.SetPrefs("bossReward"+bossListNum.ToString(), 3);
			CoinManager.Instance.AddRubys(2000);
			CoinObjectStart("ruby");
		}
		else if(rewardLevel == 1 && bossKillNum >= 40)
		{
			StatController.instance.SetPrefs("bossReward"+bossListNum.ToString(), 2);
			CoinManager.Instance.AddRubys(200);
			CoinObjectStart("ruby");
		}
		else if(rewardLevel == 0 && bossKillNum >= 1)
		{
			StatController.instance.SetPrefs("bossReward"+bossListNum.ToString(), 1);
			CoinManager.Instance.AddRubys(20);
			CoinObjectStart("ruby");
		}
		else
		{
			int reward = 1000 * bossListNum;
			CoinManager.Instance.AddCoins(reward);
			
			CoinObjectStart("gold");
		}
	
		CoinManager.Instance.AddStones(1);
	}

	void CoinObjectStart(string rewardType)
	{
		// 몬스터 오브젝트 찾아오기
		GameObject monsterObject = GameObject.FindGameObjectWithTag("boss");
		bossPositionX = monsterObject.transform.position.x;
        bossPositionY = monsterObject.transform.position.y;
		
		rewardCount = 0;
		rewardTypeName = rewardType;

		StartCoroutine(CoinObjectAction());
	}

	IEnumerator CoinObjectAction ()
    {
		Vector3 effectPosition = new Vector3(bossPositionX, bossPositionY, 0f);
        if(rewardTypeName == "gold")
		{
			Instantiate(coinObject, effectPosition, Quaternion.identity);
		}
		else
		{
			Instantiate(rubyObject, effectPosition, Quaternion.identity);
		}
		rewardCount++;
		
		yield return new WaitForSeconds (0.005f);
        	
		// Restarts itself until 15 objects exist. The fields are shared, so a new CoinObjectStart
		// resets the count.
		if(rewardCount < 15)
		{
			StartCoroutine(CoinObjectAction());
		}
    }

	void Update () 
	{	
	}
}
