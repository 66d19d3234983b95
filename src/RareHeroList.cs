using JsonFx.Json;
using UnityEngine;

public class RareHeroList : MonoBehaviour {
	/// <summary>
	/// 희귀 영웅 리스트에서 리스팅의 기준이 될 넘버 번호
	/// </summary>
	public int rareHeroNum;
	
	/// <summary>
	/// 매치되는 희귀 영웅의 레벨
	/// </summary>
	private int rareHeroLevel;
	
	/// <summary>
	/// 매치되는 희귀 영웅의 필수 UI 대상들
	/// </summary>
	public UISprite rareHeroSprite;
	public UILabel rareHeroLevelLabel;
	public GameObject bt_detail_enable;
	public GameObject bt_detail_disable;
	
	/// <summary>
	/// 희귀 영웅 리스프 타입에서 호출하는 총 스크립트
	/// </summary>
	private RareHeroManager rareHeroManagerScript;
	private RareHeroPopUp rareHeroPopUpScript;
	
	/// <summary>
	/// Lookups and loading run on every enable, so the entry refreshes each time the list is shown.
	/// </summary>
	void OnEnable(){
		rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();
		rareHeroPopUpScript = GameObject.Find("RareHeroPopUp").GetComponent<RareHeroPopUp>();
		
		ListInfoLoad();
	}

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// 리스트 데이터 로드
	/// </summary>
	private void ListInfoLoad()
	{
		//넘버 네임 변경
		rareHeroLevel = HeroInfoManager.Instance.rareHeroLevelNum[rareHeroNum - 1];
		// Level 0 means not obtained: the "_2" sprite is used and the detail button is disabled.
		// The label still shows 0.
		if (rareHeroLevel == 0)
		{
			rareHeroSprite.spriteName = "nhero"+rareHeroNum.ToString()+"_2";
			bt_detail_enable.SetActive(false);
			bt_detail_disable.SetActive(true);
		}
		else
		{
			rareHeroSprite.spriteName = "nhero"+rareHeroNum.ToString();
			bt_detail_enable.SetActive(true);
			bt_detail_disable.SetActive(false);
		}
		//레벨 표시
		rareHeroLevelLabel.text = rareHeroLevel.ToString();
	}
	
	public void DetailViewAction()
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
		rareHeroPopUpScript.DetailViewPopUpOpen(rareHeroNum);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
