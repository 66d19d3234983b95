using UnityEngine;

/// <summary>
/// The dungeon's slime: each floor puts up a stronger one (its picture changes every ten floors)
/// and hands its attack and rewards to DungeonStageManager; beaten, it pays the floor, saves the
/// best floor and starts the next.
/// </summary>
public class SlimeManager : MonoBehaviour {

	public GameObject slimeObject;
	public GameObject[] slimeAttackEffect;
	public GameObject damageEffect;

	private int slimeMaxEnergy;
	private int slimeNowEnergy;
	private GameObject slimeNow;
	private DungeonStageManager dungeonStageManagerScript;

	void Awake () {
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();
	}

	public void SlimeInitializing () {
		int floorNum = dungeonStageManagerScript.floorNum;
		int slimeTypeNum = (floorNum + 9) / 10;

		slimeMaxEnergy = 1000 + 500 * floorNum;
		slimeNowEnergy = slimeMaxEnergy;
		dungeonStageManagerScript.monsterAttackPower = 20 + 10 * floorNum;
		dungeonStageManagerScript.monsterAttackSpeed = Mathf.Max (0.5f, 2f - 0.01f * floorNum);
		dungeonStageManagerScript.monClearGold = 100 * floorNum;
		dungeonStageManagerScript.monClearRuby = floorNum % 10 == 0 ? floorNum / 10 : 0;
		dungeonStageManagerScript.monClearStone = floorNum % 50 == 0 ? 1 : 0;

		slimeNow = Instantiate (slimeObject, new Vector3 (0.5f, -0.6f, 0f), Quaternion.identity);
		slimeNow.GetComponent<tk2dSprite> ().SetSprite ("slime" + slimeTypeNum);
	}

	public void SlimeReduceEnergy (int damage) {
		if (slimeNowEnergy <= 0) {
			return;
		}
		slimeNowEnergy = slimeNowEnergy - damage;
		if (slimeNowEnergy > 0) {
			return;
		}

		dungeonStageManagerScript.dungeonCondition = "stop";
		int goldPercent = HeroInfoManager.Instance.powerUpNowNum_Gold + HeroInfoManager.Instance.guardianNowNum_4;
		int gold = dungeonStageManagerScript.monClearGold + dungeonStageManagerScript.monClearGold * goldPercent / 100;
		CoinManager.Instance.AddCoins (gold);
		CoinManager.Instance.AddRubys (dungeonStageManagerScript.monClearRuby);
		CoinManager.Instance.AddStones (dungeonStageManagerScript.monClearStone);
		dungeonStageManagerScript.sumGoldNum += gold;
		dungeonStageManagerScript.sumRubyNum += dungeonStageManagerScript.monClearRuby;
		dungeonStageManagerScript.sumStoneNum += dungeonStageManagerScript.monClearStone;

		if (StatController.instance.GetPrefsInt ("ClearDungeonStage") < dungeonStageManagerScript.floorNum) {
			StatController.instance.SetPrefs ("ClearDungeonStage", dungeonStageManagerScript.floorNum);
		}

		Destroy (slimeNow);
		dungeonStageManagerScript.floorNum++;
		dungeonStageManagerScript.StageReset ();
	}
}
