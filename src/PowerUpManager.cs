using UnityEngine;

/// <summary>
/// Loads the equipment power-up table and turns the saved powerup_ levels into
/// HeroInfoManager.powerUpNowNum_*, by PowerUpItemList's rule, then reloads the hero stats.
/// </summary>
public class PowerUpManager : MonoBehaviour {

	public int[] powerUpBaseNum;
	public int[] powerUpUpgradeNum;
	public int[] powerUpMaxNum;
	public int[] baseCostNum;
	public int[] addCostNum;

	void Awake () {
		int count = CsvLoader.Instance.powerUpData.Count;
		powerUpBaseNum = new int[count];
		powerUpUpgradeNum = new int[count];
		powerUpMaxNum = new int[count];
		baseCostNum = new int[count];
		addCostNum = new int[count];

		for (int i = 0; i < count; i++) {
			powerUpBaseNum [i] = (int)CsvLoader.Instance.powerUpData [i] ["BaseData"];
			powerUpUpgradeNum [i] = (int)CsvLoader.Instance.powerUpData [i] ["UpgradeData"];
			powerUpMaxNum [i] = (int)CsvLoader.Instance.powerUpData [i] ["MaxData"];
			baseCostNum [i] = (int)CsvLoader.Instance.powerUpData [i] ["BaseCost"];
			addCostNum [i] = (int)CsvLoader.Instance.powerUpData [i] ["AddCost"];
		}
	}

	void Start () {
		ReloadPowerUpData ();
	}

	public void ReloadPowerUpData () {
		HeroInfoManager.Instance.powerUpNowNum_Weapon = PowerUpNum (0, "weapon");
		HeroInfoManager.Instance.powerUpNowNum_Armor = PowerUpNum (1, "armor");
		HeroInfoManager.Instance.powerUpNowNum_Boot = PowerUpNum (2, "boot");
		HeroInfoManager.Instance.powerUpNowNum_Shield = PowerUpNum (3, "shield");
		HeroInfoManager.Instance.powerUpNowNum_Ring = PowerUpNum (4, "ring");
		HeroInfoManager.Instance.powerUpNowNum_Arrow = PowerUpNum (5, "arrow");
		HeroInfoManager.Instance.powerUpNowNum_Gold = PowerUpNum (6, "gold");
		HeroInfoManager.Instance.HeroStatLoad ();
	}

	private int PowerUpNum (int index, string powerUpName) {
		int level = StatController.instance.GetPrefsInt ("powerup_" + powerUpName);
		return powerUpBaseNum [index] + powerUpUpgradeNum [index] * (level - 1);
	}
}
