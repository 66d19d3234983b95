using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The PvP battle: play mode on while it lasts, each side's heroes counted down from ten, the
/// dragon while fires remain, and the result once a side is emptied.
/// </summary>
public class PvpBattleManager : MonoBehaviour {

	public GameObject[] fireEffect;
	public GameObject oppAttackEffect;
	public GameObject userAttackEffect;
	public GameObject damageEffect;
	public GameObject dragonObject;

	public UILabel oppNickNameLabel;
	public UILabel oppRankingLabel;
	public UILabel fireCountLabel;
	public GameObject resultPopup;
	public UILabel resultLabel;

	private int userHeroAmount;
	private int oppHeroAmount;

	void Start () {
		userHeroAmount = 10;
		oppHeroAmount = 10;
		HeroInfoManager.Instance.pvpPlayMode = true;
		oppNickNameLabel.text = HeroInfoManager.Instance.pvpNickNameOpp;
		oppRankingLabel.text = HeroInfoManager.Instance.pvpRankingOpp.ToString ();
		FireCountRefresh ();
	}

	public void ReduceHeroAmount (string side) {
		if (side == "user") {
			userHeroAmount--;
		} else {
			oppHeroAmount--;
		}
		if (HeroInfoManager.Instance.pvpPlayMode && (userHeroAmount == 0 || oppHeroAmount == 0)) {
			BattleEnd ();
		}
	}

	void BattleEnd () {
		HeroInfoManager info = HeroInfoManager.Instance;
		info.pvpPlayMode = false;
		if (oppHeroAmount == 0) {
			info.pvpResultString = "win";
			//승리 시 배틀 포인트 10점
			info.pvpBattlePoint += 10;
		} else {
			info.pvpResultString = "lose";
		}
		info.pvpPlayed++;

		resultPopup.SetActive (true);
		resultLabel.text = info.pvpResultString;
		Invoke ("GoVillage", 3f);
	}

	void GoVillage () {
		SceneManager.LoadScene ("Village");
	}

	//드래곤 버튼: 무한 파이어이거나 남은 파이어가 있을 때
	public void DragonButton () {
		HeroInfoManager info = HeroInfoManager.Instance;
		if (info.pvpPlayMode && (info.fireInfinite != 0 || info.fireCount > info.fireCountReduce)) {
			Instantiate (dragonObject, new Vector3 (-9f, 1f, 0f), Quaternion.identity);
			info.fireCountReduce++;
			FireCountRefresh ();
		}
	}

	void FireCountRefresh () {
		HeroInfoManager info = HeroInfoManager.Instance;
		fireCountLabel.text = info.fireInfinite != 0 ? "∞" : (info.fireCount - info.fireCountReduce).ToString ();
	}
}
