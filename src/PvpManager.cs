using UnityEngine;

/// <summary>
/// The PvP popup: the team's ten seats and the player's PvP state.
/// </summary>
public class PvpManager : MonoBehaviour {

	public int[] pvpHeroMemberNum = new int[10];
	public int[] heroAttackNum = new int[10];
	public int[] heroEnergyNum = new int[10];
	public float[] heroSpeedNum = new float[10];
	public int[] remainBasicHeroMemberNum = new int[0];
	public int[] remainRareHeroMemberNum = new int[0];
	public int nowSelectedSeatNum;

	public int pvpPlayTicket;
	public int pvpScore;
	public int randomNumSet;
	public int randomFloorNumSet;
	public UILabel myRankingLabel;

	public void UiInfoRefresh () {
	}

	public void PlayBtSelection () {
	}

	public void RandomNumGen () {
	}

	public void RandomFloorNumGen () {
	}

	public void AutoPvpPlayRun () {
	}

	public void OpenRankingPop () {
	}
}
