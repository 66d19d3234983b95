/*
 * Controls one hero sprite on the field: random hops, timed attacks on the boss, dragging, and
 * evolution by a double tap. Start launches two loops that restart themselves. HeroMoveRepeat hops
 * and flashes the attack sprite every 6 to 13 s. MonsterAttack repeats every heroSpeedNum seconds
 * and, while monsterDefenseMode is on, schedules BossDamageCall to send attackPower to the "boss"
 * object. Quick taps on a hero with two or more copies merge every object tagged "heroN" into the
 * next id through HeroManager. When moveCheck is "off", releasing a dragged hero saves the
 * positions of all copies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class HeroControl : MonoBehaviour {

	public int heroIdNum;
	public string heroType;
	private bool firstJump;
	private tk2dSpriteAnimator anim;
	private tk2dSprite heroSprite;
	private Vector3 dist;
	private float posX;
	private float posY;
	private float jposX;
	private float jposY;
	private bool facingRight;
	private int sameHeroAmount;
	private float attackSpeed;
	private int attackPower;
	private int multiTouchCheck;
	private tk2dSprite mySprite;
	public GameObject miniGoldObject;
	private GameObject[] target;
	private GameObject[] positionTarget;
	private HeroManager heroManagerScript;
	private NavigationManager navigationManagerScript;

	void Awake () {
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		navigationManagerScript = GameObject.Find ("NavigationManager").GetComponent<NavigationManager>();
		firstJump = false;
	}

	void Start () {
		heroSprite = GetComponent<tk2dSprite>();
		anim = GetComponent<tk2dSpriteAnimator>();
		HeroMoveRepeating();
		MonsterAttackOrder();
	}

	public void HeroMoveRepeating () {
		float jumpTimeNum = Random.Range(2f, 15f);
		// The string overload is used so the coroutine can be stopped by name; the random value is
		// passed to HeroMoveRepeat.
		StartCoroutine("HeroMoveRepeat", jumpTimeNum);
	}

	/// <summary>
	/// Each cycle hops once, waits 6 to 13 s, then starts a new cycle through HeroMoveRepeating, so
	/// there is one chain per hero unless it is stopped by name.
	/// </summary>
	public IEnumerator HeroMoveRepeat (float jumpTimeNum) {
		float repeatNum = Random.Range(6f, 13f);
		
		HeroMoving();
		
		int mentType = Random.Range(0,5);
		
		if(mentType >= 3){
			
		}
		
		yield return new WaitForSeconds(repeatNum);
		HeroMoveRepeating();
	}

	/// <summary>
	/// Picks an offset in [-1, 1] on each axis and flips the sprite only when the horizontal sign
	/// differs from facingRight, so the scale and the flag stay in step.
	/// </summary>
	private void JumpDirection () {
		jposX = Random.Range(-1f, 1f);
		jposY = Random.Range(-1f, 1f);

		if(jposX < 0f && facingRight){
			FlipCharacter();
			facingRight = false;
		}else if(jposX > 0f && !facingRight){
			FlipCharacter();
			facingRight = true;
		}
	}

	void HeroMoving () {
		JumpDirection();
		
		// Hops move relative to the current local position, 0.2 high over 0.1 s, and only while
		// moveCheck is not "off"; the sprite flash below plays in either case.
		if(!firstJump && HeroInfoManager.Instance.moveCheck != "off"){
			firstJump = true;
			jposX = Random.Range(-1f, 1f);
			jposY = Random.Range(-1f, 1f);
			
			transform.DOLocalJump (new Vector3 (jposX, jposY, 0f), 0.2f, 1, 0.1f, false).SetEase(Ease.InOutCubic).SetRelative(true);
		}
		else if(HeroInfoManager.Instance.moveCheck != "off")
		{
			transform.DOLocalJump (new Vector3 (jposX, jposY, 0f), 0.2f, 1, 0.1f, false).SetEase(Ease.InOutCubic).SetRelative(true);
		}
		StartCoroutine("AttackPlaySprite");
	}
	
	IEnumerator AttackPlaySprite()
	{
		heroSprite.SetSprite("hero" + heroIdNum.ToString() + "_1");
		yield return new WaitForSeconds(0.3f);
		heroSprite.SetSprite("hero" + heroIdNum.ToString());
	}

	public void FlipCharacter () {
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
	
	/// <summary>
	/// Each tap adds one to multiTouchCheck and starts a TouchNumReduce repeat (first after 0.5 s,
	/// then every 0.9 s), so two taps close together reach 2 and can trigger evolution.
	/// </summary>
	void OnMouseDown () {
		sameHeroAmount = HeroInfoManager.Instance.heroesAmount[heroIdNum - 1];
		
		multiTouchCheck++;
		InvokeRepeating("TouchNumReduce", 0.5f, 0.9f);
		
		// Stores the offset between the pointer and the hero's screen position so OnMouseDrag
		// keeps that offset and the hero's screen depth.
		dist = Camera.main.WorldToScreenPoint(transform.position);
		posX = Input.mousePosition.x - dist.x;
		posY = Input.mousePosition.y - dist.y;
		
		if(sameHeroAmount >= 2 && !navigationManagerScript.checkPopupOpened && multiTouchCheck >= 2){

			int dontEvoCheck = StatController.instance.GetPrefsInt("DontEvoHero" + heroIdNum.ToString());

			if(dontEvoCheck != 1){
				// Ids below limitHeroNum evolve; at or above it, the final-hero popup opens
				// instead and the tap counter is left running.
				if(heroIdNum < heroManagerScript.limitHeroNum){
					multiTouchCheck = 0;
					CancelInvoke("TouchNumReduce");

					StartCoroutine(EvolutionAction());
				}else{
					navigationManagerScript.OpenFinalHeroPop();
				}
			}
		}
	}

	/// <summary>
	/// Every copy with this id, this one included, slides toward the origin for 0.5 s and is then
	/// destroyed. Destroy takes effect after the current frame, so the lines below still run and
	/// pass the copy count and the source and target ids to EvolutionHeroes.
	/// </summary>
	IEnumerator EvolutionAction(){
		target = GameObject.FindGameObjectsWithTag("hero" + heroIdNum);
		
		// 진화 모션
		foreach (GameObject heroChild in target)
		{
			heroChild.SendMessage("EvolutionMoving");
		}
		
		yield return new WaitForSeconds(0.5f);
		
		foreach (GameObject heroChild in target)
		{
			Destroy (heroChild.gameObject);
		}
		
		heroManagerScript.evolutionHeroAmount = target.Length;
		heroManagerScript.evolutionTargetNum = heroIdNum + 1;
		heroManagerScript.evolutionSourceNum = heroIdNum;
		
		heroManagerScript.EvolutionHeroes();
		HeroInfoManager.Instance.HeroInfoLoad();
	}

	void EvolutionMoving() {
		// Moves by the negated world position, which lands on the world origin when the parent
		// adds no offset or scale.
		float moveForceX = -gameObject.transform.position.x;
		float moveForceY = -gameObject.transform.position.y;
		
		Vector3 moveForce = new Vector3(moveForceX, moveForceY, 0f);
		
		transform.DOLocalMove(moveForce, 0.5f).SetEase(Ease.InOutCirc).SetRelative(true);
	}
	
	void OnMouseDrag () {
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x - posX, Input.mousePosition.y - posY, dist.z);
		Vector3 curPosition    = Camera.main.ScreenToWorldPoint (curScreenPoint);
		transform.position     = curPosition;
	}
	
	void OnMouseUp () {
		
		if(HeroInfoManager.Instance.moveCheck == "off"){
			PositionDataSave();
		}
	}

	/// <summary>
	/// Removes one tap per call; once the count is zero, it cancels all of its pending repeats.
	/// </summary>
	void TouchNumReduce () {
		if(multiTouchCheck > 0){
			multiTouchCheck--;
		} else {
			multiTouchCheck = 0;
			CancelInvoke("TouchNumReduce");
		}
	}

	void GetGoldAction () {
	}

	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		anim.Stop();
		heroSprite.SetSprite("hero" + heroIdNum.ToString());
	}
	
	/// <summary>
	/// Speed and power are read again on every cycle, so a stat change takes effect from the next
	/// attack.
	/// </summary>
	void MonsterAttackOrder () {
		attackSpeed = HeroInfoManager.Instance.heroSpeedNum[heroIdNum - 1];
		attackPower = HeroInfoManager.Instance.heroAttackNum[heroIdNum - 1];
		
		StartCoroutine(MonsterAttack());
	}

	/// <summary>
	/// In defense mode, damage lands 0.7 s later; there is a 1 in 3 chance to spawn one of four
	/// attack effects just below the hero, a 1 in 5 chance of a sound, and a 0.1 s sprite flash.
	/// Outside defense mode, the loop only waits.
	/// </summary>
	IEnumerator MonsterAttack () {
		if(HeroInfoManager.Instance.monsterDefenseMode){
			float posXX = gameObject.transform.position.x;
			float posYY = gameObject.transform.position.y;
			Vector3 AttackObjectPosition = new Vector3 (posXX, posYY - 0.2f, 0);
			Invoke("BossDamageCall", 0.7f);
			
			int attackRandNum = Random.Range(0,4);
			int attackObjectRandNum = Random.Range(0,3);
			if(attackObjectRandNum == 1){
				Instantiate (heroManagerScript.heroAttackObject[attackRandNum], AttackObjectPosition, Quaternion.identity);
			}
			
			int attackSoundRandNum = Random.Range(0,5);
			
			if(attackSoundRandNum == 1){
				SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);
			}
			
			heroSprite.SetSprite("hero" + heroIdNum.ToString() + "_1");
			yield return new WaitForSeconds(0.1f);
			heroSprite.SetSprite("hero" + heroIdNum.ToString());
		}
		
		yield return new WaitForSeconds(attackSpeed);
		MonsterAttackOrder();
	}
	
	void BossDamageCall () {
		// The mode is checked again because it may have ended during the 0.7 s delay.
		if(HeroInfoManager.Instance.monsterDefenseMode){
			GameObject boss = GameObject.FindGameObjectWithTag ("boss");
			boss.SendMessage("BossDamage", attackPower);
		}
	}

	/// <summary>
	/// Writes "x;y" strings into row heroIdNum - 1 of heroPositionData, one column per tagged copy
	/// in the order the tag search returns them, starting at 0.
	/// </summary>
	void PositionDataSave () {
		int heroAmount = HeroInfoManager.Instance.heroesAmount[heroIdNum - 1];
		positionTarget = GameObject.FindGameObjectsWithTag("hero" + heroIdNum);
		int increaseNum = 0;
		
		// 스프라이트 위치 번호 넣어주기
		foreach (GameObject heroChild in positionTarget)
		{
			float posXS = heroChild.transform.position.x;
			float posYS = heroChild.transform.position.y;
			
			string vectorFactor = posXS.ToString() + ";" + posYS.ToString();
			
			HeroInfoManager.Instance.heroPositionData[heroIdNum - 1 , increaseNum] = vectorFactor;
			
			increaseNum++;
		}
	}

	void Update () {
		// Copies y into z every frame, so a hero lower on screen gets a smaller z.
		mySprite = gameObject.GetComponent<tk2dSprite>();
		Vector3 myPos = new Vector3(transform.position.x, transform.position.y, transform.position.y);
		mySprite.transform.position = myPos;
	}

}
