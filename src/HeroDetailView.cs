/*
 * Shows the stats of the hero whose id is in HeroInfoManager.detailViewHeroNum and offers an
 * evolution lock and hero removal. RefreshInfo reloads the stats, fills the labels from arrays
 * indexed by id - 1, then ManageBtCondition sets the buttons from the "DontEvoHeroN" pref, which
 * HeroControl reads before evolving, and from heroesAmount. RemoveHeroAction lowers the
 * "LevelHeroN" pref by one, reloads the data, destroys every hero object tagged hero1 to heroN,
 * and has HeroManager rebuild them.
 */
using UnityEngine;

public class HeroDetailView : MonoBehaviour {

	public UISprite heroSprite;
	public UILabel heroNameLabel;
	public UILabel heroIntroLabel;
	public UILabel heroLevelLabel;
	public UILabel heroAttackLabel;
	public UILabel heroEnergyLabel;
	public UILabel heroSpeedLabel;
	public GameObject dontEvoBt;
	public GameObject doEvoBt;
	public GameObject removeHeroBt;
	public GameObject removeCheckPopUp;
	public GameObject removeResultLabel;
	private int heroLevel;
	private int heroAttack;
	private int heroEnergy;
	private float heroSpeed;
	private int heroIdNum;
	private GameObject[] target;
	private HeroManager heroManagerScript;

	/// <summary>
	/// OnEnable and Start both refresh, so on first activation the view fills twice.
	/// </summary>
	void OnEnable () {
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		RefreshInfo();
	}

	void OnDisable () {
		removeCheckPopUp.SetActive(false);
	}

	void Start () {
		RefreshInfo();
	}

	void RefreshInfo () {
		HeroInfoManager.Instance.HeroStatLoad();

		heroIdNum = HeroInfoManager.Instance.detailViewHeroNum;
		heroSprite.spriteName = "hero" + heroIdNum.ToString();
		heroNameLabel.text = I2.Loc.ScriptLocalization.Get ("HeroInfo/heroname" + heroIdNum.ToString());		
		heroIntroLabel.text = I2.Loc.ScriptLocalization.Get ("HeroInfo/heroinfo" + heroIdNum.ToString());
		
		heroLevel = HeroInfoManager.Instance.heroLevelNum [heroIdNum - 1];
		heroLevelLabel.text = heroLevel.ToString ();

		heroAttack = HeroInfoManager.Instance.heroAttackNum [heroIdNum - 1];
		heroAttackLabel.text = heroAttack.ToString ();

		heroEnergy = HeroInfoManager.Instance.heroEnergyNum [heroIdNum - 1];
		heroEnergyLabel.text = heroEnergy.ToString ();

		heroSpeed = HeroInfoManager.Instance.heroSpeedNum [heroIdNum - 1];
		heroSpeedLabel.text = heroSpeed.ToString ();
		
		ManageBtCondition ();
	}
	
	void ManageBtCondition () {
		int dontEvoCheck = StatController.instance.GetPrefsInt("DontEvoHero" + heroIdNum.ToString());

		if(dontEvoCheck == 1){
			dontEvoBt.SetActive(true);
			doEvoBt.SetActive(false);
		}else{
			dontEvoBt.SetActive(false);
			doEvoBt.SetActive(true);
		}

		if(HeroInfoManager.Instance.heroesAmount[heroIdNum - 1] >= 1){
			removeHeroBt.SetActive(true);
			
		}else{
			removeHeroBt.SetActive(false);
		}
	}

	public void OpenRemoveHeroPopup () {
		removeCheckPopUp.SetActive(true);
	}
	
	public void CloseRemoveHeroPopup () {
		removeCheckPopUp.SetActive(false);
	}

	public void RemoveHeroAction () {

		// Refuses when HeroManager holds at most one hero or this id has no copies; for example,
		// with heroAmountNow 1, removal only closes the popup.
		if(heroManagerScript.heroAmountNow <= 1 || HeroInfoManager.Instance.heroesAmount[heroIdNum - 1] == 0){
			removeCheckPopUp.SetActive(false);
			return;
		}
		
		int originalHeroAmount = HeroInfoManager.Instance.heroesAmount[heroIdNum - 1];
		int minusHeroAmount = originalHeroAmount - 1;
		// HeroInfoLoad runs right after this write so the in-memory data is reloaded before the
		// heroes are rebuilt.
		StatController.instance.SetPrefs("LevelHero" + heroIdNum.ToString(), minusHeroAmount);

		HeroInfoManager.Instance.HeroInfoLoad();

		// Covers ids 1 through heroesGetNum inclusive, clearing every spawned hero so
		// HeroInitialize can rebuild them from the new data.
		for(int i = 1; i < HeroInfoManager.Instance.heroesGetNum + 1; i++){
			target = GameObject.FindGameObjectsWithTag("hero" + i);
			
			foreach (GameObject heroChild in target)
			{
				Destroy (heroChild.gameObject);
			}
		}

		heroManagerScript.HeroInitialize ();

		removeCheckPopUp.SetActive(false);
		removeResultLabel.SetActive(true);
		// The removal result label stays visible for 2 s.
		Invoke("RemoveResultLabel", 2.0f);
		
		ManageBtCondition ();
	}

	void RemoveResultLabel() {
		removeResultLabel.SetActive(false);
	}
	
	/// <summary>
	/// Stores 1 to lock evolution for this id and 0 to unlock it, then refreshes the buttons.
	/// </summary>
	public void DontEvoHeroOn () {
		StatController.instance.SetPrefs("DontEvoHero" + heroIdNum.ToString(), 1);
		ManageBtCondition();
	}
	
	public void DontEvoHeroOff () {
		StatController.instance.SetPrefs("DontEvoHero" + heroIdNum.ToString(), 0);
		ManageBtCondition();
	}

	void Update () {

	}
}
