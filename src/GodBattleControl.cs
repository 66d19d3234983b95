/*
 * Controls the god enemy in battle. It walks in, switches the shared battle condition to play, and
 * then runs two repeating loops: one spawns attack effects at GodManager's speed and the other
 * flips the animator between attack and idle. MonsterDamage takes a hit's attack value, shows a
 * damage number, shakes the god and, while the battle is not stopped, drains GodManager's energy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class GodBattleControl : MonoBehaviour {
    private Animator anim;
    public string monsterType;
    private bool damageIng;
    public tk2dTextMesh damageNumLabel;
    private BattleStageManager battleStageManagerScript;
    private GodManager godManagerScript;

    void Awake () {
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
        godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();
    }

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        anim.SetBool("Idle", false);
        anim.SetBool("Walk", true);

        MovingToReady();
    }

    private void MovingToReady()
    {
        // The walk-in moves 1.8 units left relative to the start over 1.2 seconds, and the idle
        // setup waits for it to finish.
        gameObject.transform.DOMove(new Vector3(-1.8f, 0, 0), 1.2f).SetRelative(true).OnComplete(IdleCondition);
    }

    // After the entrance -> IDLE.
    private void IdleCondition()
    {
        anim.SetBool("Walk", false);
        anim.SetBool("Idle", true);

        godManagerScript.godEnergySet.SetActive(true);
        Invoke("AttackLoop", 1.0f);
        // The fight starts only after the walk-in, because the condition stays stop from
        // BattleStageManager.Start until this line.
        battleStageManagerScript.battleCondition = "play";

        // Repeating effects.
        InvokeRepeating("GodAttack", 0.0f, godManagerScript.godSpeedNumFinal);
    }

    private void GodAttack()
    {
        // The repeating invoke is not cancelled in this class; once the condition leaves play,
        // each call does nothing.
        if (battleStageManagerScript.battleCondition == "play")
        {
            // Spawn point.
            Vector3 effectPoint = new Vector3(gameObject.transform.position.x,
                                            gameObject.transform.position.y + 0.7f, 0);
            // Random spawn and hit.
            int randomEffect = Random.Range(0, 3);
            // Integer Random.Range(0, 3) yields 0 to 2, so godAttackEffect needs at least three
            // entries.
            Instantiate(godManagerScript.godAttackEffect[randomEffect], effectPoint, Quaternion.identity);
        }
    }

    private void AttackLoop()
    {
        StartCoroutine("AttackCondition");
    }

    IEnumerator AttackCondition()
    {
        anim.SetBool("Idle", false);
        anim.SetBool("Attack", true);

        // One cycle is 0.3 s of attack plus 0.2 s of idle, so the god swings every 0.5 s of scaled
        // time.
        yield return new WaitForSeconds(0.3f);

        anim.SetBool("Attack", false);
        anim.SetBool("Idle", true);

        yield return new WaitForSeconds(0.2f);

        if (battleStageManagerScript.battleCondition == "play")
        {
            // Each cycle starts a fresh coroutine, and the loop stops re-arming once the battle is
            // no longer in play.
            AttackLoop();
        }
    }

    public void DeadCondition()
    {
        anim.SetBool("Idle", false);
        anim.SetBool("Dead", true);
    }

    public void MonsterDamage(int heroAttack)
    {
        // Damage Effect.
        int damageFinal = heroAttack;
        // The text is set on the label before it is cloned below, so the copy shows this hit's
        // number.
        damageNumLabel.text = "-" + damageFinal.ToString();

        // damageIng keeps shakes from overlapping; DamageClear resets it when the 0.08 s shake
        // completes.
        if(damageIng == false)
        {
            damageIng = true;
            gameObject.transform.DOShakePosition(0.08f, 0.08f, 1, 2f, false, false).SetEase(Ease.InOutCubic).OnComplete(DamageClear).SetRelative(true);
        }

        Vector3 damageNumPoint = new Vector3(gameObject.transform.position.x,
                                            gameObject.transform.position.y - 0.2f, 0);
        Vector3 damagePoint = new Vector3(gameObject.transform.position.x - 0.8f,
                                            gameObject.transform.position.y + 1.4f, 0);

        Instantiate(damageNumLabel, damagePoint, Quaternion.identity);

        // 전투 중일 때만 기술 미터기 채워짐.
        if (battleStageManagerScript.battleCondition != "stop")
        {
            godManagerScript.MonsterEnergyReduce(heroAttack);
        }
    }

    private void DamageClear()
    {
        damageIng = false;
    }

    private void SlimeLiveMotion()
    {
        gameObject.transform.DOScale(0.05f, 0.6f).SetEase(Ease.InOutQuad).SetLoops(30, LoopType.Yoyo).SetRelative(true);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
