/*
 * Drives one of the player's heroes in a PvP battle and mirrors the opponent script, using the
 * pvpMyHero arrays and opphero tags. Start reads stats at heroSeatNum − 1, reveals the bar after
 * 0.1 seconds per seat, and repeats AttackPlay every attackSpeed seconds after 1.7 seconds. An
 * attack finds a remaining opphero, flashes the attack frame, launches a PvpAttackUser projectile,
 * and after 0.7 seconds sends attackPower to OppDamageEffect. HeroDamageEffect lowers energy, and
 * at zero the loss is reported once before the object is destroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;

public class PVPHeroControlUser : MonoBehaviour
{
    // shared variable var between script
    public string heroType;
    /// <summary>
    /// 1-based and set before Start. It selects stats, the reveal delay and the first target.
    /// </summary>
    public int heroSeatNum;
    public int heroIdNum;

    private int targetOppNum;

    private tk2dSprite heroSprite;
    private int heroMaxEnergy;
    private int heroNowEnergy;
    private float attackSpeed;
    private int attackPower;
    /// <summary>
    /// 0 until ReduceHeroAmount("user") has been called, then 1.
    /// </summary>
    private int destroyCheck;

    public tk2dTextMesh damageNumLabel;
    public tk2dUIProgressBar heroEnergybar;
    private PvpBattleManager pvpBattleManagerScript;

    public GameObject sliderBar;


    void Awake()
    {
        pvpBattleManagerScript = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
        heroSprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
    }


    // Use this for initialization
    void Start()
    {
        HeroSetting();

        // Seat 5 waits 0.5 seconds before showing its bar.
        float loadTime = 0.1f * heroSeatNum;
        Invoke("ShowSlider", loadTime);

        // The first target is the opponent in the matching seat.
        targetOppNum = heroSeatNum;

        destroyCheck = 0;

        //invoke attack animation.
        InvokeRepeating("AttackPlay", 1.7f, attackSpeed);
    }


    void ShowSlider()
    {
        sliderBar.SetActive(true);
    }


    void HeroSetting()
    {
        // my hero id num setting;
        heroIdNum = HeroInfoManager.Instance.pvpMyHeroMemberNum[heroSeatNum - 1];

        // sprite texture setting.
        if (heroType == "rare")
        {
            heroSprite.SetSprite("nhero" + heroIdNum);
        }
        else
        {
            heroSprite.SetSprite("hero" + heroIdNum);
        }
  
        // Read before Start schedules the repeating attack, which keeps this interval for the rest
        // of the battle.
        attackSpeed = HeroInfoManager.Instance.pvpMyHeroSpeedNum[heroSeatNum - 1];

        attackPower = HeroInfoManager.Instance.pvpMyHeroAttackNum[heroSeatNum - 1];


        // hero energy setting.
        heroMaxEnergy = HeroInfoManager.Instance.pvpMyHeroEnergyNum[heroSeatNum - 1];
        heroNowEnergy = heroMaxEnergy;

    }


    void AttackPlay()
    {
        // With play mode off, the scheduled ticks still run but skip the attack.
        if (HeroInfoManager.Instance.pvpPlayMode)
        {
            // find targeting oppenent hero.
            TargetingOppHero();

            // Shows the _1 frame, e.g. hero12_1 for a basic hero 12, for 0.1 seconds and then
            // restores the idle sprite.
            StartCoroutine("AttackPlaySprite");

            AttackEffect();

            // attack jump animation.
            gameObject.transform.DOLocalJump(new Vector3(0, 0, 0), 0.05f, 1, 0.1f).SetEase(Ease.InOutCubic).SetRelative();
        }
    }


    IEnumerator AttackPlaySprite()
    {
        if (heroType == "rare")
            heroSprite.SetSprite("nhero" + heroIdNum + "_1");
        else
            heroSprite.SetSprite("hero" + heroIdNum + "_1");

        yield return new WaitForSeconds(0.1f);

        if (heroType == "rare")
            heroSprite.SetSprite("nhero" + heroIdNum);
        else
            heroSprite.SetSprite("hero" + heroIdNum);
    }


    void AttackEffect()
    {
        // Animation setting for attack effect.
        float normalX = gameObject.transform.position.x;
        float normalY = gameObject.transform.position.y;
        // The projectile starts 0.2 below this hero.
        Vector3 effectPosition = new Vector3(normalX, normalY-0.2f, 0);


        // effect motion setting type.
        int effectMotionTypeNum = UnityEngine.Random.Range(0, 4);


        // attack effect instantiate.
        GameObject newUserAttackEffect = Instantiate(pvpBattleManagerScript.userAttackEffect, effectPosition, Quaternion.identity);

        // Assigned before the projectile's Start runs, so its sprite and target seat are ready
        // when it animates.
        newUserAttackEffect.GetComponent<PvpAttackUser>().targetSeatNum = targetOppNum;
        newUserAttackEffect.GetComponent<PvpAttackUser>().heroIdNum = heroIdNum;

        // Damage lands 0.7 seconds later, inside the 0.8-second jump. OppenentDamage looks the tag
        // up again, so a target removed in that gap is not hit.
        Invoke("OppenentDamage", 0.7f);

        int whansoo = UnityEngine.Random.Range(0, 4);

        // Values 0 to 3 are possible, so the sound plays on about a quarter of attacks.
        if (whansoo == 1)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);
        }
    }

    /// <summary>
    /// Keeps the current target while its tag still resolves. Otherwise it takes the lowest seat
    /// from 1 to 10 that has an opphero, or leaves targetOppNum unchanged if none is found.
    /// </summary>
    void TargetingOppHero()
    {
        // first find target hero as all remain heroes.
        GameObject opphero = GameObject.FindGameObjectWithTag("opphero" + (targetOppNum));

        // if not found, take the first remaining seat num.
        if (opphero == null)
        {
            for (int i = 1; i < 11; i++)
            {
                opphero = GameObject.FindGameObjectWithTag("opphero" + (i));

                if (opphero != null)
                {
                    targetOppNum = i;
                    break;
                }

            }

        }
    }


    void OppenentDamage()
    {
        GameObject targetHero = GameObject.FindGameObjectWithTag("opphero" + (targetOppNum));

        if (HeroInfoManager.Instance.pvpPlayMode && targetHero != null)
        {
            targetHero.SendMessage("OppDamageEffect", attackPower);
        }
    }


    /// <summary>
    /// Received via SendMessage from opponent attacks. It always spawns the hit effect, but only in
    /// play mode does it cost energy.
    /// </summary>
    void HeroDamageEffect(int oppAttack)
    {
        float normalX = gameObject.transform.position.x;
        float normalY = gameObject.transform.position.y;

        Vector3 effectPosition = new Vector3(normalX, normalY, 0);

        Instantiate(pvpBattleManagerScript.damageEffect, effectPosition, Quaternion.identity);

        if (HeroInfoManager.Instance.pvpPlayMode)
        {
            HeroReduceEnergy(oppAttack);
        }
    }

    void HeroReduceEnergy(int attackNum)
    {
        // A hit that drops energy to zero or below also destroys the hero.
        if (heroNowEnergy > 0)
        {
            // Example: 200 energy minus a 300 hit leaves -100, so -0.1 is passed to the bar and
            // destruction follows.
            heroNowEnergy = heroNowEnergy - attackNum;

            // The casts give fractional results: energy 250 of 1000 yields 0.25, where integer
            // division would give 0.
            float normalizeValue = (float)heroNowEnergy / (float)heroMaxEnergy;

            heroEnergybar.Value = normalizeValue;
        }
        // This runs even when the first branch was skipped, so a hero already at zero is destroyed
        // on the next hit.
        if (heroNowEnergy <= 0)
        { 
            DestroyHero();
        }
    }


    void DestroyHero()
    {
        // Several hits in one frame can reach here before Destroy completes; the flag limits the
        // count change to one.
        if (destroyCheck == 0)
        {
            pvpBattleManagerScript.ReduceHeroAmount("user");

            destroyCheck = 1;
        }

        Destroy(gameObject);

    }


	// Update is called once per frame
	void Update ()
    {
        
    }
}
