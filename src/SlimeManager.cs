using UnityEngine;

/// <summary>
/// The dungeon's slime: its prefabs, set up for each floor and hurt by the heroes.
/// </summary>
public class SlimeManager : MonoBehaviour {

	public GameObject[] slimeAttackEffect;
	public GameObject damageEffect;

	public void SlimeInitializing () {
	}

	public void SlimeReduceEnergy (int damage) {
	}
}
