/*
 * Fills the game-over popup each time it is enabled. It sets the dungeon to "stop", shows the
 * summed gold and ruby rewards and picks a slime image object by floor and a sprite number for
 * each block of ten floors. It then schedules a return to the village 6 s later through
 * DungeonStageManager.GoVillage.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopup : MonoBehaviour {

	//보상 라벨,
	public tk2dSprite slimeImg;
	public tk2dSprite slimeImg2;

	public UILabel rewardGoldLabel;
	public UILabel rewardRubyLabel;


	private int checkMontypeNum;

	//외부 스크립트 참조 변수
	private DungeonStageManager dungeonStageManagerScript;

	void Awake(){
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();
	}


	void OnEnable () {

		dungeonStageManagerScript.dungeonCondition = "stop";

		//슬라임 이미지 변경
		int floorNum = dungeonStageManagerScript.floorNum;

		// The sprite number is the block of ten floors, rounded up: floor 7 gives 1, floor 30
		// gives 3, floor 31 gives 4.
		if (floorNum <= 10) {
			checkMontypeNum = 1;
		} else if (floorNum % 10 == 0) {

			checkMontypeNum = floorNum / 10;

		} else {
			checkMontypeNum = (floorNum / 10) + 1;
		}



		rewardGoldLabel.text = dungeonStageManagerScript.sumGoldNum.ToString ();
		rewardRubyLabel.text = dungeonStageManagerScript.sumRubyNum.ToString ();

		// Floors up to 300 show the first sprite object; higher floors show the second.
		if (floorNum <= 300) {
			slimeImg.gameObject.SetActive (true);
			slimeImg2.gameObject.SetActive (false);
		} else {
			slimeImg.gameObject.SetActive (false);
			slimeImg2.gameObject.SetActive (true);
		}

		// Past maxFloorNum the number is capped at maxFloorNum / 10, so with 700 floor 701 uses
		// slime70.
		if (dungeonStageManagerScript.floorNum <= dungeonStageManagerScript.maxFloorNum) {
			slimeImg.SetSprite ("slime" + checkMontypeNum.ToString ());
		} else {
			checkMontypeNum = dungeonStageManagerScript.maxFloorNum / 10;
			slimeImg.SetSprite ("slime" + checkMontypeNum.ToString ());
		}

		if (dungeonStageManagerScript.floorNum <= dungeonStageManagerScript.maxFloorNum) {
			slimeImg2.SetSprite ("slime" + checkMontypeNum.ToString ());
		} else {
			checkMontypeNum = dungeonStageManagerScript.maxFloorNum / 10;
			slimeImg2.SetSprite ("slime" + checkMontypeNum.ToString ());
		}

		//일정시간 후 귀환
		Invoke("AutoReturnToVillage",6f);

	}

	public void AutoReturnToVillage(){
		dungeonStageManagerScript.GoVillage ();
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}
}
