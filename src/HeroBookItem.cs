/*
 * Shows one hero thumbnail in the hero book. A hero counts as unlocked when its id is at most
 * HeroInfoManager.heroesGetNum; an unlocked hero shows its localized name and "heroN" sprite, and
 * a locked hero shows the hidden label and a blank sprite. Clicking an unlocked item stores its id
 * in detailViewHeroNum and opens the detail view through the Pop_HeroBook manager.
 */
using UnityEngine;

public class HeroBookItem : MonoBehaviour {
	
	public UISprite heroSprite;
	public UILabel heroNameLabel;
	public UILabel hiddenNameLabel;
	public int heroIdNum;
	private HeroBookManager heroBookManagerScript;
	
	void Awake () {
		
	}
	
	void OnEnable () {
		heroBookManagerScript = GameObject.Find("Pop_HeroBook").GetComponent<HeroBookManager>();
		
		// Both labels are hidden first so that exactly one of them ends up active; for example,
		// with heroesGetNum 4, ids 1 to 4 show names and id 5 shows the hidden label.
		heroNameLabel.gameObject.SetActive(false);
		hiddenNameLabel.gameObject.SetActive(false);
		if(HeroInfoManager.Instance.heroesGetNum >= heroIdNum){
			heroNameLabel.gameObject.SetActive(true);
			heroNameLabel.text = I2.Loc.ScriptLocalization.Get ("HeroInfo/heroname" + heroIdNum.ToString());
			heroSprite.spriteName = "hero" + heroIdNum.ToString();
		}else{
			hiddenNameLabel.gameObject.SetActive(true);
			heroSprite.spriteName = "hero_blank";
		}
	}
	
	void OnClick(){
		
		if(HeroInfoManager.Instance.heroesGetNum >= heroIdNum){
			HeroInfoManager.Instance.detailViewHeroNum = heroIdNum;
			
			heroBookManagerScript.OpenDetail();
		}
		
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}
	
	void Update () {
		
	}
}
