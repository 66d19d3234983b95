/*
 * Drives one opposing hero in a PvP battle. Start loads its id, sprite, attack interval, power and
 * energy from HeroInfoManager arrays at index oppSeatNum − 1. It reveals the energy bar after a
 * delay that grows by seat and repeats AttackPlay every attackSpeed seconds after 1.7 seconds.
 * Each attack retargets to a remaining userhero tag, flashes the attack frame, spawns a
 * PvpAttackOpp projectile, and 0.7 seconds later sends attackPower to the target's
 * HeroDamageEffect. Incoming OppDamageEffect messages lower energy and update the bar; at zero the
 * loss is reported once and the object is destroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;

public class PVPHeroControlOppenent : MonoBehaviour
{
    // shared variable var between script
    public string oppType;
    /// <summary>
    /// 1-based seat that must be set before Start. It picks the array index, the reveal delay and
    /// the first target seat.
    /// </summary>
    public int oppSeatNum;
    public int oppIdNum;

    private int targetUserNum;

    private tk2dSprite oppSprite;
    private int oppMaxEnergy;
    private int oppNowEnergy;
    private float attackSpeed;
    private int attackPower;
    /// <summary>
    /// Stays 0 until the battle manager has been told of this hero's loss, then becomes 1, so
    /// ReduceHeroAmount runs at most once.
    /// </summary>
    private int destroyCheck;

    public tk2dTextMesh damageNumLabel;
    public tk2dUIProgressBar oppEnergybar;
    private PvpBattleManager pvpBattleManagerScript;

    public GameObject sliderBar;


    void Awake()
    {
        pvpBattleManagerScript = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
        oppSprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
    }


    // Use this for initialization
    void Start()
    {
        HeroSetting();

        // Seat 3 gives 0.3 seconds, so bars appear one after another in seat order.
        float loadTime = 0.1f * oppSeatNum;
        Invoke("ShowSlider", loadTime);

        // The first target is the user hero with the same seat number.
        targetUserNum = oppSeatNum;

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
        oppIdNum = HeroInfoManager.Instance.pvpOpponentHeroMemberNum[oppSeatNum - 1];

        // sprite texture setting.
        if (oppType == "rare")
        {
            oppSprite.SetSprite("nhero" + oppIdNum);
        }
        else
        {
            oppSprite.SetSprite("hero" + oppIdNum);
        }
          
        // HeroSetting runs before the repeating invoke is scheduled in Start, so the interval read
        // here is used for the whole battle.
        attackSpeed = HeroInfoManager.Instance.pvpOpponentHeroSpeedNum[oppSeatNum - 1];

        attackPower = HeroInfoManager.Instance.pvpOpponentHeroAttackNum[oppSeatNum - 1];


        // hero energy setting. index number depends on hero seat number.
        oppMaxEnergy = HeroInfoManager.Instance.pvpOpponentHeroEnergyNum[oppSeatNum - 1];

        oppNowEnergy = oppMaxEnergy;
    }


    void AttackPlay()
    {
        // The repeating call keeps running while play mode is off and does nothing then.
        if (HeroInfoManager.Instance.pvpPlayMode)
        {
            // find targeting user hero.
            TargetingUserHero();

            // Shows the _1 attack frame for 0.1 seconds, e.g. nhero7_1 for rare hero 7, and then
            // restores the idle sprite.
            StartCoroutine("AttackPlaySprite");

            AttackEffect();

            // attack jump animation.
            gameObject.transform.DOLocalJump(new Vector3(0, 0, 0), 0.05f, 1, 0.1f).SetEase(Ease.InOutCubic).SetRelative(); 
        }
    }


    IEnumerator AttackPlaySprite()
    {
        if (oppType == "rare")
            oppSprite.SetSprite("nhero" + oppIdNum + "_1");
        else
            oppSprite.SetSprite("hero" + oppIdNum + "_1");

        yield return new WaitForSeconds(0.1f);

        if (oppType == "rare")
            oppSprite.SetSprite("nhero" + oppIdNum);
        else
            oppSprite.SetSprite("hero" + oppIdNum);
    }


    void AttackEffect()
    {
        // Animation setting for attack effect.
        float normalX = gameObject.transform.position.x;
        float normalY = gameObject.transform.position.y;

        // The effect spawns 0.2 below the hero's world position.
        Vector3 effectPosition = new Vector3(normalX, normalY-0.2f, 0);

        // effect motion setting type.
        int effectMotionTypeNum = UnityEngine.Random.Range(0, 4);

        // attack effect instantiate.
        GameObject newOppAttackEffect = Instantiate(pvpBattleManagerScript.oppAttackEffect, effectPosition, Quaternion.identity);

        // These fields are set right after Instantiate, before the projectile's Start runs, and
        // Start reads them to pick its sprite and target.
        newOppAttackEffect.GetComponent<PvpAttackOpp>().targetSeatNum = targetUserNum;
        newOppAttackEffect.GetComponent<PvpAttackOpp>().heroIdNum = oppIdNum;

        // The 0.7-second delay falls within the projectile's 0.8-second jump. The target is looked
        // up again at that time, so a hero destroyed meanwhile takes no hit.
        Invoke("UserHeroDamage", 0.7f);

        int whansoo = UnityEngine.Random.Range(0, 4);

        // Range(0, 4) yields 0 to 3, so the sound plays on about one attack in four.
        if (whansoo == 1)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);
        }

    }


    /// <summary>
    /// If the remembered seat's tag finds nothing, this scans seats 1 to 10 and keeps the first
    /// hit. If none remain, targetUserNum is unchanged.
    /// </summary>
    void TargetingUserHero()
    {
        // first find target hero as all remain heroes.
        GameObject userhero = GameObject.FindGameObjectWithTag("userhero" + (targetUserNum));

        // if not found, take the first remaining seat num.
        if (userhero == null)
        {
            for (int i = 1; i < 11; i++)
            {
                userhero = GameObject.FindGameObjectWithTag("userhero" + (i));

                if (userhero != null)
                {
                    targetUserNum = i;
                    break;
                }

            }

        }
    }


    void UserHeroDamage()
    {
        GameObject targetHero = GameObject.FindGameObjectWithTag("userhero" + (targetUserNum));

        if (HeroInfoManager.Instance.pvpPlayMode && targetHero != null)
        {
            targetHero.SendMessage("HeroDamageEffect", attackPower);
        }
    }


    /// <summary>
    /// Public receiver for SendMessage from user attacks and the dragon. The hit effect always
    /// spawns, but energy drops only in play mode.
    /// </summary>
    public void OppDamageEffect(int heroAttack)
    {
        float normalX = gameObject.transform.position.x;
        float normalY = gameObject.transform.position.y;

        Vector3 effectPosition = new Vector3(normalX, normalY, 0);

        Instantiate(pvpBattleManagerScript.damageEffect, effectPosition, Quaternion.identity);

        if (HeroInfoManager.Instance.pvpPlayMode)
        {
            OppReduceEnergy(heroAttack);
        }
    }

    void OppReduceEnergy(int attackNum)
    {
        // The hit that takes energy to zero or below also removes the hero.
        if (oppNowEnergy > 0)
        {
            // Example: max 1000, now 300, hit 500 gives -200, and -0.2 is passed to the bar.
            oppNowEnergy = oppNowEnergy - attackNum;

            // The float casts avoid integer division: 300 / 1000 as integers would give 0 instead
            // of 0.3.
            float normalizeValue = (float)oppNowEnergy / (float)oppMaxEnergy;

            oppEnergybar.Value = normalizeValue;
        }
        // This is checked outside the first branch, so a hero already at or below zero is still
        // destroyed by a further hit.
        if (oppNowEnergy <= 0)
        { 
            DestroyOppenent();
        }
    }


    void DestroyOppenent()
    {
        // Destroy takes effect at the end of the frame, so another hit in the same frame can reach
        // this again; the flag keeps the count from being reduced twice.
        if (destroyCheck == 0)
        {
            pvpBattleManagerScript.ReduceHeroAmount("opp");

            destroyCheck = 1;
        }

        Destroy(gameObject);

    }


	// Update is called once per frame
	void Update ()
    {
        
    }
}
