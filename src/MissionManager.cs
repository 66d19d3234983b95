using UnityEngine;

/// <summary>
/// Singleton that adds to the saved progress of each mission type ("mission_" + type).
/// </summary>
public class MissionManager : MonoBehaviour {

	public static MissionManager Instance;

	void Awake () {
		if (Instance) {
			DestroyImmediate (this.gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	public void MissionDataSave (string missionType, int amount) {
		int progress = StatController.instance.GetPrefsInt ("mission_" + missionType);
		StatController.instance.SetPrefs ("mission_" + missionType, progress + amount);
	}
}
