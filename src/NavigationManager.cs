using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens and closes the village's popups and keeps its music; checkPopupOpened holds while one of
/// them is shown or while heroes may not be touched (the new-hero popup).
/// </summary>
public class NavigationManager : MonoBehaviour {

	public GameObject[] popupObjects;
	public GameObject finalHeroPop;
	public GameObject heroFullPop;
	public GameObject packagePop;
	public GameObject pvpConditionPop;
	public GameObject defensePop;
	public GameObject listUpgradeEffect;

	public bool checkPopupOpened {
		get {
			if (HeroInfoManager.Instance.dontTouchHeroes) {
				return true;
			}
			foreach (GameObject popup in popupObjects) {
				if (popup.activeSelf) {
					return true;
				}
			}
			return false;
		}
	}

	void Start () {
		Time.timeScale = 1;
		BgmChanger ();
	}

	public void OpenFinalHeroPop () {
		finalHeroPop.SetActive (true);
	}

	public void OpenHeroFullPop () {
		heroFullPop.SetActive (true);
	}

	public void PackagePopOpen () {
		packagePop.SetActive (true);
	}

	public void OpenPvpCondition () {
		pvpConditionPop.SetActive (true);
	}

	public void DefensePopClose () {
		defensePop.SetActive (false);
	}

	public void ListUpgradeEffect () {
		Instantiate (listUpgradeEffect, new Vector3 (0f, 0f, -2f), Quaternion.identity);
	}

	/// <summary>The dungeon button: the run starts on the floor after the best one cleared.</summary>
	public void GoDungeon () {
		StageInfoManager.Instance.clearFloorNum = StatController.instance.GetPrefsInt ("ClearDungeonStage");
		StageInfoManager.Instance.floorNum = StageInfoManager.Instance.clearFloorNum + 1;
		SceneManager.LoadScene ("Dungeon");
	}

	public void BgmChanger () {
		SoundManager.Instance.Stop ();
		SoundManager.Instance.PlayMusic (SoundManager.Instance.villageBgm, true);
	}
}
