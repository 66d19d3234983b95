using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BossControl : MonoBehaviour {

	// 보스 체력바
	public tk2dUIProgressBar bossEnergybar;
	// 보스몹 증서 넘버
	public int bossObjectNum;
	// 데미지 넘버표시
	public tk2dTextMesh damageNumLabel;
	// 보스 무브 타입
	public string moveType;
	

	private int bossLevel;
	private int bossEnergy;
	private int bossNowEnergy;
	private float bossSpeedNum;
	// 보스 애니메이션
	private tk2dSpriteAnimator anim;
	
	private DefenseManager defenseManagerScript;
	private NavigationManager navigationManagerScript;

	void Awake () 
	{
		defenseManagerScript = GameObject.Find("DefenseManager").GetComponent<DefenseManager>();
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Start ()
	{
		bossLevel = defenseManagerScript.nowbossNum;
		// bossObjectNum is 1-based and indexes bossEnergyNum at bossObjectNum-1.
		bossEnergy = defenseManagerScript.bossEnergyNum[bossObjectNum-1];
		Debug.Log("Boss Energy : " +bossEnergy);
		bossNowEnergy = bossEnergy;
		bossEnergybar.Value = 1.0f;

		float normalSpeed = 24.0f;
		// The percent raises the walk duration, so a higher value slows the boss, e.g. 24 +
		// 24*25/100 = 30 seconds.
		bossSpeedNum = normalSpeed + (normalSpeed * HeroInfoManager.Instance.guardianNowNum_1) / 100;
		
		BossMoving();
	}

	void BossMoving()
	{
		// The boss walks 16 units left over bossSpeedNum seconds; finishing the walk counts as a
		// failure.
		gameObject.transform.DOLocalMove( new Vector3( -16.0f, 0f, 0f), bossSpeedNum).SetEase(Ease.Linear).OnComplete(EndBossMove).SetRelative();
	}
	
	// 보스 공격력 연산
	void BossReduceEnergy (int attackNum)
	{
		bossNowEnergy = bossNowEnergy - attackNum;

		// 보스 잡았을 때 클리어 보상
		if (bossNowEnergy <= 0 )
		{
			DeadAction();
		}

		// The bar value goes negative after an overkill.
		float bossEnergyFloat = (float)bossNowEnergy / (float)bossEnergy;
		bossEnergybar.Value = bossEnergyFloat;
	}
	
	// 보스 지나가기
	IEnumerator FailBossClear ()
	{
		// 몬스터 디펜스 모드 비활성화
		HeroInfoManager.Instance.monsterDefenseMode = false;

		// 보스 소환 시간 초기화_알림  Boss!!
		StatController.instance.SetPrefs("bossCallTimeNow", 0);
		defenseManagerScript.BossCallManager();

		yield return new WaitForSeconds (0.2f);
		// 몬스터 터지는 효과
		float randomPositionX = transform.position.x;
		float randomPositionY = transform.position.y;
		Vector3 effectPosition = new Vector3(randomPositionX - 0.3f, randomPositionY - 0.2f, 0f);
		Instantiate(defenseManagerScript.destroyEffect, effectPosition, Quaternion.identity);
		SoundManager.Instance.PlaySound(SoundManager.Instance.destroyClip);

		// Bgm Change
		navigationManagerScript.BgmChanger();
	
		// 현재 몬스터 파괴
		Destroy(gameObject);
	}

	// 보스 공격 당했을 때
	public void BossDamage (int heroAttack)
	{
		// 몬스터 데미지 불러오기
		int demageNumber = heroAttack;

		damageNumLabel.text = "-" + demageNumber.ToString();
		BossReduceEnergy(demageNumber);
		
		// One hit in fifteen, on average, spawns the extra particle, since only the value 5 of
		// 0..14 triggers it.
		int damageTimes = Random.Range(0,15);
		if(damageTimes == 5)
		{
			// 랜덤으로 생성된 좌표에 파티클 효과 생성
			float randomPositionX = transform.position.x;
			float randomPositionY = transform.position.y;
			Vector3 effectPosition = new Vector3(randomPositionX - 0.3f, randomPositionY - 0.2f, 0f);
			Instantiate(defenseManagerScript.damageEffect, effectPosition, Quaternion.identity);
		}
		// 몬스터 데미지 표기하기
		float damageLabelPositionX = gameObject.transform.position.x - 0.35f;
		float damageLabelPositionY = gameObject.transform.position.y + 0.6f;
		Vector3 damageNumPosition = new Vector3(damageLabelPositionX, damageLabelPositionY, 0f);
		Instantiate(damageNumLabel, damageNumPosition, Quaternion.identity);
	}
	
	// 보스 쓰러졌을 때
	void DeadAction ()
	{
		// The death clip name depends on bossObjectNum; the clear runs only when that clip
		// completes. The walk stops, so it can't also end as a failure.
		gameObject.transform.DOKill();
		anim.Play("Boss_dead" + bossObjectNum.ToString());
		anim.AnimationCompleted = HitCompleteDelegate;
	}

	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		anim.Stop();
		ClearBossMob();
	}

	void ClearBossMob ()
	{
		// The clear path reuses the failure coroutine to reset the timer and remove the boss; the
		// reward is paid afterwards.
		StartCoroutine(FailBossClear());
		// 몬스터 디펜스 모드 비활성화
		HeroInfoManager.Instance.monsterDefenseMode = false;
		// 보스 격파 보상 지급
		defenseManagerScript.BossClearReward();
	}

	// 보스 제한시간 지나갔을 때
	void EndBossMove()
	{
		StartCoroutine(FailBossClear());
	}

	void Update () 
	{
		
		if(moveType == "walk")
		{
			tk2dSprite monsterObjectSprite = gameObject.GetComponent<tk2dSprite>();
			 // Copies y into z so bosses lower on screen are drawn in front.
			 Vector3 pos = new Vector3( transform.position.x, transform.position.y, transform.position.y);
			 monsterObjectSprite.transform.position = pos;
		}
	}
}
