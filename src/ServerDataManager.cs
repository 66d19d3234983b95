using UnityEngine;

/// <summary>
/// Entry to the game server's content: the PvP popup and the server popup's restore button.
/// </summary>
public class ServerDataManager : MonoBehaviour {

	public GameObject pvpPopup;
	public GameObject restoreButton;

	private PvpServerManager pvpServerManagerScript;

	void Awake () {
		pvpServerManagerScript = GameObject.Find ("PvpServerManager").GetComponent<PvpServerManager> ();
	}

	public void PvpEnterButton () {
		pvpPopup.SetActive (true);
		pvpServerManagerScript.PvpDataCheck ();
	}

	// 구글 로그인 상태에서만 복구 버튼 표시
	public void RestoreButtonCheck () {
		restoreButton.SetActive (SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player != null);
	}
}
