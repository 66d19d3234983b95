using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Singleton over ObscuredPrefs through which the scripts read and write the save. A save without
/// ClearHeroLevel is a new game: hero tier 1 unlocked at upgrade level 1 and every god at level 1.
/// </summary>
public class StatController : MonoBehaviour {

	public static StatController instance;

	void Awake () {
		if (instance) {
			DestroyImmediate (this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (this.gameObject);

		if (!ObscuredPrefs.HasKey ("ClearHeroLevel")) {
			SetPrefs ("ClearHeroLevel", 1);
			SetPrefs ("UpgradeLevelHero1", 1);
			for (int i = 1; i <= 10; i++) {
				SetPrefs ("godMonsterLevel" + i, 1);
			}
		}
	}

	public int GetPrefsInt (string key) {
		return ObscuredPrefs.GetInt (key);
	}

	public string GetPrefsString (string key) {
		return ObscuredPrefs.GetString (key);
	}

	public void SetPrefs (string key, int value) {
		ObscuredPrefs.SetInt (key, value);
	}

	public void SetPrefs (string key, string value) {
		ObscuredPrefs.SetString (key, value);
	}
}
