using DG.Tweening;
using UnityEngine;

public class SelectArrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		RewardScaleMotion ();
	}

	private void RewardScaleMotion(){
		// Relative yoyo grows the scale by 0.1 and back. 100 is an even loop count, so it ends at
		// the original size.
		this.gameObject.transform.DOScale (0.1f, 0.6f).SetEase (Ease.InOutQuad).SetLoops (100, LoopType.Yoyo).SetRelative (true);
	}


	// Update is called once per frame
	void Update () {
	
	}
}
