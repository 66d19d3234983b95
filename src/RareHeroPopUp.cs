/*
 * Runs the rare-hero popup. It offers stone-paid summoning, a result panel, a detail view of one
 * hero's stats, and the shuffle that chooses which three heroes stand in the town. On enable it
 * finds RareHeroManager and the tagged list entries, then syncs the shuffle button and the three
 * preview sprites with the owned-hero count. A summon raises one random hero's saved level and
 * makes the manager recompute its data. It then spends 50 stones, shows the result after a short
 * delay and tells every list entry to reload. The summonIng flag blocks further summons until the
 * result panel is closed. The RandomRareHero1-3 prefs are the shared record of the town lineup:
 * shuffling writes them, and both this popup and the manager read them back.
 */
using UnityEngine;
using System.Collections;
using Ulti;
using System.Resources;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;
using DG;

public class RareHeroPopUp : MonoBehaviour
{
    public GameObject rareHeroListView; //각성용사 리스트뷰 패널
    public GameObject rareHeroDetailView; // 각성용사 상세보기 패널
    public GameObject rareHeroResultView; // 각성용사 소환후 결과 패널
    public UISprite summonHeroSprite; // 소환결과 용사 이미지
    public UILabel summonHeroNameLabel; //소환결과 용사 이름
    public UILabel summonHeroInfoLabel; // 소환결과 용사 정보(설명)

    public UISprite[] heroImgSet; //각성용사 상세보기시 출력될 용사이미지셋
    public UILabel d_heroLevelLabel; //각성용사 레벨 행
    public UILabel d_heroAttackLabel; //각성용사 공격력 
    public UILabel d_heroEnergyLabel; //각성용사 마력
    public UILabel d_heroSpeedLabel;  //각성용사 속도(공격속도: 출격시 적용은 역수로 함.)
    public UILabel d_heroNameLabel; //용사 이름
    public UILabel d_heroInfoLabel; //용사 정보(설명)

    //환영용사 셔플 버튼 활성화/비활성화 구분
    public GameObject bt_shuffle_disable;
    public GameObject bt_shuffle_enable;   
    public UISprite inGameHeroSprite_Center; //중앙 셔플 이미지
    public UISprite inGameHeroSprite_Left; //좌측 셔플 이미지
    public UISprite inGameHeroSprite_Right; //우측 셔플 이미지
    //해당 데이타는 RareHeroManager 스크립트와 공유한다
    GameObject[] rareHeroListObject; //비활성화 상태에서도 함수를 호출하기 위해 현재의 객체를 전부 불러와 보관
    int rareHeroTargetNum; //소환식 결과 반영할 용사 번호(금원석 소환용)
    int detailViewRareHeroNum; //상세보기 결과 반영할 용사 번호
    bool summonIng; //소환 처리중임을 알림(true일때 참조불가)
    //인게임 환영용사 셔플용 불리언 
    bool secondHeroNum;
    bool thirdHeroNum;

    public GameObject mentLackStone;//금원석 부족시 출력할 메세지 오브젝트

    RareHeroManager rareHeroManagerScript;

    void OnEnable()
    {
        // Looked up on every enable, so later calls use the current RareHeroManager instance.
        rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();
        rareHeroListObject = GameObject.FindGameObjectsWithTag("rarehero_list");//해당 태그를 가진 모든 객체를 배열로 배치
        summonIng = false;
        // Clears summonIng and refreshes the lineup each time the popup opens.
        CheckRareHeroAmount();
    }

    void Start()
    {

    }

    //출격용사의 수량을 확인하여 셔플버튼 활성화/비활성화
    void CheckRareHeroAmount()
    {
        // The manager recomputes first, so activatedHeroAmount and activatedHeroCheck match the
        // current saved levels before anything below reads them.
        rareHeroManagerScript.CheckRareHeroAmount();

        // Shuffling needs at least four owned heroes. With fewer, every owned hero is already
        // shown, so the button stays in its disabled state.
        if(rareHeroManagerScript.activatedHeroAmount >= 4)
        {
            SetInGameHeroSprite_max();
            bt_shuffle_enable.SetActive(true);
            bt_shuffle_disable.SetActive(false);
        }
        else
        {
            SetInGameHeroSprite_mini();
            bt_shuffle_enable.SetActive(false);
            bt_shuffle_disable.SetActive(true);
        }

    }

