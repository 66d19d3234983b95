/*
 * Fills in the battle result popup each time it is enabled, pays out the reward, and returns to
 * the village scene six seconds later. It reads the outcome, the stage number and the clear flag
 * from BattleStageManager and the first-clear stone amount from GodManager, and it credits stones
 * and rubies through CoinManager.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleClearPopup : MonoBehaviour {
    public UISprite resultMonsterSprite;
    public UILabel resultMent;
    public UILabel resultGetStone;
    public UILabel resultGetRuby;
    private BattleStageManager battleStageManagerScript;
    private GodManager godManagerScript;

    void OnEnable()
    {
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
        godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();

        // Sprite names are godMon followed by the stage number, so stage 3 shows godMon3.
        resultMonsterSprite.spriteName = "godMon" + battleStageManagerScript.godListNum;

        if (battleStageManagerScript.battleResult == "win")
        {
            resultMent.text = "You Win!";
            // A clear flag of 1 marks a stage beaten before, so a win there pays only the small
            // random stone amount, the same as a loss.
            if (battleStageManagerScript.godClearCheck == 1)
            {
                resultGetStone.text = battleStageManagerScript.DefeatStonePoint.ToString();
                CoinManager.Instance.AddStones(battleStageManagerScript.DefeatStonePoint);
            }
            else
            {
                // Last BossBattle Clear
                if (battleStageManagerScript.godLevelNum == 30 && battleStageManagerScript.godClearCheck == 0)
                {
                    resultGetRuby.text = "100";
                    resultGetStone.text = godManagerScript.rewardNumFinal.ToString();
                    CoinManager.Instance.AddStones(godManagerScript.rewardNumFinal);
                    CoinManager.Instance.AddRubys(100);
                }
                else
                {
                    resultGetStone.text = godManagerScript.rewardNumFinal.ToString();
                    CoinManager.Instance.AddStones(godManagerScript.rewardNumFinal);
                }
            }
        }
        else
        {
            resultGetStone.text = battleStageManagerScript.DefeatStonePoint.ToString();
            resultMent.text = "You Lost~";
            CoinManager.Instance.AddStones(battleStageManagerScript.DefeatStonePoint);
        }
        // Rewards are credited on every OnEnable, and each enable schedules its own return to the
        // village.
        Invoke("AutoReturnToVillage", 6f);
    } 

    // Use this for initialization
    void Start () {
        
    }

    public void AutoReturnToVillage()
    {
        battleStageManagerScript.ExitBattleStage();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
