using UnityEngine;

public class GuardianList : MonoBehaviour {
	/// <summary>
	/// 수호자 리스트에서 리스팅의 기준이 될 넘버 번호
	/// </summary>
	public int guardianNum;

	/// <summary>
	/// 매치되는 수호자의 레벨 표시 (현재/최대)
	/// </summary>
	public UILabel guardianLevelLabel;

	/// <summary>
	/// 수호자 리스트에서 호출하는 총 스크립트
	/// </summary>
	private GuardianManager guardianManagerScript;
	private GuardianPopUp guardianPopUpScript;

	void OnEnable(){
		guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
		guardianPopUpScript = GameObject.Find("Pop_Guardian").GetComponent<GuardianPopUp>();

		ListInfoLoad();
	}

	/// <summary>
	/// 리스트 데이터 로드 (수호자 소환 후 GuardianPopUp에서도 호출)
	/// </summary>
	private void ListInfoLoad()
	{
		guardianLevelLabel.text = guardianManagerScript.guardianNowNum[guardianNum - 1] + "/" + guardianManagerScript.guardianMaxNum[guardianNum - 1];
	}

	public void DetailViewAction()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
		guardianPopUpScript.DetailPopUpOpenFromList(guardianNum);
	}
}
