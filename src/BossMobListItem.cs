/*
 * Shows one boss entry in a call list. OnEnable refreshes the boss energy table and reads the
 * saved clear level. ListInfoLoad then sets a color or gray sprite, the kill count and the ruby
 * cost. RequestBossCallByRuby pays that cost and asks DefenseManager to spawn this boss.
 */
using UnityEngine;


public class BossMobListItem : MonoBehaviour {

	// boss몹 리스트 넘버
	public int bossListNum;
	// boss몹 이미지
	public UISprite bossSprite;
	public UILabel bossKillNumLabel;
	
	// 소환REQUEST 비용
	public UILabel callCostLabel;
	
	// 소환REQUEST BUTTON
	public GameObject callBtObject;
	
	private int bossClearLevel;
	private int bossKillNum;
	private int rewardNum;
	private int callCostNum;
	
	private DefenseManager defenseManagerScript;

	void OnEnable ()
	{
		defenseManagerScript = GameObject.Find("DefenseManager").GetComponent<DefenseManager>();

		bossClearLevel = StatController.instance.GetPrefsInt("bossClear");
		defenseManagerScript.CsvDataLoad();
		ListInfoLoad();

		// This runs after ListInfoLoad, so during defense mode it hides the button even on an
		// unlocked entry.
		if(HeroInfoManager.Instance.monsterDefenseMode)
		{
			callBtObject.SetActive(false);
		}
		else if(!HeroInfoManager.Instance.monsterDefenseMode && bossListNum <= bossClearLevel+1)
		{
			callBtObject.SetActive(true);
		}
		
	}

	void Start () 
	{
	}
	
	void ListInfoLoad ()
	{
		// 보스몹들 클리어 수에 따라 우측 버튼 만들기
		if(bossListNum <= bossClearLevel+1)
		{
			// Entries up to one past the saved clear level are unlocked; with bossClear 2, entries
			// 1 to 3 show in color.
			bossSprite.spriteName = "boss" + bossListNum.ToString();
			callBtObject.SetActive(true);
		}
		else
		{
			bossSprite.spriteName = "boss_gray" +bossListNum.ToString();
			callBtObject.SetActive(false);
		}
		
		// 보스몹 처치수 불러오기
		bossKillNum = StatController.instance.GetPrefsInt("bossKill" +bossListNum.ToString());
		bossKillNumLabel.text = bossKillNum.ToString();
		
		if(bossListNum <= 5)
		{
			callCostNum = 5;
		}
		else
		{
			callCostNum = 10;
		}
		
		callCostLabel.text = callCostNum.ToString();
	}

	// 보스몬스터 호출 시키기, RUBY을 통한 방식
	public void RequestBossCallByRuby()
	{
		if(CoinManager.Instance.Rubys >= callCostNum)
		{
			// Rubies are taken before the call. The list number is 1-based, while DefenseManager
			// indexes bosses from 0.
			CoinManager.Instance.RemoveRubys(callCostNum);
			//보스 리스트 배열로 불러오기 0 ~ 9
			defenseManagerScript.BossCallByRuby(bossListNum-1);
		}
		else
		{
			Debug.Log("Let's go Shop foy Ruby~!!");
		}
	}

	void Update () {
	}
}
