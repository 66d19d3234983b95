using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Plays the rewarded ad in the god battle; a watched ad adds one saved speed-up and starts it.
/// </summary>
public class UnityAdsBattleManager : MonoBehaviour {

	public void ShowRewardedAd () {
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show ("rewardedVideo", options);
	}

	private void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			int speedUpNum = StatController.instance.GetPrefsInt ("speedUpNowNumSaved");
			StatController.instance.SetPrefs ("speedUpNowNumSaved", speedUpNum + 1);
			GameObject.Find ("BattleStageManager").GetComponent<BattleStageManager> ().SpeedUpStart ();
		}
	}
}