    /// <summary>
    /// All three sprites are turned on first, and then the ones without a hero are switched off
    /// below.
    /// </summary>
    void SetInGameHeroSprite_mini() //출격용사의 수량이 4미만일때 이미지 세팅
    {
        inGameHeroSprite_Center.gameObject.SetActive(true);
        inGameHeroSprite_Left.gameObject.SetActive(true);
        inGameHeroSprite_Right.gameObject.SetActive(true);

        // With exactly three heroes, the fixed lineup is also saved to the RandomRareHero keys, so
        // the prefs match what is shown.
        if(rareHeroManagerScript.activatedHeroAmount == 3)
        {

            inGameHeroSprite_Center.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck[0].ToString();
            inGameHeroSprite_Left.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck[1].ToString();
            inGameHeroSprite_Right.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck[2].ToString();

            StatController.instance.SetPrefs("RandomRareHero1", rareHeroManagerScript.activatedHeroCheck[0]);
            StatController.instance.SetPrefs("RandomRareHero2", rareHeroManagerScript.activatedHeroCheck[1]);
            StatController.instance.SetPrefs("RandomRareHero3", rareHeroManagerScript.activatedHeroCheck[2]);
        }
        else if (rareHeroManagerScript.activatedHeroAmount == 2)
        {
            // Sprite names join nhero with the 1-based hero number: hero 4 gives nhero4.
            inGameHeroSprite_Center.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck[0].ToString();
            inGameHeroSprite_Left.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck[1].ToString();
            inGameHeroSprite_Right.gameObject.SetActive(false);
        }
        else if(rareHeroManagerScript.activatedHeroAmount == 1)
        {
            inGameHeroSprite_Center.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck[0].ToString();
            inGameHeroSprite_Left.gameObject.SetActive(false);
            inGameHeroSprite_Right.gameObject.SetActive(false);

        }
        else
        {
            inGameHeroSprite_Center.gameObject.SetActive(false);
            inGameHeroSprite_Left.gameObject.SetActive(false);
            inGameHeroSprite_Right.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// With four or more heroes the sprites come from the saved picks, not from the ascending owned
    /// list.
    /// </summary>
    void SetInGameHeroSprite_max() //출격용사의 수량이 4명이상일때 이미지 세팅
    {
        inGameHeroSprite_Center.gameObject.SetActive(true);
        inGameHeroSprite_Left.gameObject.SetActive(true);
        inGameHeroSprite_Right.gameObject.SetActive(true);

        ShuffleHeroSetAction();

    }
    public void ShuffleHeroSet() //셔플버튼 선택시 이벤트
    {
        // This loops until a valid pick is found. It ends only because the button is enabled when
        // at least four heroes are owned, so three distinct indices exist.
        secondHeroNum = true;
        while(secondHeroNum)
        {
            // Integer Random.Range excludes its upper bound, so each index falls in 0 to
            // activatedHeroAmount-1 and is valid for activatedHeroCheck.
            int first = Random.Range(0, rareHeroManagerScript.activatedHeroAmount);
            int second = Random.Range(0, rareHeroManagerScript.activatedHeroAmount);
            int third = Random.Range(0, rareHeroManagerScript.activatedHeroAmount);

            // All three indices must differ, so the same hero never fills two slots. Any repeat
            // rejects the whole draw and retries.
            if(first != second && second != third && first != third)
            {
                rareHeroManagerScript.inGameHeroNum_Center = rareHeroManagerScript.activatedHeroCheck[first];
                rareHeroManagerScript.inGameHeroNum_Left = rareHeroManagerScript.activatedHeroCheck[second];
                rareHeroManagerScript.inGameHeroNum_Right = rareHeroManagerScript.activatedHeroCheck[third];

                // The picks must be saved before RareHeroInTownAction below, because that method
                // reads the lineup back from these keys.
                StatController.instance.SetPrefs("RandomRareHero1", rareHeroManagerScript.inGameHeroNum_Center);
                StatController.instance.SetPrefs("RandomRareHero2", rareHeroManagerScript.inGameHeroNum_Left);
                StatController.instance.SetPrefs("RandomRareHero3", rareHeroManagerScript.inGameHeroNum_Right);

                Vector3 effectPosition;

                effectPosition = new Vector3(-0.65f, 0.1f, -2);
                Instantiate(rareHeroManagerScript.summonEffect, effectPosition, Quaternion.identity); //타운에 소환 이펙트 생성.
                SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);  //사운드 처리부분 추가                

                secondHeroNum = false;
                break;
            }
        }
        // The town figures are respawned from the new picks, and then the preview sprites are
        // refreshed from the same keys.
        rareHeroManagerScript.RareHeroInTownAction();
        ShuffleHeroSetAction();

    }

    public void ShuffleHeroSetAction() //해당 패널 출력시점에 환영용사 이미지 날려주는 함수.
    {
        // The saved values are copied into the manager's fields, so its town lineup matches the
        // sprites set below.
        rareHeroManagerScript.inGameHeroNum_Center = StatController.instance.GetPrefsInt("RandomRareHero1");
        rareHeroManagerScript.inGameHeroNum_Left = StatController.instance.GetPrefsInt("RandomRareHero2");
        rareHeroManagerScript.inGameHeroNum_Right = StatController.instance.GetPrefsInt("RandomRareHero3");

        inGameHeroSprite_Center.spriteName = "nhero" + rareHeroManagerScript.inGameHeroNum_Center.ToString();
        inGameHeroSprite_Left.spriteName = "nhero" + rareHeroManagerScript.inGameHeroNum_Left.ToString();
        inGameHeroSprite_Right.spriteName = "nhero" + rareHeroManagerScript.inGameHeroNum_Right.ToString();
    }




    public void ClickSummonButton() //금원석 소환버튼 누름(개별 용사 레벨이 200미만이면 1명 소환)
    {
        // Fifty stones is the summon cost, and the same amount is removed in SummonRareHero. Too
        // few stones shows the shortage message and skips everything else.
        if (CoinManager.Instance.Stones >= 50) //소환비용 금원석 50개
        {
            // This scan only checks that some hero is below level 200. It guarantees that the
            // random draw in SummonRareHero can succeed. If every hero is at 200, nothing happens.
            for (int i = 0; i < rareHeroManagerScript.rareHeroTypeAmount; i++)
            {
                if (HeroInfoManager.Instance.rareHeroLevelNum[i] < 200) //범위 안 레벨이면.
                {
                    // While a result is pending, presses do nothing. ResultPopUpClose clears the
                    // flag.
                    if (!summonIng)
                    {
                        summonIng = true;
                        SummonRareHero();
                        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
                    }

                    // The loop stops at the first eligible hero whether or not a summon started,
                    // so at most one summon runs per press.
                    break;
                }
            }
        }
        else
        {
            ShowMentLackStone();
        }

    }

    void ShowMentLackStone()
    {
        // Deactivating and reactivating restarts the message object even if it is already showing.
        mentLackStone.SetActive(false);
        mentLackStone.SetActive(true);
        // Repeated presses cancel the pending hide, so the message stays up for a full 2 seconds
        // after the latest press.
        CancelInvoke("HideMentLackStone");
        Invoke("HideMentLackStone", 2.0f);
    }

    void HideMentLackStone()
    {
        mentLackStone.SetActive(false);
    }


    void SummonRareHero() //금원석 소환 용사 추첨하여 레벨업처리, StatsController로 상수 전달. 소환 결과 패널 표시
    {

        // The draw repeats until it lands on a hero below level 200. ClickSummonButton has checked
        // that at least one such hero exists.
        bool reset = true;
        while (reset)
        {


            // This gives a 1-based hero number from 1 to rareHeroTypeAmount. The upper bound is
            // exclusive, so rareHeroTypeAmount + 1 is needed to include the last hero.
            rareHeroTargetNum = Random.Range(1, rareHeroManagerScript.rareHeroTypeAmount + 1);
            Debug.Log("Summon RareHero Num : " + rareHeroTargetNum);

            if (HeroInfoManager.Instance.rareHeroLevelNum[rareHeroTargetNum - 1] < 200) //범위 안 레벨이면.
            {
                int rareHeroStatus;
                int rareHeroStatus2;
                // The saved level is incremented directly. A hero at level 0 moves to 1 and
                // becomes owned once the manager recounts.
                rareHeroStatus = StatController.instance.GetPrefsInt("LevelRareHero" + rareHeroTargetNum.ToString());
                rareHeroStatus2 = rareHeroStatus + 1;
                StatController.instance.SetPrefs("LevelRareHero" + rareHeroTargetNum.ToString(), rareHeroStatus2);

                // The manager reloads levels and stats and respawns the town figures, so the
                // result and detail views read updated HeroInfoManager values.
                rareHeroManagerScript.RefreshRareHeroData();

                CoinManager.Instance.RemoveStones(50);

                // The coroutine starts here but shows its panel only after 0.2 seconds, while the
                // rest of this method runs at once.
                StartCoroutine(ResultPopUpOpen(rareHeroTargetNum));

                // SendMessage calls ListInfoLoad on each stored entry, so each list row redraws
                // with the new level.
                foreach(GameObject rareHeroList in rareHeroListObject)
                {
                    rareHeroList.SendMessage("ListInfoLoad");
                }

                // The count may change after a first summon, so the shuffle button and preview
                // sprites are refreshed.
                CheckRareHeroAmount();
                SoundManager.Instance.PlaySound(SoundManager.Instance.summonRareHero);

                reset = false;
                break;
            }

            Debug.Log("각성용사 소환 명령 재호출~~~~~~~!!!!!!");
        }
        Debug.Log("------ 각성용사 소환 완료!!!!--------");
    }
    IEnumerator ResultPopUpOpen(int targetNum)
    {
        Vector3 effectPosition;
        // The summon effect and sprite are set at once. The panel opens only after the 0.2-second
        // wait.
        effectPosition = new Vector3(0, 0.1f, -2);
        Instantiate(rareHeroManagerScript.summonEffect2, effectPosition, Quaternion.identity); //타운에 소환 이펙트 생성.
        // The sprite and both labels use the rareHeroTargetNum field that SummonRareHero set
        // before starting this coroutine.
        summonHeroSprite.spriteName = "nhero" + rareHeroTargetNum.ToString();

        yield return new WaitForSeconds(0.2f);

        rareHeroResultView.SetActive(true);

        // Localization keys end in the 1-based hero number, such as RareHero/r_heroname3.
        summonHeroNameLabel.text = ScriptLocalization.Get("RareHero/r_heroname" + rareHeroTargetNum);
        summonHeroInfoLabel.text = ScriptLocalization.Get("RareHero/r_heroinfo" + rareHeroTargetNum);

    }
    public void ResultPopUpClose()
    {
        // Clearing the flag here is what lets ClickSummonButton start the next summon.
        summonIng = false;
        rareHeroResultView.SetActive(false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }


    public void DetailViewPopUpOpen(int targetHero) //각성용사 리스트에서 상세보기 버튼(용사 이미지 버튼) 누름.
    {
        rareHeroListView.SetActive(false);
        rareHeroDetailView.SetActive(true);

        // All images are hidden first, so only the selected hero's image shows. heroImgSet needs
        // at least rareHeroTypeAmount entries.
        for(int i=0; i<rareHeroManagerScript.rareHeroTypeAmount; i++)
            heroImgSet[i].gameObject.SetActive(false);

        // targetHero is 1-based, the same as the list buttons, so one is subtracted for every
        // array lookup here.
        heroImgSet[targetHero-1].gameObject.SetActive(true);

        d_heroNameLabel.text = ScriptLocalization.Get("RareHero/r_heroname" + targetHero);
        d_heroInfoLabel.text = ScriptLocalization.Get("RareHero/r_heroinfo" + targetHero);

        d_heroLevelLabel.text = HeroInfoManager.Instance.rareHeroLevelNum[targetHero-1].ToString();
        d_heroAttackLabel.text = HeroInfoManager.Instance.rareHeroAttackNum[targetHero-1].ToString();
        d_heroEnergyLabel.text = HeroInfoManager.Instance.rareHeroEnergyNum[targetHero-1].ToString();
        // Speed is the value from RareHeroStatLoad, from 0.7 at level 0 down to 0.2 at level 50
        // and above.
        d_heroSpeedLabel.text = HeroInfoManager.Instance.rareHeroSpeedNum[targetHero-1].ToString();
    }
    public void DetailViewPopUpClose()
    {
        rareHeroListView.SetActive(true);
        rareHeroDetailView.SetActive(false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
    }
    void Update() {
    }
}
