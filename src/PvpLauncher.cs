/*
 * Decides whether the player may enter PvP: it checks hero counts held by HeroInfoManager, then
 * either hands off to ServerDataManager or has NavigationManager open the PvP condition screen.
 */
using UnityEngine;
using I2.Loc;
using DG;
public class PvpLauncher : MonoBehaviour
{
    ServerDataManager serverDataManagerScript;
    NavigationManager navigationManagerScript;
    void Awake()
    {
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        serverDataManagerScript = GameObject.Find("ServerDataManager").GetComponent<ServerDataManager>();
    }

    void Start()
    {
    }

    public void HeroCountCheck()
    {
        // Both thresholds must hold. rareHeroGetAmount is the count of rare heroes with a nonzero
        // level, published by RareHeroManager.CheckRareHeroAmount.
        if (HeroInfoManager.Instance.heroesGetNum >= 5 && HeroInfoManager.Instance.rareHeroGetAmount >= 5)
            SaveDataCheck();
        else
            navigationManagerScript.OpenPvpCondition();
    }

    void SaveDataCheck()
    {
        serverDataManagerScript.PvpEnterButton();
    }

    void Update()
    {
    }
}
