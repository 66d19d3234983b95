/*
 * Drives one enemy in the dungeon. From Start it attacks on a fixed interval, spawning one of
 * three attack effects below itself while the dungeon is in "play". Heroes deliver hits through
 * SlimeDamage, which shows a damage number, shakes the sprite, sometimes spawns a hit effect and
 * forwards the damage to SlimeManager unless the dungeon is stopped. Objects whose monsterType is
 * not "monster" also get an idle squash tween.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyControl : MonoBehaviour {

	public string monsterType; //몬스터 타입 구분용 변수
	private bool damageIng;
	public tk2dTextMesh damageNumLabel;

	//외부 스크립트 참조 변수
	private SlimeManager slimeManagerScript;
	private DungeonStageManager dungeonStageManagerScript;

	void Awake(){
		slimeManagerScript = GameObject.Find ("SlimeManager").GetComponent<SlimeManager> ();
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();
	}

	// Use this for initialization
	void Start () {

		// The interval is read once, so later changes to monsterAttackSpeed do not affect an enemy
		// already started; the first attack fires at once.
		InvokeRepeating ("SlimeAttack", 0f, dungeonStageManagerScript.monsterAttackSpeed);
		damageIng = false;

		//슬라임 이동 연출
		if (monsterType != "monster") {
			SlimeLiveMotion ();
		}
	}

	void SlimeAttack(){

		if (dungeonStageManagerScript.dungeonCondition == "play") {
			//이펙트 생성
			float AutoPosion_1 = gameObject.transform.position.x;
			float AutoPosion_2 = gameObject.transform.position.y - 0.2f;

			Vector3 AutoPosion = new Vector3 (AutoPosion_1, AutoPosion_2, 0f);

			// The upper bound is excluded, giving 0 to 2, so slimeAttackEffect needs at least
			// three entries.
			int effectNum = Random.Range (0, 3);

			Instantiate (slimeManagerScript.slimeAttackEffect [effectNum], AutoPosion, Quaternion.identity);
		}
	}

	public void SlimeDamage(int heroAttack){
		int getIntDamageHero = heroAttack;

		//get Label
		damageNumLabel.text = "-"+getIntDamageHero.ToString ();

		//슬라임 피격 연출
		if (damageIng != true) {
			damageIng = true;
			transform.DOShakePosition (0.08f, 0.08f, 1, 2, false, false).SetRelative ().SetEase (Ease.InOutCubic).OnComplete (new TweenCallback (DamageClear));

		}

		//피격 이펙트 생성
		float AutoPosion_1 = gameObject.transform.position.x;
		float AutoPosion_2 = gameObject.transform.position.y;

		Vector3 AutoPosion = new Vector3 (AutoPosion_1, AutoPosion_2 - 0.2f, 0f);

		int effectNum = Random.Range (0, 4);

		// At speed 2 or 3 no hit effect spawns; otherwise one hit in seven, when the roll is 0,
		// spawns one.
		if (dungeonStageManagerScript.gameSpeed > 1 && dungeonStageManagerScript.gameSpeed < 4) {
		} else {
			int effectChance = Random.Range (0, 7);
			if (effectChance == 0) {
				Instantiate (slimeManagerScript.damageEffect, AutoPosion, Quaternion.identity);
			}
		}

		//damage Label
		float AutoPosion_3 = gameObject.transform.position.x - 0.35f;
		float labelPosion_2 = gameObject.transform.position.y+0.6f;

		Vector3 labelPosion= new Vector3(AutoPosion_3, labelPosion_2 , 0f);

		// The label already holds the new text, so the clone placed above and left of the enemy
		// shows this hit's damage.
		Instantiate (damageNumLabel, labelPosion, Quaternion.identity);

		//슬라임 에너지 감소 (endless)
		if (dungeonStageManagerScript.dungeonCondition != "stop") {
			slimeManagerScript.SlimeReduceEnergy (heroAttack);
		}

	}

	void DamageClear(){
		damageIng = false;
	}

	void SlimeLiveMotion(){
		// Grows by 0.05 over 0.6 s and back for 30 loops in total, so the motion stops after 18 s
		// of scaled time.
		transform.DOScale (0.05f, 0.6f).SetRelative().SetLoops (30, LoopType.Yoyo).SetEase (Ease.InOutQuad);
	}



	// Update is called once per frame
	void Update () {


	}
}
