using UnityEngine;

/// <summary>
/// The PvP battle: its effect prefabs and the count of each side's heroes.
/// </summary>
public class PvpBattleManager : MonoBehaviour {

	public GameObject[] fireEffect;
	public GameObject oppAttackEffect;
	public GameObject userAttackEffect;
	public GameObject damageEffect;

	public void ReduceHeroAmount (string side) {
	}
}
