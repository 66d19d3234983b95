/*
 * Manages the PvP team's ten seats, saved as "pvpHeroSit1" to "pvpHeroSit10" with 0 for an empty
 * seat. SeatRefresh reloads the seats, fills each empty one with an owned hero not yet seated in
 * its row, and copies each seated hero's attack, energy and speed from HeroInfoManager.
 * RemainMembers supplies the unseated heroes for both SeatRefresh and the member lists, so the
 * lists match the seats only as of the last SeatRefresh, which OpenRankingPop runs again.
 * PvpPlayButton copies the team into HeroInfoManager and loads the battle only once an opponent's
 * team is set, and AutoPvpPlayRun repeats this while auto play is "on" and tickets remain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The PvP popup: the team's ten seats (1 to 5 hero tiers, 6 to 10 awakened heroes) with the stats
/// that are uploaded, the member lists that change a seat, the player's PvP state from the server
/// and the play buttons.
/// </summary>
public class PvpManager : MonoBehaviour {

	/// <summary>
	/// Hero id per seat: indices 0 to 4 hold hero tiers and 5 to 9 hold awakened heroes; 0 marks an
	/// empty seat, which gets no stats.
	/// </summary>
	public int[] pvpHeroMemberNum = new int[10];
	public int[] heroAttackNum = new int[10];
	public int[] heroEnergyNum = new int[10];
	public float[] heroSpeedNum = new float[10];
	public int[] remainBasicHeroMemberNum = new int[0];
	public int[] remainRareHeroMemberNum = new int[0];
	/// <summary>
	/// A 1-based seat number, as passed to OpenMemberList.
	/// </summary>
	public int nowSelectedSeatNum;

	public int pvpPlayTicket;
	public int pvpScore;
	public int randomNumSet;
	public int randomFloorNumSet;

	//팝업 UI
	public GameObject rankingPop;
	public GameObject basicMemberList;
	public GameObject rareMemberList;
	public GameObject[] basicMemberRows;
	public GameObject[] rareMemberRows;
	public UISprite[] seatSprites;
	public UILabel nickNameLabel;
	public UILabel scoreLabel;
	public UILabel ticketLabel;
	public UILabel fireLabel;
	public UILabel myRankingLabel;
	public GameObject autoPlayBt;

	void Start () {
		SeatRefresh ();
	}

	//좌석 정보: 빈 좌석은 아직 앉지 않은 보유 용사로 채움
	public void SeatRefresh () {
		HeroInfoManager info = HeroInfoManager.Instance;

		for (int i = 0; i < 10; i++) {
			pvpHeroMemberNum [i] = StatController.instance.GetPrefsInt ("pvpHeroSit" + (i + 1));
		}
		// These are fresh zeroed arrays, so a seat left empty keeps 0 stats instead of the
		// previous hero's.
		heroAttackNum = new int[10];
		heroEnergyNum = new int[10];
		heroSpeedNum = new float[10];
		for (int i = 0; i < 10; i++) {
			bool basic = i < 5;
			if (pvpHeroMemberNum [i] == 0) {
				// RemainMembers is asked again for each empty seat, so a seat filled just above
				// already counts as seated. With 3 heroes owned and the row [2,0,0,0,0], the
				// second slot gets 1, the third gets 3, and the last two stay 0.
				int[] remain = RemainMembers (basic);
				if (remain.Length > 0) {
					pvpHeroMemberNum [i] = remain [0];
					StatController.instance.SetPrefs ("pvpHeroSit" + (i + 1), remain [0]);
				}
			}
			int id = pvpHeroMemberNum [i];
			seatSprites [i].spriteName = (basic ? "hero" : "nhero") + id;
			if (id == 0) {
				continue;
			}
			// Hero ids are 1-based, so id 3 reads index 2 of the row's stat array.
			heroAttackNum [i] = (basic ? info.heroAttackNum : info.rareHeroAttackNum) [id - 1];
			heroEnergyNum [i] = (basic ? info.heroEnergyNum : info.rareHeroEnergyNum) [id - 1];
			heroSpeedNum [i] = (basic ? info.heroSpeedNum : info.rareHeroSpeedNum) [id - 1];
		}
		remainBasicHeroMemberNum = RemainMembers (true);
		remainRareHeroMemberNum = RemainMembers (false);
	}

	//보유 용사 중 그 줄(1~5 용사, 6~10 각성용사)에 아직 앉지 않은 용사 번호
	int[] RemainMembers (bool basic) {
		HeroInfoManager info = HeroInfoManager.Instance;
		int firstSeat = basic ? 0 : 5;
		// Tier candidates are ids 1 to heroesGetNum. Awakened candidates span all of
		// rareHeroLevelNum but count only where that level is not 0.
		int candidateNum = basic ? info.heroesGetNum : info.rareHeroLevelNum.Length;
		int[] found = new int[candidateNum];
		int count = 0;
		for (int id = 1; id <= candidateNum; id++) {
			bool seated = false;
			// Only seats in the same row are checked, so one id may sit in both rows.
			for (int seat = firstSeat; seat < firstSeat + 5; seat++) {
				if (pvpHeroMemberNum [seat] == id) {
					seated = true;
				}
			}
			if (!seated && (basic || info.rareHeroLevelNum [id - 1] != 0)) {
				found [count] = id;
				count++;
			}
		}
		// The first count ids are copied into an array of exact length, so Length is the number of
		// heroes still available.
		int[] remain = new int[count];
		for (int i = 0; i < count; i++) {
			remain [i] = found [i];
		}
		return remain;
	}

	//좌석 버튼: 1~5는 용사 목록, 6~10은 각성용사 목록
	public void OpenMemberList (int seatNum) {
		nowSelectedSeatNum = seatNum;
		bool basic = seatNum <= 5;
		int[] remain = basic ? remainBasicHeroMemberNum : remainRareHeroMemberNum;
		GameObject[] rows = basic ? basicMemberRows : rareMemberRows;

		foreach (GameObject row in rows) {
			row.SetActive (false);
		}
		rankingPop.SetActive (false);
		(basic ? basicMemberList : rareMemberList).SetActive (true);
		// Shows as many rows, starting from the first, as there are unseated heroes; the rest stay
		// hidden.
		for (int i = 0; i < rows.Length; i++) {
			rows [i].SetActive (i < remain.Length);
		}
	}

	public void OpenRankingPop () {
		basicMemberList.SetActive (false);
		rareMemberList.SetActive (false);
		rankingPop.SetActive (true);
		// Re-reads the saved seats and rebuilds the stats and the remaining lists.
		SeatRefresh ();
	}

	public void UiInfoRefresh () {
		nickNameLabel.text = HeroInfoManager.Instance.pvpNickNamePlayer;
		scoreLabel.text = pvpScore.ToString ();
		ticketLabel.text = pvpPlayTicket.ToString ();
		fireLabel.text = HeroInfoManager.Instance.fireInfinite != 0 ? "∞" : HeroInfoManager.Instance.fireCount.ToString ();
	}

	//재전투권이 있을 때만 자동 전투 버튼
	public void PlayBtSelection () {
		autoPlayBt.SetActive (pvpPlayTicket > 0);
	}

	//절반은 최고 층수, 절반은 그 근처 층수로 매칭
	public void RandomNumGen () {
		// Random.Range with int bounds excludes the upper one, so the result runs from 0 to 9.
		randomNumSet = Random.Range (0, 10);
	}

	public void RandomFloorNumGen () {
		// Picks a floor from 10 below to 10 above the best cleared one: with floor 25 cleared, the
		// result lies from 15 to 35.
		randomFloorNumSet = StatController.instance.GetPrefsInt ("ClearDungeonStage") + Random.Range (-10, 11);
	}

	//상대가 정해진 뒤에만 전투 시작
	public void PvpPlayButton () {
		HeroInfoManager info = HeroInfoManager.Instance;
		if (!OpponentSet ()) {
			return;
		}
		// These are copies, so later changes here, such as SeatRefresh writing pvpHeroMemberNum in
		// place, leave the battle's team as it was.
		info.pvpMyHeroMemberNum = (int[])pvpHeroMemberNum.Clone ();
		info.pvpMyHeroAttackNum = (int[])heroAttackNum.Clone ();
		info.pvpMyHeroEnergyNum = (int[])heroEnergyNum.Clone ();
		info.pvpMyHeroSpeedNum = (float[])heroSpeedNum.Clone ();
		SceneManager.LoadScene ("PvpBattle");
	}

	bool OpponentSet () {
		int[] opponent = HeroInfoManager.Instance.pvpOpponentHeroMemberNum;
		return opponent != null && opponent.Length > 0;
	}

	public void AutoPlayButton () {
		HeroInfoManager.Instance.pvpAutoPlay = "on";
		AutoPvpPlayRun ();
	}

	//자동 전투: 재전투권을 하나 쓰고 다시 전투
	public void AutoPvpPlayRun () {
		if (HeroInfoManager.Instance.pvpAutoPlay != "on") {
			return;
		}
		// With tickets but no opponent yet, nothing happens and auto play stays on; it turns off
		// only once the tickets reach 0.
		if (pvpPlayTicket > 0 && OpponentSet ()) {
			pvpPlayTicket--;
			HeroInfoManager.Instance.ticketUsed++;
			PvpPlayButton ();
		} else if (pvpPlayTicket == 0) {
			HeroInfoManager.Instance.pvpAutoPlay = "off";
		}
	}
}
