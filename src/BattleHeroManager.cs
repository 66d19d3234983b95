/*
 * Spawns the player's unlocked rare heroes into the battle and keeps count of how many are still
 * standing. A hero type counts as unlocked when its level in HeroInfoManager is non-zero, and each
 * one is placed at a random x on a fixed ground line. HeroAmountCount lowers the count, and the
 * last hero's loss ends the battle as a defeat through BattleStageManager.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class BattleHeroManager : MonoBehaviour {
    public GameObject[] rareHeroCharacter;
    public GameObject[] rareHeroAttackEffect;
    private Vector3 heroPosition;
    private Vector3 effectPosition;
    public GameObject heroDamageEffect;
    public tk2dUIProgressBar progressBar;
    public int rareHeroTypeAmount;
    public int rareHeroGetAmount;
    public int heroAmount;
    public UILabel heroAmountNumLabel;
    public int[] activatedHeroCheck;
    public int activatedHeroAmount;
    private int countNum;
    private BattleStageManager battleStageManagerScript;

    void Awake()
    {
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
    }

    // Use this for initialization
    void Start () {
        heroAmount = 0;
        rareHeroTypeAmount = HeroInfoManager.Instance.rareHeroTypeAmount;
        RareHeroInitialize();
    }

    public void RareHeroInitialize()
    {
        activatedHeroAmount = 0;
        countNum = 0;

        // Two passes are made: the first counts unlocked types so the array can be sized, and the
        // second fills it with 1-based type numbers; levels [3, 0, 5] give activatedHeroAmount 2
        // and activatedHeroCheck [1, 3].
        for(int i = 0; i < rareHeroTypeAmount; i++)
        {
            if(HeroInfoManager.Instance.rareHeroLevelNum[i] != 0)
            {
                ++activatedHeroAmount;
            }
        }
        activatedHeroCheck = new int[activatedHeroAmount];

        for (int i = 0; i < rareHeroTypeAmount; i++)
        {
            if(HeroInfoManager.Instance.rareHeroLevelNum[i] != 0)
            {
                activatedHeroCheck[countNum] = i + 1;

                // Random hero position setting
                float randomX = Random.Range(-5.5f, 0.5f);
                heroPosition = new Vector3(randomX, -0.62f, 0);
                // rareHeroCharacter is indexed by type, so it needs at least rareHeroTypeAmount
                // entries.
                Instantiate(rareHeroCharacter[i], heroPosition, Quaternion.identity);
                ++countNum;
                ++heroAmount;
            }
        }
        heroAmountNumLabel.text = heroAmount.ToString();
    }

    public void HeroAmountCount()
    {
        // When the final hero falls, the battle condition is set to stop before the popups open,
        // which halts GodBattleControl's loops, since they check for play.
        if (heroAmount == 1)
        {
            --heroAmount;
            heroAmountNumLabel.text = "0";
            battleStageManagerScript.battleCondition = "stop";
            battleStageManagerScript.battleResult = "lose";
            battleStageManagerScript.GameOverOpen();
            battleStageManagerScript.GameOverOpen_Contents();
        }
        else
        {
            --heroAmount;
            heroAmountNumLabel.text = heroAmount.ToString();
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
