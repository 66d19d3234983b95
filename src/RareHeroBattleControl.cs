/*
 * Drives one summoned hero in a god monster battle. Start reads its speed, power and energy by
 * heroIdNum and begins a repeating attack. Each attack flashes an attack sprite, spawns an effect
 * and, a second later, sends damage to the object tagged godmon if the stage is still playing.
 * Hits from godattack colliders lower its energy by GodManager's attack value until the hero is
 * removed. The player can drag it sideways, and Update moves it back to a fixed spot if it leaves
 * the allowed range.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

// 골드 소환영웅 배틀 조정
public class RareHeroBattleControl : MonoBehaviour {

	// GoldHeroManager에서 가져가는 값
	public string heroType;
	public int heroIdNum;

	// 마우스로 이동시키기
	private Vector3 dist;
	private float posX;
	private float posY;
	
	private tk2dSpriteAnimator anim;
    private tk2dSprite heroSprite;
    private tk2dSprite mySprite;
    
    // 타격 당하는 몬스터 확인
    private GameObject monsterObjectFind;

    // 체력바, 영웅 최대 체력 : Energy, 영웅 현재 체력 : Hero
    public tk2dUIProgressBar heroEnergybar;
    private int heroMaxEnergy;
    private int heroNowEnergy;
    private float attackSpeed;
    private int attackPower;
    
    // 데미지 넘버표시
    public tk2dTextMesh damageNumLabel;

    private BattleStageManager battleStageManagerScript;
    private BattleHeroManager battleHeroManagerScript;
    
    private GodManager godManagerScript;
    
    
    void Awake () 
	{
		// 스크립트 불러오기
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
        battleHeroManagerScript = GameObject.Find("BattleHeroManager").GetComponent<BattleHeroManager>();
        godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();
    }
	
	void Start () 
	{
		heroSprite = GetComponent<tk2dSprite>();
		
		// 몬스터 정보 불러오기
		attackSpeed = HeroInfoManager.Instance.rareHeroSpeedNum[heroIdNum-1];
		attackPower = HeroInfoManager.Instance.rareHeroAttackNum[heroIdNum-1];
		
		// 몬스터 최대 체력 불러오기
		heroMaxEnergy = HeroInfoManager.Instance.rareHeroEnergyNum[heroIdNum-1];
		heroNowEnergy = heroMaxEnergy;

		// 몬스터 랜덤 공격 속도
		var delayDefault = Random.Range(0.0f, 0.6f);
		var delayFinal = Random.Range(0.2f, 0.6f);

		// The random first delay of 0 to 0.6 s staggers heroes spawned together; after that the
		// attack repeats every attackSpeed seconds.
		InvokeRepeating("AttackPlay", delayDefault, attackSpeed);
	}

	void AttackPlay()
	{
		// The repeat keeps firing when the stage isn't "play", but does nothing then.
		if(battleStageManagerScript.battleCondition == "play")
		{
			StartCoroutine("AttackPlaySprite");
			AttackEffect();
			// 움직이기.
			gameObject.transform.DOLocalJump(new Vector3(0, 0, 0), 0.05f, 1, 0.1f).SetEase(Ease.InOutCubic).SetRelative();
		}
	}

	// 몬스터 공격시 모션 감지
    IEnumerator AttackPlaySprite ()
    {
        // Sprite 변경
        heroSprite.SetSprite("nhero" +heroIdNum.ToString()+ "_1");
        // 대기
        yield return new WaitForSeconds (0.1f);
        // Sprite 변경
        heroSprite.SetSprite("nhero" +heroIdNum.ToString());
    }
	
	void AttackEffect()
	{
		// 공격이펙트 생성
		float effectPositionX = gameObject.transform.position.x;
		float effectPositionY = gameObject.transform.position.y;
		Vector3 effectPosition = new Vector3(effectPositionX, effectPositionY, 0f);
		Instantiate(battleHeroManagerScript.rareHeroAttackEffect[heroIdNum-1], effectPosition, Quaternion.identity);

		// 몬스터 데미지 주기 시간에 1초를 빼줌
		Invoke("MonsterDamage", 1.0f);
		SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);
	}
	
	void MonsterDamage()
	{
		if(battleStageManagerScript.battleCondition == "play")
		{
			monsterObjectFind = GameObject.FindGameObjectWithTag("godmon");
			monsterObjectFind.SendMessage("MonsterDamage", attackPower);
		}
	}
	
	
	void OnTriggerEnter2D( Collider2D other )
    {
		if(other.gameObject.CompareTag("godattack"))
		{
			// The attack object is told to remove itself before this hero takes damage.
			other.gameObject.SendMessage("DestroyEffect");
			HeroDamageEffect();
		}
	}
	
	
	void HeroDamageEffect()
	{
		// 몬스터 공격이펙트 생성
		float effectPositionX = gameObject.transform.position.x;
		float effectPositionY = gameObject.transform.position.y;
		Vector3 effectPosition = new Vector3(effectPositionX, effectPositionY, 0f);
		Instantiate(battleHeroManagerScript.heroDamageEffect, effectPosition, Quaternion.identity);
		
		// 몬스터 데미지 불러오기
		int demageNumber = godManagerScript.godAttackNumFinal;
		// The damage number shows on every hit, even after the stage stops; only the energy loss
		// is skipped then.
		damageNumLabel.text = "-" + demageNumber.ToString();
		
		// 몬스터 데미지 표기하기
		float damageLabelPositionX = gameObject.transform.position.x - 1.0f;
		float damageLabelPositionY = gameObject.transform.position.y + 0.2f;
		Vector3 damageNumPosition = new Vector3(damageLabelPositionX, damageLabelPositionY, 0f);
		Instantiate(damageNumLabel, damageNumPosition, Quaternion.identity);
		
		// 게임 중일 때만 몬스터 데미지 공격 주기
		if(battleStageManagerScript.battleCondition != "stop")
		{
			HeroReduceEnergy();
		}
	}
	
	void HeroReduceEnergy()
	{
		// 에너지가 0보다 클 때 	
		if(heroNowEnergy > 0)
		{
			// 에너지 감소
			heroNowEnergy = heroNowEnergy - godManagerScript.godAttackNumFinal;
			float heroEnergyFloat = (float)heroNowEnergy / (float)heroMaxEnergy;
            heroEnergybar.Value = heroEnergyFloat;
		}
		if(heroNowEnergy <= 0)
		{
			DestroyHero();
		}
	}
	
	// 영웅 파괴하기
	void DestroyHero()
	{
		// The manager is told first, before this object is destroyed.
		battleHeroManagerScript.HeroAmountCount();
		Destroy(gameObject);
	}

	void OnMouseDown()
	{
		dist = Camera.main.WorldToScreenPoint(transform.position);
		// Stores the offset between the mouse and the hero on screen so the hero doesn't jump to
		// the cursor.
		posX = Input.mousePosition.x - dist.x;
		posY = Input.mousePosition.y - dist.y;
	}

	void OnMouseDrag()
	{
		if( gameObject.transform.position.x <= 0.8f)
		{
			if( gameObject.transform.position.x >= -6.5f)
			{
				// Only x follows the mouse; y and depth stay as they were at the press. The range
				// check uses the position before the move, so one drag step can leave the range,
				// and Update then resets it.
				Vector3 curPos = new Vector3(Input.mousePosition.x - posX, 
							dist.y, dist.z);
				Vector3 worldPos = Camera.main.ScreenToWorldPoint(curPos);
				transform.position = worldPos;
			}
	   	}
	}
   
    void Update () 
	{
		// 영웅 이동 제한 하기
		if(gameObject.transform.position.x > 0.8f || gameObject.transform.position.x < -6.5f)
		{
			// Outside x from -6.5 to 0.8, the hero snaps to (-3, -0.62).
			Vector3 heroPosition = new Vector3(-3.0f, -0.62f, 0f);
			gameObject.transform.position = heroPosition;
		}
	}
}
