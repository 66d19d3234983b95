/*
 * Runs the god battle scene. It loads the chosen stage from StageInfoManager, holds the shared
 * battle state that the hero, god and popup scripts read and write, and handles the speed-up, exit
 * and game-over controls. battleCondition starts as stop, and GodBattleControl switches it to play
 * once the god has walked in. Each frame it redraws the gold, ruby and stone labels and opens the
 * exit popup on Escape.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;

public class BattleStageManager : MonoBehaviour {
    //스테이지 진행조건 확인
    public string battleCondition;
    //영웅 숫자 카운트
    public string battleResult;
    public int heroAmountNum;
    public int godListNum;
    public int godLevelNum;
    public int godClearCheck;
    public UILabel godLevelLabel;

    public GameObject exitPopupObject;
    public UILabel goldLabel;
    public UILabel rubyLabel;
    public UILabel stoneLabel;
    public int sumGoldNum;
    public int sumRubyNum;
    public int sumStoneNum;
    /// <summary>
    /// gameSpeed is 1 at normal speed and 2 while doubled; SpeedUpStart acts only when it is 1, so
    /// pressing it again during a doubled battle does nothing.
    /// </summary>
    public int gameSpeed;
    public GameObject adViewCheckPop;
    public GameObject speedPlayMark;
    public GameObject freeSpeedUpBt;
    public GameObject paidSpeedUpBt;
    public GameObject bottomUiObject;
    public UILabel speedUpCountNowLabel;
    public UILabel rewardStoneNumLabel;
    public UISprite speedUpBtSprite;
    public UISprite speedUpBtSprite2;

    public GameObject gameOverPopup;
    public GameObject gameOverPopupContents;
    /// <summary>
    /// Rolled once per battle and paid by BattleClearPopup for a loss or for a repeat win.
    /// </summary>
    public int DefeatStonePoint;

    // Achivement
    private string adCheck;
    private int uiRewardStoneNum;
    private int speedUpCountNowNum;

    public GameObject damageEffect;
    public GameObject destroyEffect;

    private AdMobBanner admobBannerManagerScript;
    private UnityAdsBattleManager unityAdsBattleManagerScript;

    void Awake () {
        admobBannerManagerScript = GameObject.Find("AdmobManager").GetComponent<AdMobBanner>();
        unityAdsBattleManagerScript = GameObject.Find("UnityAdsBattleManager").GetComponent<UnityAdsBattleManager>();
        
        godListNum = StageInfoManager.Instance.godListNum;
        godLevelNum = StageInfoManager.Instance.godLevelNum;
        godLevelLabel.text = godLevelNum.ToString();
        // The clear flag is read once at scene load, so BattleClearPopup sees its value as it was
        // when the battle began.
        godClearCheck = StatController.instance.GetPrefsInt("godMonsterClear" + godListNum);

        // 승리 시 보상을 지급할 돌멩이.
        int pointResult = Random.Range(1, 4);
        // Integer Random.Range excludes the upper bound, so this is 1, 2 or 3.
        DefeatStonePoint = pointResult;
    }

    // Use this for initialization
    void Start () {
        // 지연 게임 스타트.
        battleCondition = "stop";
        BgmStater();

        // 인피니트 스피드업을 확인.
        int infiniteSpeedUp = StatController.instance.GetPrefsInt("speedUpInfinite");
        // A saved value of 0 shows the free speed-up button; any other value shows the paid one.
        if (infiniteSpeedUp == 0)
        {
            paidSpeedUpBt.SetActive(false);
            freeSpeedUpBt.SetActive(true);
        }
        else
        {
            paidSpeedUpBt.SetActive(true);
            freeSpeedUpBt.SetActive(false);
        }

        adCheck = StatController.instance.GetPrefsString("AdmobCheck");
        admobBannerManagerScript.adCheck = adCheck;
        BottomUiMoving();
        gameSpeed = 1;
        // gameSpeed must be 1 here for SpeedUpStart to accept the first press.
        SpeedUpAvailibleCheck();
    }

    // 스피드 업 수 확인.
    public void SpeedUpAvailibleCheck()
    {
        speedUpCountNowNum = StatController.instance.GetPrefsInt("speedUpNowNumSaved");
        speedUpCountNowLabel.text = speedUpCountNowNum.ToString();
    }

    // 스피드 업 시작하기.
    public void SpeedUpStart()
    {
        // The count is re-read from prefs first, so the check uses the saved value and not an old
        // field value.
        SpeedUpAvailibleCheck();

        // 스피드 업 수가 존재하고 현재 배속이 기본일 때.
        if (speedUpCountNowNum >= 1 && gameSpeed == 1)
        {
            // 스피드 수 감소.
            --speedUpCountNowNum;
            // 감소한 스피드 수를 저장하기.
            StatController.instance.SetPrefs("speedUpNowNumSaved", speedUpCountNowNum);
            // 스피드 업 버튼 스프라이트 활성화.
            speedUpBtSprite.spriteName = "bottom_ui_speedbg_run";
            // 배속 기능 활성화.
            Time.timeScale = 2.0f;
            // Time.timeScale is global, so doubling it also shortens Invoke delays, WaitForSeconds
            // waits and scaled-time tweens such as the god's attack rhythm.
            gameSpeed = 2;
            speedPlayMark.SetActive(true);

            SpeedUpAvailibleCheck();

            // 업적 확인하기.
            int BuySpeedUp = StatController.instance.GetPrefsInt("UsedSpeedUp");
            // The achievement is unlocked only on the first speed-up ever, tracked by a saved flag
            // so it is not sent again.
            if (BuySpeedUp == 0)
            {
                StatController.instance.SetPrefs("UsedSpeedUp", 1);
                UM_GameServiceManager.Instance.UnlockAchievement("new achievment4");
            }
        }
        // 스피드 업 수가 없고 현재 배속이 기본일 때 광고 보기 창 열기.
        else if (speedUpCountNowNum == 0 && gameSpeed == 1)
        {
            adViewCheckPop.SetActive(true);
        }
    }

    // 인피니트 스피드업 시작.
    public void SpeedUpStartInfinite()
    {
        // Unlike SpeedUpStart, this spends no count and has no gameSpeed check.
        Time.timeScale = 2.0f;
        gameSpeed = 2;
        speedPlayMark.SetActive(true);
        speedUpBtSprite2.spriteName = "bottom_ui_speedbg_run";

        // 업적 확인하기.
        int BuySpeedUp = StatController.instance.GetPrefsInt("UsedSpeedUp");
        if (BuySpeedUp == 0)
        {
            StatController.instance.SetPrefs("UsedSpeedUp", 1);
            UM_GameServiceManager.Instance.UnlockAchievement("new achievment4");
        }
    }

    public void ClickChageSpeedUp()
    {
        // The ad is shown and the popup closed right away; the speed-up itself is not granted
        // here.
        unityAdsBattleManagerScript.ShowRewardedAd();

        // Invoke에서 보상을 받는 방식으로 바뀌었기 때문에 여기선 재생 시작 바로.
        CancelChageSpeedUp();
    }

    public void CancelChageSpeedUp()
    {
        adViewCheckPop.SetActive(false);
    }

    // Bgm Start
    private void BgmStater()
    {
        SoundManager.Instance.Stop();
        SoundManager.Instance.PlayMusic(SoundManager.Instance.godBattleBgm, true);
    }

    private void BottomUiMoving()
    {
        string checkAd = StatController.instance.GetPrefsString("AdmobCheck");
        // With ads set to off, the bottom bar moves 45 units down from wherever it currently is.
        if (checkAd == "off")
        {
            bottomUiObject.transform.DOLocalMove(new Vector3(0, -45, 0), 0.3f).SetEase(Ease.Linear).SetRelative(true);
        }
    }

    // Exit Popup Function
    public void OpenExitPopup()
    {
        exitPopupObject.SetActive(true);
    }
    public void CloseExitPopup()
    {
        exitPopupObject.SetActive(false);
    }
    // Title으로
    public void ExitBattleStage()
    {
        SceneManager.LoadScene("Village");
    }

    // 소유 코인 갱신
    private void RefreshPointLabel()
    {
        int gold = (int)CoinManager.Instance.Coins;
        goldLabel.text = GetCommaText(gold);
        int ruby = (int)CoinManager.Instance.Rubys;
        rubyLabel.text = GetCommaText(ruby);
        int stone = (int)CoinManager.Instance.Stones;
        stoneLabel.text = GetCommaText(stone);
    }

    public string GetCommaText(int number)
    {
        // 1234567 becomes "1,234,567", and zero "0".
        string numberText = string.Format("{0:#,##0}", number);
        return numberText;
    }

    public void GameOverOpen()
    {
        gameOverPopup.SetActive(true);
    }

    public void GameOverOpen_Contents()
    {
        gameOverPopupContents.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        // 포인트 실시간
        RefreshPointLabel();

        // 특정 버튼 누를 시 동작
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is also the Android back button, so pressing back opens the exit confirmation
            // instead of leaving the scene.
            OpenExitPopup();
        }
    }
}
