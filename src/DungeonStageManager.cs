/*
 * Runs one dungeon session. Awake caches the slime, hero team, banner and rewarded-ad managers and
 * copies the current and cleared floor from StageInfoManager. Start picks which speed-up button to
 * show from a saved flag, then starts the floor, the dungeon music and the bottom menu slide.
 * StageReset runs a coroutine that shows a floor cover, hides it, reinitializes the slime and sets
 * dungeonCondition to "play"; past maxFloorNum it sets "stop" and opens the game-over popup
 * instead. dungeonCondition, gameSpeed and the monster stats are public state that the enemy, hero
 * and popup scripts read or write.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class DungeonStageManager : MonoBehaviour {

	/// <summary>
	/// Current floor, copied from StageInfoManager in Awake; shown on the cover and floor label and
	/// compared with maxFloorNum to choose between play and game over.
	/// </summary>
	public int floorNum;
	public int clearFloorNum;
	public int heroAmount;

	public string stageType;

	/// <summary>
	/// 1 at normal speed and 2 after a speed-up; the enemy and hero scripts read it to thin out
	/// spawned effects when it is above 1.
	/// </summary>
	public int gameSpeed;

	public GameObject adViewCheckPop;
	public GameObject speedPlayMark;

	public GameObject freeSpeedUpBt;
	public GameObject paidSpeedUpBt;

	//몬스터 관련 정보
	public int monsterAttackPower;
	public float monsterAttackSpeed;

	public int monClearRuby;
	public int monClearGold;
	public int monClearStone;

	public UILabel floorNumLabel;
	public UILabel popFloorNumLabel;

	//보물 보상 Ui 표시 및 기능
	public UILabel goldLabel;
	public UILabel rubyLabel;
	public UILabel stoneLabel;

	//스테이지 시작 커버
	public GameObject coverObject;

	//게임 아웃
	public GameObject gameOverPopup;

	//게임 오버 보상 산출용
	public int sumGoldNum;
	public int sumRubyNum;
	public int sumStoneNum;

	//하단 Ui 이동
	public GameObject bottomUiObject;

	//hero count num
	public UILabel heroCountNumLabel;

	//AddGold percent
	public UILabel addGoldNumLabel;
	private int uiHeroCountNum;
	private int uiAddGoldPercentNum;

	//SpeedUp refresh
	public UILabel speedUpCountNowLabel;
	public UISprite speedUpBtSprite;
	public UISprite speedUpBtSprite2;

	/// <summary>
	/// Copy of the saved speed-up count, reloaded from prefs by SpeedUpAvailibleCheck before it is
	/// tested or shown.
	/// </summary>
	private int speedUpCountNowNum;

	//finite play
	public int maxFloorNum;

	//ExitPop
	public GameObject exitPopUp;


	//DungeonCondition Check
	public string dungeonCondition;

	//AdCheck
	private string adCheck;

	//외부 스크립트 참조 변수
	private SlimeManager slimeManagerScript;
	private HeroTeamManager heroTeamManagerScript;
	private AdMobBanner admobBannerManagerScript;
	private UnityAdsManager unityAdsManagerScript;
	

	// Use this for initialization
	void Awake () {
		//참조 스크립트 연결
		slimeManagerScript = GameObject.Find ("SlimeManager").GetComponent<SlimeManager> ();
		heroTeamManagerScript = GameObject.Find ("HeroTeamManager").GetComponent<HeroTeamManager> ();
		admobBannerManagerScript = GameObject.Find ("AdmobManager").GetComponent<AdMobBanner> ();
		unityAdsManagerScript = GameObject.Find ("UnityAdsManager").GetComponent<UnityAdsManager> ();

		//클리어 및 진행 스테이지 초기화
		floorNum = StageInfoManager.Instance.floorNum;
		clearFloorNum = StageInfoManager.Instance.clearFloorNum;
	}

	// Use this for initialization
	void Start () {

		int speedUpInifinite = StatController.instance.GetPrefsInt("speedUpInfinite");

		// A zero flag shows the free, count-limited button; any other value shows the paid button
		// instead.
		if (speedUpInifinite == 0) {
			paidSpeedUpBt.SetActive(false);
			freeSpeedUpBt.SetActive(true);
		} else {
			paidSpeedUpBt.SetActive(true);
			freeSpeedUpBt.SetActive(false);
		}

		// Passed on to the banner manager; BottomUiMoving reads the same prefs key to decide
		// whether to shift the bottom menu.
		adCheck = StatController.instance.GetPrefsString ("AdmobCheck");
		admobBannerManagerScript.adCheck = adCheck;

		sumGoldNum = 0;
		sumRubyNum = 0;
		gameSpeed = 1; //게임속도

		// Floors above 700 end the run: DungeonSetting opens the game-over popup instead of
		// starting the floor.
		maxFloorNum = 700;

		//스테이지 확인 및 준비
		StageReset();

		//브금 on
		BgmStater ();

		//AddGLoldPercent
		uiAddGoldPercentNum = HeroInfoManager.Instance.powerUpNowNum_Gold + HeroInfoManager.Instance.guardianNowNum_4;
		addGoldNumLabel.text = uiAddGoldPercentNum.ToString();

		SpeedUpAvailibleCheck ();
		//하단 드래그 메뉴 이동
		BottomUiMoving ();
	}

	//slimeDungeon bgm start
	void BgmStater(){

		SoundManager.Instance.Stop ();
		SoundManager.Instance.PlayMusic (SoundManager.Instance.slimeDungeonBgm, true);

	}

	//스테이지 리셋
	public void StageReset(){

		StartCoroutine ("DungeonSetting");
	}

	/// <summary>
	/// The cover shows the floor number for 0.6 s, then the slime is reinitialized and 0.2 s later
	/// the condition becomes "play". WaitForSeconds uses scaled time, so at speed 2 these waits
	/// halve. With maxFloorNum 700, floor 700 plays and floor 701 stops.
	/// </summary>
	IEnumerator DungeonSetting(){
		if (floorNum <= maxFloorNum) {
			CoverOpen ();//커버 열기
			yield return new WaitForSeconds(0.6f);

			CoverClose ();//커버 해제
			slimeManagerScript.SlimeInitializing ();//슬라임 초기화
			yield return new WaitForSeconds (0.2f);

			//스테이지 조건을 정상으로 변경
			dungeonCondition = "play";

			//스테이지 진행증 가리키기
			floorNumLabel.text = floorNum.ToString ();
		} else {
			dungeonCondition = "stop";
			GameOverOpen();
		}

	}

	//커버 열기
	public void CoverOpen(){
		coverObject.SetActive (true);
		popFloorNumLabel.text = floorNum.ToString ();
	}
	//커버 해제
	public void CoverClose(){
		coverObject.SetActive (false);
	}

	//게임 오버 열기
	public void GameOverOpen(){
		gameOverPopup.SetActive (true);
	}
	//게임 오버 닫기
	public void GameOverClose(){
		gameOverPopup.SetActive (false);
	}

	//포인트 수치 적용
	void RefreshPointLabel(){

		int coinIntNumber = (int)CoinManager.Instance.Coins;
		goldLabel.text = GetCommaText(coinIntNumber);

		int rubyIntNumber = (int)CoinManager.Instance.Rubys;
		rubyLabel.text = GetCommaText(rubyIntNumber);

		int stoneIntNumber = (int)CoinManager.Instance.Stones;
		stoneLabel.text = GetCommaText(stoneIntNumber);

		heroCountNumLabel.text = heroTeamManagerScript.heroAmount.ToString ();
	}

	/// <summary>
	/// Adds group separators in the current culture, e.g. 1234567 becomes "1,234,567" where the
	/// separator is a comma; 0 still prints "0".
	/// </summary>
	public string GetCommaText(int number)
	{
		return string.Format("{0:#,##0}", number); 
	}


	//exitPopUp 관련
	public void OpenExitPopUp(){
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		exitPopUp.SetActive (true);
	}

	public void CloseExitPopUp(){
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		exitPopUp.SetActive (false);
	}

	public void GoVillage(){
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		SceneManager.LoadScene ("Village");
	}

	//Speed Up Button
	public void SpeedUpAvailibleCheck(){
		speedUpCountNowNum = StatController.instance.GetPrefsInt ("speedUpNowNumSaved");

		speedUpCountNowLabel.text = speedUpCountNowNum.ToString ();
	}

	/// <summary>
	/// The saved count is reloaded first so the test uses the stored value. With at least one use
	/// left at normal speed, it spends one, saves it and doubles the speed, and on the first use
	/// ever it stores UsedSpeedUp and unlocks the achievement. With none left it opens the ad
	/// prompt; at speed 2 nothing happens, so repeated presses cannot spend twice.
	/// </summary>
	public void SpeedUpStart(){
		SpeedUpAvailibleCheck ();

		if (speedUpCountNowNum >= 1 && gameSpeed == 1) {
			//데이터 차감
			speedUpCountNowNum--;
			StatController.instance.SetPrefs ("speedUpNowNumSaved", speedUpCountNowNum);

			//스프라이트 연출
			speedUpBtSprite.spriteName = "bottom_ui_speedbg_run";
			// Doubles all scaled time in the scene, including Invoke timers, attack intervals and
			// tweens, not just this script.
			Time.timeScale = 2;
			gameSpeed = 2;
			speedPlayMark.SetActive (true);
			SpeedUpAvailibleCheck ();

			//UsedSpeedUp achievemnet 2.3.0
			int speedUpFirstUsed = StatController.instance.GetPrefsInt ("UsedSpeedUp");
			if (speedUpFirstUsed ==0) {
				StatController.instance.SetPrefs ("UsedSpeedUp", 1);
				//업적 업데이트 2.5.0
				SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement ("new achievment4");
			}
		} else if (speedUpCountNowNum == 0 && gameSpeed == 1) {
			adViewCheckPop.SetActive (true);
		}

	}

	//Stage10 speedUp
	public void SpeedUpStartInfinite(){
		Time.timeScale = 2;
		gameSpeed = 2;
		speedPlayMark.SetActive (true);

		speedUpBtSprite2.spriteName = "bottom_ui_speedbg_run"; 

		//UsedSpeedUp achievemnet 2.3.0
		int speedUpFirstUsed = StatController.instance.GetPrefsInt ("UsedSpeedUp");
		if (speedUpFirstUsed ==0) {
			StatController.instance.SetPrefs ("UsedSpeedUp", 1);
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement ("new achievment4");
		}
	}

	public void ClickChageSpeedUp(){
		unityAdsManagerScript.ShowRewardedAd();
		CancelChageSpeedUp ();
	}

	public void CancelChageSpeedUp(){
		adViewCheckPop.SetActive (false);
	}

	//하단 메뉴 이동
	void BottomUiMoving(){
		string adCheckSaved = StatController.instance.GetPrefsString ("AdmobCheck");

		if (adCheckSaved == "off") {
			// Only when the saved flag is "off" does the menu slide 45 units down from where it
			// is, over 0.3 s.
			bottomUiObject.transform.DOLocalMove (new Vector3 (0f, -45f, 0f), 0.3f).SetRelative ().SetEase (Ease.Linear);
		}
	}


	// Update is called once per frame
	void Update () {
		// Labels are rewritten every frame, so currency changes made anywhere appear without
		// events.
		RefreshPointLabel ();

		if (Input.GetKeyDown (KeyCode.Escape)) {
			OpenExitPopUp ();
		}
	}


}
