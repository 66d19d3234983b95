/*
 * Shows one basic hero from PvpManager's remaining list and, when chosen, saves it to the selected
 * seat. The lookup and sprite refresh repeat on every enable.
 */
using UnityEngine;

public class MemberListBasic : MonoBehaviour {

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
        // memberListNum is 1-based: entry 3 reads remainBasicHeroMemberNum[2], so 0 would be out
        // of range.
        heroSprite.spriteName = "hero" + pvpManagerScript.remainBasicHeroMemberNum[memberListNum-1];
    }


    public void MemberChageAction()
    {
        // The key joins the seat number, e.g. seat 2 writes pvpHeroSit2.
        StatController.instance.SetPrefs("pvpHeroSit" + pvpManagerScript.nowSelectedSeatNum, pvpManagerScript.remainBasicHeroMemberNum[memberListNum - 1]);
        
        pvpManagerScript.OpenRankingPop();
    }


    void Update()
    {
	
	}

}
