/*
 * Runs the PvP startup exchange with a web server. Start reads the cleared stage, then
 * PvpDataCheck takes the Google Play player id and the Android id and uploads the ten-slot hero
 * lineup. Only an "insert_OK" or "update_OK" reply starts the play-data sync. That sync refreshes
 * the PvpManager UI, then starts the ranking, opponent-matching, own-rank and reward requests,
 * which run side by side; the opponent's rank is fetched only after the opponent data is parsed.
 * State is shared through the PvpManager component and the HeroInfoManager singleton, and each
 * request with a Key sends getMD5 of a fixed prefix, ID and clearDungeon.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PvpServerManager : MonoBehaviour {

	//게임 내에서 유저를 식별하기 위한 비교 ID
	private ObscuredString ID = string.Empty;

	//스테이지 클리어 스테이지 상호체크 확인
	private int clearDungeon;
	/// <summary>
	/// Floor used for opponent matching in PvpBattleStartSetting; the request falls back to
	/// clearDungeon when this is not positive.
	/// </summary>
	private int randomFloorNum;

	//자동 재전투권 사용 체크
	private int pvpPlayTicket;

	//랭커 정보 리프레쉬용
	public string[] rankerInfo;

	//PvP 매니저 스크립트 함수 참조
	private PvpManager pvpManagerScript;

	//폰 바인딩시 데이터 중복 사용 방지용
	private ObscuredString GID = string.Empty;

	/// <summary>
	/// Hashes the UTF-8 bytes and joins each byte as two lowercase hex digits, so the 16 hash bytes
	/// always give a 32-character string.
	/// </summary>
	public static string getMD5(string value){ //보안용 암호화 함수
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding ();
		byte[] originalBytes = encoding.GetBytes (value);
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
		byte[] encodeBytes = md5.ComputeHash (originalBytes);
		string result = string.Empty;
		for(int i = 0; i < encodeBytes.Length; ++i){
			// Convert.ToString(b, 16) drops the leading zero, so PadLeft keeps every byte two
			// characters wide; for example 10 becomes "a" and then "0a".
			result += System.Convert.ToString (encodeBytes[i],16).PadLeft(2,'0');
		}
		return result.PadLeft(32,'0');
	}

	// Use this for initialization

	void Awake () {
		// Awake runs before Start, so the lineup arrays are reachable when the upload reads them;
		// if no object is named "PvpManager", GameObject.Find returns null and GetComponent
		// throws.
		pvpManagerScript = GameObject.Find ("PvpManager").GetComponent<PvpManager>();
	}


	void Start () {
		// Read once here and reused in every key hash and as the matching fallback, so a stage
		// cleared later is only sent after the component is restarted.
		clearDungeon = StatController.instance.GetPrefsInt ("ClearDungeonStage");
		PvpDataCheck ();
	}

	/// <summary>
	/// Can be called again to rerun the whole chain; the ids are read again first so the upload and
	/// its key use current values.
	/// </summary>
	public void PvpDataCheck(){
		GetAnroidID ();
		StartCoroutine (PvpMemberDataUpload ());
	}

	private void GetAnroidID(){
		ID = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId;

		// Reaches Android's Settings.Secure through JNI via the current activity's content
		// resolver, so this part only works on an Android device.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass secure = new AndroidJavaClass ("android.provider.Settings$Secure");
		GID = secure.CallStatic<string> ("getString", contentResolver, "android_id");
	}

	private IEnumerator PvpMemberDataUpload(){	//PvP용 멤버 데이터 업로드

		// Each stat array becomes ten '|'-separated values with no separator after the last, e.g.
		// "3|0|5|...|7". The arrays need at least ten entries, and the opponent reply is split the
		// same way further down.
		StringBuilder pvpHeroSeat = new StringBuilder();	
		for(int i = 0; i < 10; i++){
			if (i == 9){
				pvpHeroSeat.Append (pvpManagerScript.pvpHeroMemberNum [i]);
			} else {
				pvpHeroSeat.Append (pvpManagerScript.pvpHeroMemberNum [i] + "|");
			}
		}
		string pvpHeroSeat_s = pvpHeroSeat.ToString ();

		StringBuilder pvpHeroAttack = new StringBuilder();	
		for(int i = 0; i < 10; i++){
			if (i == 9){
				pvpHeroAttack.Append (pvpManagerScript.heroAttackNum [i]);
			} else {
				pvpHeroAttack.Append (pvpManagerScript.heroAttackNum [i] + "|");
			}
		}
		string pvpHeroAttack_s = pvpHeroAttack.ToString ();

		StringBuilder pvpHeroEnergy = new StringBuilder();	
		for(int i = 0; i < 10; i++){
			if (i == 9){
				pvpHeroEnergy.Append (pvpManagerScript.heroEnergyNum [i]);
			} else {
				pvpHeroEnergy.Append (pvpManagerScript.heroEnergyNum [i] + "|");
			}
		}
		string pvpHeroEnergy_s = pvpHeroEnergy.ToString ();

		StringBuilder pvpHeroSpeed = new StringBuilder();	
		for(int i = 0; i < 10; i++){
			if (i == 9){
				// Invariant culture keeps the decimal point as '.', matching the float.Parse with
				// InvariantCulture used on the opponent's speeds; in a comma-decimal locale 1.5
				// would otherwise come out as "1,5".
				pvpHeroSpeed.Append (pvpManagerScript.heroSpeedNum [i].ToString (CultureInfo.InvariantCulture));
			} else {
				pvpHeroSpeed.Append (pvpManagerScript.heroSpeedNum [i].ToString (CultureInfo.InvariantCulture) + "|");
			}
		}
		string pvpHeroSpeed_s = pvpHeroSpeed.ToString ();


		string url = string.Format("http://raldavo.example/heroevo_pvp.php?Type={0}&ID={1}&ClearDungeon={2}&PvpHeroSeat={3}&PvpHeroAttack={4}&PvpHeroEnergy={5}&PvpHeroSpeed={6}&Key={7}",
		                           System.Uri.EscapeUriString("pvpmemberdata_upload"),
		                           System.Uri.EscapeUriString(ID),
		                           clearDungeon,
		                           System.Uri.EscapeUriString(pvpHeroSeat_s),
		                           System.Uri.EscapeUriString(pvpHeroAttack_s),
		                           System.Uri.EscapeUriString(pvpHeroEnergy_s),
		                           System.Uri.EscapeUriString(pvpHeroSpeed_s),
		                           getMD5("raldavo"+ID+clearDungeon));
		// Yielding the WWW suspends the coroutine until the request finishes. A failed request
		// leaves text that matches no branch, so the chain stops here.
		WWW www = new WWW (url);
		yield return www;

		//마지막 플레이 정보 체크
		if (www.text == "insert_OK") {
			// Only the two success replies continue the chain. On "Key_Error" or any other text,
			// no play sync, ranking, matching or reward request is made.
			StartCoroutine(PvpPlayDataControl());
		} else if (www.text == "update_OK") {
			StartCoroutine(PvpPlayDataControl());
		} else if (www.text == "Key_Error") {
		}
	}

	private IEnumerator PvpPlayDataControl(){	//PvP용 마지막 플레이 정보 저장

		//플레이 횟수, 티켓 사용 횟수, 획득 점수 정보 삽입
		int playCount = HeroInfoManager.Instance.pvpPlayed;
		int ticketUsed = HeroInfoManager.Instance.ticketUsed;
		int getPvpScore = HeroInfoManager.Instance.pvpBattlePoint;
		// The score is doubled only when it is positive and the SpecialPack4 pref is 1, so 15
		// earned points are sent as 30.
		if (getPvpScore > 0) {
			int specialPack4_value = StatController.instance.GetPrefsInt("SpecialPack4");
			if(specialPack4_value == 1) {
				getPvpScore *= 2;
			}
		}
		//파이어 상세 정보 갱신용
		int fireCharge = HeroInfoManager.Instance.fireCharge; 
		int fireUsed = HeroInfoManager.Instance.fireCountReduce;

		//기존 PvpLastPlayData 테이블을 리셋함	// 이어지는 PvpBattleSetting()에서 해당 정보로 테이블 갱신
		string url = string.Format("http://raldavo.example/heroevo_pvp.php?Type_PvpPlay={0}&ID={1}&ClearDungeon={2}&PlayCount={3}&TicketUsed={4}&GetPvpScore={5}&FireCharge={6}&FireUsed={7}&Key={8}",
		                           System.Uri.EscapeUriString("pvpPlayData"),
		                           System.Uri.EscapeUriString(ID), 
		                           clearDungeon,
		                           playCount,
		                           ticketUsed,
		                           getPvpScore,
		                           fireCharge,
                                   fireUsed,
		                           getMD5("raldavo"+ID+clearDungeon));
		// A well-formed reply is "nickname;playTicket;score;fireInfinite;fireCount". "UserData_NO"
		// and "Key_Error" change nothing, but the UI refresh and the later requests below still
		// run.
		WWW www = new WWW (url);
		yield return www;
		if (www.text == "UserData_NO"){
		} else if (www.text == "Key_Error"){
		} else {
			char separator = ';';
			string[] inforeceive = www.text.Split (separator);
			int playTicket, pvpScore, fireInfinite, fireCount;
			// 응답 형식이 맞을 때만 반영하고, 보낸 정보를 리셋함
			if (inforeceive.Length > 4 && int.TryParse(inforeceive[1], out playTicket) && int.TryParse(inforeceive[2], out pvpScore)
			    && int.TryParse(inforeceive[3], out fireInfinite) && int.TryParse(inforeceive[4], out fireCount)) {
				// The counters are zeroed only inside this check, so after a failed or malformed
				// reply they stay as they were and are sent again on the next PvpDataCheck.
				HeroInfoManager.Instance.pvpNickNamePlayer = inforeceive[0];
				pvpManagerScript.pvpPlayTicket = playTicket;
				pvpManagerScript.pvpScore = pvpScore;

				//파이어 정보 갱신
				HeroInfoManager.Instance.fireInfinite = fireInfinite;
				HeroInfoManager.Instance.fireCount = fireCount;

				//불필요한 정보 리셋
				HeroInfoManager.Instance.pvpPlayed = 0;
				HeroInfoManager.Instance.pvpBattlePoint = 0;
				HeroInfoManager.Instance.fireCountReduce = 0;
				HeroInfoManager.Instance.fireCharge = 0;
				HeroInfoManager.Instance.ticketUsed = 0;
			}
		}

		//팝업 UI에 뿌리기
		pvpManagerScript.UiInfoRefresh ();

		//재플레이권 버튼 작동
		pvpManagerScript.PlayBtSelection ();

		//순위 정보 갱신
		RankingRefresh ();

		//배틀 세팅 정보 요청
		StartCoroutine (PvpBattleStartSetting ());

		//PvP 전투 진행 시 필요한 정보 갱신
		StartCoroutine (RankingCheckPlayer ());
		// These coroutines start in this order but run side by side. RankingCheckPlayer reads the
		// pvpScore set above, and AutoPvpPlayRun is called before any of their replies arrive.
		StartCoroutine (RewardReceive()); //서버에 저장된 보상 수령하기

		//재전투권 사용여부에 따른 자동 전투 진행
		pvpManagerScript.AutoPvpPlayRun ();

	}

	private IEnumerator PvpBattleStartSetting(){ //매칭 테이블에서 층수에 준하는 상대 정보 랜덤 추출

		//랜덤 층수 배정
		pvpManagerScript.RandomNumGen();
		// When randomNumSet is above 4 the opponent floor comes from RandomFloorNumGen; otherwise
		// it is the player's own cleared stage, e.g. randomNumSet 3 with clearDungeon 12 sends
		// MatchingNum 12.
		int randomSetNum = pvpManagerScript.randomNumSet;
		if (randomSetNum > 4){
			pvpManagerScript.RandomFloorNumGen ();
			randomFloorNum = pvpManagerScript.randomFloorNumSet;
		} else {
			randomFloorNum = clearDungeon;
		}

		int matchingNum = randomFloorNum;
		if (matchingNum <= 0){
			matchingNum = clearDungeon;
		}
		Debug.Log ("matchingNum : " + matchingNum);

		string url = string.Format("http://raldavo.example/heroevo_pvp.php?Type_BattleSetting={0}&ID={1}&ClearDungeon={2}&MatchingNum={3}&Key={4}",
		                           System.Uri.EscapeUriString("pvpBattleSetting"),
		                           System.Uri.EscapeUriString(ID), 
		                           clearDungeon,
		                           matchingNum,
		                           getMD5("raldavo"+ID+clearDungeon));
		WWW www = new WWW (url);
		yield return www;

		// "UserData_NO" goes to the empty branch and the coroutine ends, just as "Matching_Fail"
		// and "Key_Error" do; any other text is parsed as opponent data.
		if (www.text == "UserData_NO"){
		} else if (www.text == "Matching_Fail") {
			yield break;
		} else if (www.text == "Key_Error"){
			yield break;
		} else {
			// The expected reply is "nickname;members;attacks;energies;speeds;score", each list
			// holding ten '|' values. A short or non-numeric reply makes Parse or the indexing
			// throw, which ends the coroutine with the earlier fields already overwritten and
			// RankingCheckOpp not started.
			char separator = ';';
			string[] inforeceive = www.text.Split (separator);
			
			//상대 정보를 에디터에 세팅해줌
			HeroInfoManager.Instance.pvpNickNameOpp = inforeceive[0];
			
			char listSeparator = '|';					//1.hero 멤버넘버
			string[] heroMember = inforeceive[1].Split (listSeparator);
			
			// Each opponent array is replaced with a fresh ten-slot array before it is filled.
			HeroInfoManager.Instance.pvpOpponentHeroMemberNum = new int[10];
			for (int i = 0; i < 10; i++) { 			//hero 멤버넘버 정보를 허용량만큼 for문으로 빼기
				HeroInfoManager.Instance.pvpOpponentHeroMemberNum [i] = int.Parse (heroMember [i]);
			}
			
			string[] heroAttack = inforeceive[2].Split (listSeparator);	//2.Hero 공격력 정보
			HeroInfoManager.Instance.pvpOpponentHeroAttackNum = new int[10];
			for (int i = 0; i < 10; i++) { 			//Hero 공격력 정보를 허용량만큼 for 문으로 빼기
				HeroInfoManager.Instance.pvpOpponentHeroAttackNum [i] = int.Parse (heroAttack [i]);
			}
			
			string[] heroEnergy = inforeceive[3].Split (listSeparator);	//3.Hero 소모량 정보
			HeroInfoManager.Instance.pvpOpponentHeroEnergyNum = new int[10];
			for (int i = 0; i < 10; i++) { 			//Hero 소모량 정보를 허용량만큼 for 문으로 빼기
				HeroInfoManager.Instance.pvpOpponentHeroEnergyNum [i] = int.Parse (heroEnergy [i]);
			}

			string[] heroSpeed = inforeceive[4].Split (listSeparator);	//4.Hero 공속 정보
			HeroInfoManager.Instance.pvpOpponentHeroSpeedNum = new float[10];
			for (int i = 0; i < 10; i++) { 			//Hero 공격 속도 정보 for 문으로 빼기
				HeroInfoManager.Instance.pvpOpponentHeroSpeedNum [i] = float.Parse (heroSpeed [i], CultureInfo.InvariantCulture);
			}
			
			
			// Must be set before RankingCheckOpp starts, because that coroutine reads pvpScoreOpp.
			HeroInfoManager.Instance.pvpScoreOpp = int.Parse(inforeceive[5]);


			//마지막 세팅해줌 - 상대 정보 다 갖고놓은 후에
			StartCoroutine (RankingCheckOpp ());
			
		}

	}


	public void RankingRefresh(){	//랭킹 정보 돌려주기
		StartCoroutine (RankingReceive ());
	}



	private IEnumerator RankingReceive(){
		string url = string.Format("http://raldavo.example/heroevo_pvp.php?Type_Ranking={0}&ID={1}&Key={2}",
		                           System.Uri.EscapeUriString("pvpranking_receive"),
		                           System.Uri.EscapeUriString(ID),
		                           getMD5("raldavo"+ID+clearDungeon));
		
		WWW www = new WWW (url);
		yield return www;

		if (www.text == "Ranker_NO"){
		} else if (www.text == "Key_Error") {

		} else {
			char separator = '#';
			// Replaced only on a ranker reply; after "Ranker_NO" or "Key_Error" the previous list
			// stays, or null if none has arrived yet.
			rankerInfo = www.text.Split (separator);
		}
	}

	private IEnumerator RankingCheckPlayer(){	//내 순위 확인하는 함수

		int playerPvpScoreNum = pvpManagerScript.pvpScore;

		// Only the score is sent, with no ID or key, so the rank returned depends on the score
		// alone.
		string url = string.Format("http://raldavo.example/heroevo_pvp.php?Type_OppRanking={0}&PlayerPvpScore={1}",
		                           System.Uri.EscapeUriString("myranking"),
		                           playerPvpScoreNum);
		
		WWW www = new WWW (url);

		yield return www;

		int.TryParse(www.text, out HeroInfoManager.Instance.pvpRankingPlayer);	//응답이 숫자가 아니면 0 (순위 없음)
		// The "#,###" format has no required digit, so a rank of 0 shows as an empty label;
		// 1234567 shows as "1,234,567".
		pvpManagerScript.myRankingLabel.text = GetCommaText( HeroInfoManager.Instance.pvpRankingPlayer );
	}

	private IEnumerator RankingCheckOpp(){	//상대 순위 확인하는 함수
		
		int oppPvpScoreNum = HeroInfoManager.Instance.pvpScoreOpp;
		
		string url = string.Format("http://raldavo.example/heroevo_pvp.php?Type_OppRanking={0}&OppPvpScore={1}",
		                           System.Uri.EscapeUriString("oppranking"),
		                           oppPvpScoreNum);
		
		WWW www = new WWW (url);
		
		yield return www;
		
		// Set to 0 when the reply is not a number.
		int.TryParse(www.text, out HeroInfoManager.Instance.pvpRankingOpp);
	}

	public string GetCommaText(int number){
		return string.Format ("{0:#,###}", number);
	}


	
	private IEnumerator RewardReceive(){	//보상 정보 서버에서 가져오기
		
		string url = string.Format("http://raldavo.example/heroevo_pvp.php?Type_Reward={0}&ID={1}&ClearDungeon={2}&Key={3}",
		                           System.Uri.EscapeUriString("pvprankingreward_receive"),
		                           System.Uri.EscapeUriString(ID),
		                           clearDungeon,
		                           getMD5 ("raldavo" + ID + clearDungeon));

		WWW www = new WWW (url);
		yield return www;
		//돈획득
		Debug.Log (www.text);
		// Any non-empty reply is treated as "ruby;stone" and both amounts are added to the coins;
		// a reply without both numeric fields throws before anything is added.
		if ((www.text != string.Empty) && (www.text != null)){
			char separator = ';';
			string[] infoReceive = www.text.Split (separator);
			int receiveRuby = int.Parse (infoReceive [0]);
			int receiveStone = int.Parse (infoReceive [1]);
			
			CoinManager.Instance.AddRubys (receiveRuby);
			CoinManager.Instance.AddStones (receiveStone);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
