/*
 * Shows one rare hero from PvpManager's remaining list and, when chosen, saves it to the selected
 * seat. It refreshes on every enable.
 */
using UnityEngine;

public class MemberListRare : MonoBehaviour {

    public int memberListNum;
    public UISprite heroSprite;

    private PvpManager pvpManagerScript;

    void OnEnable()
    {
        pvpManagerScript = GameObject.Find("PvpManager").GetComponent<PvpManager>();

        HeroSpriteCheck();
    }


    void HeroSpriteCheck()
    {
        // Rare sprites use the nhero prefix. memberListNum is 1-based, so entry 1 reads index 0.
        heroSprite.spriteName = "nhero" + pvpManagerScript.remainRareHeroMemberNum[memberListNum-1];
    }


    public void MemberChageAction()
    {
        // Writes the same pvpHeroSit key family as the basic list, so either list can fill a seat.
        StatController.instance.SetPrefs("pvpHeroSit" + pvpManagerScript.nowSelectedSeatNum, pvpManagerScript.remainRareHeroMemberNum[memberListNum - 1]);

        pvpManagerScript.OpenRankingPop();
    }

    void Update()
    {
	
	}
}
