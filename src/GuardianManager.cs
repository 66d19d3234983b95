using UnityEngine;

/// <summary>
/// Holds the five guardians' saved levels (guardian_1..guardian_5) and hands each level to
/// HeroInfoManager.guardianNowNum_N, which the boss, dungeon and hero stats read; the hero stats
/// are reloaded at once.
/// </summary>
public class GuardianManager : MonoBehaviour {

	public int[] guardianNowNum;
	public int[] guardianMaxNum;

	public GameObject callEffect;
	public GameObject[] bigGuardianAnim;

	void Awake () {
		RefreshGuardianData ();
	}

	public void RefreshGuardianData () {
		guardianNowNum = new int[guardianMaxNum.Length];
		for (int i = 0; i < guardianNowNum.Length; i++) {
			guardianNowNum [i] = StatController.instance.GetPrefsInt ("guardian_" + (i + 1));
		}

		HeroInfoManager.Instance.guardianNowNum_1 = guardianNowNum [0];
		HeroInfoManager.Instance.guardianNowNum_2 = guardianNowNum [1];
		HeroInfoManager.Instance.guardianNowNum_3 = guardianNowNum [2];
		HeroInfoManager.Instance.guardianNowNum_4 = guardianNowNum [3];
		HeroInfoManager.Instance.guardianNowNum_5 = guardianNowNum [4];
		HeroInfoManager.Instance.HeroStatLoad ();
	}
}
