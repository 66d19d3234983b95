/*
 * Controls one hero on the dungeon floor. Start reads the hero's speed, attack and energy from
 * HeroInfoManager by heroIdNum and starts a repeating attack with a random start offset. Each
 * attack while in "play" flips the sprite for 0.1 s, hops and may spawn an effect and sound; one
 * second later it sends SlimeDamage to the object tagged "slime". A "slimeAttack" object entering
 * the trigger is sent DestroyEffect and lowers energy by monsterAttackPower; at zero or below the
 * hero reports to HeroTeamManager and is destroyed. The player can drag the hero sideways, and
 * Update snaps it back to x -3 if it leaves the -6.5 to -0.5 band.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


public class HeroDungeonControl : MonoBehaviour {

	//heroType check
	public string heroType;
	public int heroIdNum;

	//client drag
	private Vector3 dist;
	private float posX;
	private float posY;

	//heroAnimationScript
	private tk2dSpriteAnimator anim;
	private tk2dSprite heroSprite;
	private tk2dSprite mySprite;

	//heroEnergybar
	private GameObject slimeObjectFind;
	public tk2dUIProgressBar heroEnergybar;

	private int heroMaxEnergy;
	private int heroNowEnergy;

	private float attackSpeed;
	private int attackPower;

	//피격 라벨
	public tk2dTextMesh damageNumLabel;

	//외부 스크립트 참조 변수
	private HeroTeamManager heroTeamManagerScript;
	private DungeonStageManager dungeonStageManagerScript;
	private EnemyControl enemyControlScript;

	void Awake(){
		//참조 스크립트
		heroTeamManagerScript = GameObject.Find ("HeroTeamManager").GetComponent<HeroTeamManager> ();
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();

	}

	// Use this for initialization
	void Start () {

		//heroSpriteAnimatorGetter
		heroSprite = GetComponent<tk2dSprite>();
		anim = GetComponent<tk2dSpriteAnimator>();

		//원본 바탕 속도
		attackSpeed = HeroInfoManager.Instance.heroSpeedNum[heroIdNum-1];
		attackPower = HeroInfoManager.Instance.heroAttackNum[heroIdNum-1];
		heroMaxEnergy = HeroInfoManager.Instance.heroEnergyNum[heroIdNum-1];
		heroNowEnergy = heroMaxEnergy;
		//이밴트 겹치지 않게 랜덤 타이밍 추가
		float randomStarter = Random.Range(0f, 0.6f);
		InvokeRepeating ("AttackPlay", randomStarter, attackSpeed);

	}

	//heroAttackMusic;
	void AttackPlay (){
		if (dungeonStageManagerScript.dungeonCondition == "play") {
			StartCoroutine ("AttackPlaySprite");
			AttackEffect ();

			//hero Jumping
			transform.DOLocalJump(new Vector3(0f,0f,0f), 0.05f, 1, 0.1f, false).SetRelative().SetEase(Ease.InOutCubic);
		}
	}

	//heroAnimation
	IEnumerator AttackPlaySprite(){
		// Shows the attack frame "heroN_1" for 0.1 s and then the idle "heroN"; both names must
		// exist in the sprite collection.
		heroSprite.SetSprite ("hero"+heroIdNum.ToString()+"_1");
		yield return new WaitForSeconds (0.1f);
		heroSprite.SetSprite ("hero"+heroIdNum.ToString());
	}

	//heroAnimation
	void AttackEffect(){
		//이펙트 생성
		float AutoPosion_1 = gameObject.transform.position.x;
		float AutoPosion_2 = gameObject.transform.position.y;

		Vector3 AutoPosion = new Vector3 (AutoPosion_1, AutoPosion_2-0.2f, 0f);

		int effectNum = Random.Range (0, 4);

		// Effect rates: one attack in three at normal speed; when sped up, one in six with 7 or
		// more heroes and one in four with fewer.
		if (dungeonStageManagerScript.gameSpeed > 1) {

			if (heroTeamManagerScript.heroAmount >= 7) {

				int effectChance = Random.Range(0, 6);
				if (effectChance == 2) {
					Instantiate (heroTeamManagerScript.heroAttackEffect [effectNum], AutoPosion, Quaternion.identity);
				}

			} else {

				int effectChance = Random.Range(0, 4);
				if (effectChance == 1) {
					Instantiate (heroTeamManagerScript.heroAttackEffect [effectNum], AutoPosion, Quaternion.identity);
				}
			}

		} else {

			int effectChance = Random.Range(0, 3);
			if (effectChance == 1) {
				Instantiate (heroTeamManagerScript.heroAttackEffect [effectNum], AutoPosion, Quaternion.identity);
			}
		}





		// Damage lands 1 s of scaled time after the attack; SlimeDamage checks "play" again, so a
		// floor that stopped in between takes no hit.
		Invoke ("SlimeDamage", 1f);

		int playMusic = Random.Range (0, 8);

		if (playMusic == 1) {
			SoundManager.Instance.PlaySound (SoundManager.Instance.attackCuteClip);
		}
	}

	void SlimeDamage(){
		if (dungeonStageManagerScript.dungeonCondition == "play") {
			// Takes the first active object tagged "slime"; SendMessage calls any SlimeDamage
			// method on its components, such as EnemyControl.SlimeDamage, with attackPower.
			slimeObjectFind = GameObject.FindGameObjectWithTag ("slime");

			slimeObjectFind.SendMessage ("SlimeDamage", attackPower);
		}
	}

	//hit 모션을 수행한 이후의 함수
	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		// Stops the animator and puts back the idle sprite "heroN" once a hit clip has finished.
		anim.Stop();

		heroSprite.SetSprite ("hero"+heroIdNum.ToString ());

	}

	//Drag and Droping
	void OnMouseDown() {
		// Stores the offset between the pointer and the hero's screen position, so the drag keeps
		// the grab point instead of jumping to the pointer.
		dist = Camera.main.WorldToScreenPoint(transform.position);
		posX = Input.mousePosition.x - dist.x;
		posY = Input.mousePosition.y - dist.y;
	}

	void OnMouseDrag() {


		// Dragging only works while the hero is between x -6.5 and -0.5; Update snaps it back if it
		// leaves that range.
		if (gameObject.transform.position.x <= -0.5f) {
			if (gameObject.transform.position.x >= -6.5f) {

				// Only x follows the pointer; y and depth come from the screen position saved at
				// press, so the hero moves sideways only.
				Vector3 curPos = new Vector3(Input.mousePosition.x - posX, dist.y, dist.z);
				Vector3 worldPos = Camera.main.ScreenToWorldPoint(curPos);
				transform.position = worldPos;

			}
		}
	}

	//Enemy damage
	void OnTriggerEnter2D(Collider2D other){

		//몬스터 총알 에너지 감소
		if (other.gameObject.CompareTag("slimeAttack")){
			other.gameObject.SendMessage ("DestroyEffect");

			HeroDamageEffect ();
		}
	}

	//enemy damage -> heroEnergy reduce
	void HeroDamageEffect(){

		//이펙트 생성
		float AutoPosion_1 = gameObject.transform.position.x;
		float AutoPosion_2 = gameObject.transform.position.y;

		Vector3 AutoPosion = new Vector3 (AutoPosion_1, AutoPosion_2, 0f);

		Instantiate (heroTeamManagerScript.heroDamageEffect, AutoPosion, Quaternion.identity);


		//damage get from dungeonStageManager
		int increaseMonsterAttckPower = dungeonStageManagerScript.monsterAttackPower;

		//get Label
		damageNumLabel.text = "-"+increaseMonsterAttckPower.ToString ();

		//damage Label
		float AutoPosion_3 = gameObject.transform.position.x - 0.35f;
		float labelPosion_2 = gameObject.transform.position.y+0.2f;

		Vector3 labelPosion= new Vector3(AutoPosion_3, labelPosion_2 , 0f);

		Instantiate (damageNumLabel, labelPosion, Quaternion.identity);

		//영웅 에너지 감소
		if (dungeonStageManagerScript.dungeonCondition != "stop") {
			HeroReduceEnergy();
		}

		SoundManager.Instance.PlaySound (SoundManager.Instance.damageClip);
	}

	//heroEnergyBar ref
	void HeroReduceEnergy(){
		// A hit that takes energy to zero or below also removes the hero.
		if (heroNowEnergy > 0) {

			int increaseMonsterAttckPower = dungeonStageManagerScript.monsterAttackPower;
			heroNowEnergy = heroNowEnergy - increaseMonsterAttckPower;

			// The bar shows the remaining fraction: with max 100 and attack 40, energy goes 100 to
			// 60 (0.6) to 20 (0.2) to -20, and that hit destroys the hero.
			float moveToDis = (float) heroNowEnergy/(float)heroMaxEnergy;

			heroEnergybar.Value = moveToDis;

		}
		if (heroNowEnergy <= 0) {
			//hero destroy
			DestroyHero();
		}
	}

	void DestroyHero(){
		// The count is reported before Destroy, so the last hero's death ends the run.
		heroTeamManagerScript.HeroAmountCount ();
		Destroy (this.gameObject);
	}

	// Update is called once per frame
	void Update () {

		//heropositioning
		if (gameObject.transform.position.x > -0.5f || gameObject.transform.position.x < -6.5f) {
			// Places the hero in the middle of the drag band on the hero row; the check runs every
			// frame.
			Vector3 resetPosion = new Vector3 (-3f, -0.62f, 0f);
			gameObject.transform.position = resetPosion;
		}

	}
}
