/*
 * Backs one entry in the god battle list. On enable it shows the stage's sprite, saved level and
 * entry cost, and GoGodBattle charges that cost and loads the Battle scene. The chosen stage and
 * level are handed over through StageInfoManager, which BattleStageManager reads on load; messages
 * for too little gold or no heroes are shown through RareHeroManager.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class BattleListItem : MonoBehaviour {
	public int godListNum;
    public int godLevelNum;
    private int battleCostNum;
    public UISprite godSprite;
	public UILabel godLevelNumLabel;
    public UILabel battleCostLabel;
    public GameObject playBtObject;
    private RareHeroManager rareHeroManagerScript;


    void OnEnable()
    {
        rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();
        RefreshMonsterStat();
    }

    // Use this for initialization
    void Start () {
        
    }

    private void RefreshMonsterStat()
    {
        // battleCostNum
        int godClearCheck = StatController.instance.GetPrefsInt("godMonsterClear" + godListNum);

        // Replaying a cleared stage costs 1000 gold; a first attempt costs 10000 for stages below
        // 7 and 30000 from stage 7 on.
        if (godClearCheck == 1)
        {
            battleCostNum = 1000;
        }
        else
        {
            if (godListNum < 7) battleCostNum = 10000;
            else battleCostNum = 30000;
        }
        battleCostLabel.text = battleCostNum.ToString();

        // godlevel text refresh
        godSprite.spriteName = "godMon" + godListNum.ToString();

        // god level set
        godLevelNum = StatController.instance.GetPrefsInt("godMonsterLevel" + godListNum.ToString());
        godLevelNumLabel.text = godLevelNum.ToString();
	}

    public void GoGodBattle()
    {
        // 소모될 골드가 더 적거나 같아야.
        if (battleCostNum <= CoinManager.Instance.Coins)
        {
            // 히어로가 1명 이상 있어야 함.
            if (rareHeroManagerScript.activatedHeroAmount != 0)
            {
                CoinManager.Instance.RemoveCoins(battleCostNum);
                StageInfoManager.Instance.godListNum = godListNum;
                StageInfoManager.Instance.godLevelNum = godLevelNum;

                // LoadScene finishes on the next frame, so the line after it still runs in this
                // scene.
                SceneManager.LoadScene("Battle");
                HeroInfoManager.Instance.monsterDefenseMode = false;
            }
            else
            {
                if (rareHeroManagerScript.activatedHeroAmount == 0)
                {
                    rareHeroManagerScript.MentShowHero();
                }
            }
        }
        else
        {
            rareHeroManagerScript.MentShowGold();
        }
    }

    private void RareHeroDataSetting()
    {
       
    }

    // Update is called once per frame
    void Update () {
		
	}

}
