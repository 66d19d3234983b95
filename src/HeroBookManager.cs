/*
 * Switches the hero book between the thumbnail list and the detail view. Enabling always returns
 * to the list. OpenDetail spawns the background effect at (1,0,0) before swapping views, and
 * CloseDetail destroys one object tagged "CallBgEffect" before swapping back.
 */
using UnityEngine;

public class HeroBookManager : MonoBehaviour {
	
	public GameObject heroThumbList;
	public GameObject heroDetailView;
	public GameObject heroBackEffect;
	private int heroNum;
	
	void OnEnable () {
		heroThumbList.SetActive(true);
		heroDetailView.SetActive(false);
	}
	
	void Start () {
		
	}
	
	public void OpenDetail(){
		Vector3 heroBackEffectPosition = new Vector3 (1, 0, 0);
		Instantiate (heroBackEffect, heroBackEffectPosition, Quaternion.identity);
		
		heroThumbList.SetActive(false);
		heroDetailView.SetActive(true);
	}
	
	public void CloseDetail(){
		
		// FindGameObjectWithTag returns a single object, so only one tagged effect is removed per
		// close.
		GameObject BgTypeCallResult = GameObject.FindGameObjectWithTag ("CallBgEffect");
		Destroy (BgTypeCallResult);
		
		heroThumbList.SetActive(true);
		heroDetailView.SetActive(false);
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}
	
	void Update () {
		
	}
}
