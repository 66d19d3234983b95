/*
 * Animates a rare-hero sprite with two self-restarting coroutine loops started in Start. One hops
 * the object by a small random offset every 6 to 13 seconds and flashes its attack frame. The
 * other, while monsterDefenseMode is on, spawns an attack effect and sends damage to the
 * "boss"-tagged object at the hero's attack-speed interval. The hero can also be dragged with the
 * mouse, and stats and prefabs are indexed by rareheroIdNum - 1, so ids start at 1.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using tk2dRuntime.TileMap;
using UnityEngine;

public class RareHeroControl : MonoBehaviour {
	
	//희귀 영웅 번호별 배정
	public int rareheroIdNum;
	
	//스프라이트 이미지 변경을 위한 선언
	tk2dSprite rareHeroSprite;
	
	Vector3 dist;
	float posX;
	float posY;
	
	private float jposX;
	private float jposY;
	
	private bool facingRight;
	private bool firstJump;
	
	//hero 케릭터 공속에 따른 동작
	private float attackSpeed;
	private int attackPower;
	
	//몬스터 공격 파티클 생성용 스크립트
	private RareHeroManager rareHeroManagerScript;
	
	
	
	// Use this for initialization
	void Awake () {

		rareHeroManagerScript = GameObject.Find ("RareHeroManager").GetComponent<RareHeroManager>();
		
		firstJump = false;
	}
	
	
	void Start () {
		
		rareHeroSprite = this.GetComponent<tk2dSprite> ();
		
		HeroMoveRepeating ();
		
		//	공격부 함수 (방어모드 몬스터인 경우만 해당)
		MonsterAttackOrder ();
	}
	
	
	//위치 이동을 반복실행하기 위한 함수와 코루틴
	
	//랜덤 시간을 가진 반복 콜을 해줌
	public void HeroMoveRepeating(){
		//moveRandomRate을 바깥에서 받아서 coroutine으로 실행
		float moveRandomRate = Random.Range (2f, 15f);
		// Each cycle starts the next one only after its wait ends, so one loop runs at a time;
		// calling this from outside adds a second, parallel loop.
		StartCoroutine ("HeroMoveRepeat", moveRandomRate);
	}
	
	public IEnumerator HeroMoveRepeat(float moveRandomRate){
		
		float repeatNum = Random.Range (6f, 13f);
		
		HeroMoving ();
		
		int mentType = Random.Range (0, 5);
		
		if (mentType >= 3) {
			
		} 
		
		yield return new WaitForSeconds (repeatNum);
		
		HeroMoveRepeating ();
	}
	
	
	
	//점프만 가능
	private void HeroMoving(){
		
		JumpDirection ();
		
		// The call made from Start only sets the flag, so the hero turns but does not move at
		// first. Later hops are relative 0.2-second tweens, skipped while moveCheck is "off".
		if (!firstJump){
			firstJump = true;
		} else if (HeroInfoManager.Instance.moveCheck != "off"){
			this.gameObject.transform.DOLocalMove(new Vector3(jposX, jposY, 0f),0.2f).SetEase(Ease.InOutCubic).SetRelative(true);
		}
		
		StartCoroutine ("AttackPlaySprite");
		
	}
	
	void JumpDirection(){
		
		jposX = Random.Range (-0.7f, 0.7f);
		jposY = Random.Range (-0.6f, 0.6f);
		
		// The hero flips only when the sign of jposX disagrees with its facing. facingRight starts
		// false, so the first positive offset flips it, and an offset of exactly 0 never does.
		if ((jposX < 0f) && (facingRight == true)){
			
			FlipCharacter();
			facingRight = false;
			
		} else if ((jposX > 0f) && (facingRight == false)){
			FlipCharacter();
			facingRight = true;
		}
	}
	
	public void FlipCharacter()	{
		
		Vector3 Scaler = transform.localScale;
		Scaler.x *= -1; //x축 flip인거임
		transform.localScale = Scaler;
	}
	
	
	
	void OnMouseDown(){
		
		// Keeps the grab offset between the cursor and the object's screen position, so dragging
		// does not snap the object's center to the cursor.
		dist = Camera.main.WorldToScreenPoint (this.transform.position);
		
		posX = (Input.mousePosition.x - dist.x);
		posY = (Input.mousePosition.y - dist.y);
		 
	}
	
	void OnMouseDrag(){
		
		// Reusing dist.z keeps ScreenToWorldPoint at the object's original camera depth.
		Vector3 currentChange = new Vector3 (Input.mousePosition.x - posX, Input.mousePosition.y - posY, dist.z);
		
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(currentChange);
		
		this.transform.position = worldPos;
		
	}
	
	
	
	private IEnumerator AttackPlaySprite(){
		
		rareHeroSprite.SetSprite ("nhero" + rareheroIdNum.ToString() +"_1");
		yield return new WaitForSeconds (0.3f);
		rareHeroSprite.SetSprite ("nhero" + rareheroIdNum.ToString());
	}
	
	
	
	private void MonsterAttackOrder(){
		
		// Stats are reread every cycle, so changes take effect on the next attack; a rareheroIdNum
		// of 0 would index -1 and throw.
		attackPower = HeroInfoManager.Instance.rareHeroAttackNum [rareheroIdNum - 1];
		attackSpeed = HeroInfoManager.Instance.rareHeroSpeedNum [rareheroIdNum - 1];

		StartCoroutine (MonsterAttack ());

	}

	private IEnumerator MonsterAttack(){
		
		if (HeroInfoManager.Instance.monsterDefenseMode) {

			float posXNum = this.gameObject.transform.position.x;
			float posYNum = this.gameObject.transform.position.y;
			Vector3 attackTransform = new Vector3 (posXNum, posYNum + 0.2f, 0f);

			// Damage lands 0.7 seconds after the effect spawns, and BossDamageCall checks the mode
			// again then.
			Invoke ("BossDamageCall", 0.7f);
			Instantiate (rareHeroManagerScript.rareHeroAttackObject [rareheroIdNum - 1], attackTransform, Quaternion.identity);

			rareHeroSprite.SetSprite ("nhero" + rareheroIdNum.ToString () + "_1");
			yield return new WaitForSeconds (0.1f);
			rareHeroSprite.SetSprite ("nhero" + rareheroIdNum.ToString ());

			SoundManager.Instance.PlaySound (SoundManager.Instance.attackCuteClip);
		}
		
		yield return new WaitForSeconds (attackSpeed);
		
		MonsterAttackOrder ();
	}

	private void BossDamageCall(){
		if (HeroInfoManager.Instance.monsterDefenseMode) {
			// If no object has the "boss" tag, FindGameObjectWithTag returns null and SendMessage
			// throws.
			GameObject bossSpriteObj = GameObject.FindGameObjectWithTag ("boss");
			bossSpriteObj.SendMessage ("BossDamage", attackPower);
		}
	}
	
	//몬스터의 Z값에 따라서 레이어 출력하는 것 
	
	void Update(){
		
		rareHeroSprite = this.gameObject.GetComponent<tk2dSprite>();
		
		//Layer 설정
		Vector3 heroRare = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.y); 
		// Copies y into z every frame, so draw depth follows the hero's height on screen.
		rareHeroSprite.transform.position = heroRare;
	}
}
