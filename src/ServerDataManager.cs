using UnityEngine;

/// <summary>
/// Entry to the game server's content: the PvP popup and the server popup's restore button.
/// </summary>
public class ServerDataManager : MonoBehaviour {

	public void PvpEnterButton () {
	}

	public void RestoreButtonCheck () {
	}
}
