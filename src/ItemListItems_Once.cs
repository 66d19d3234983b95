/*
 * A one-time purchase button. OnEnable shows the bought state from the flag named in
 * activateDataName. PurchaseMoveControl spends gold or rubies, and then PurchaseAction saves
 * "moveItemActivate" as 1, swaps the button for the label and calls MoveManager.ActivationCheck.
 */
using UnityEngine;

public class ItemListItems_Once : MonoBehaviour {

	public GameObject purchaseBt;
	public GameObject purchasedLabel;
	public UILabel priceLabel;
	public int itemPriceNum;
	public string purchsePointType;
	public string activateDataName;

	private MoveManager moveManagerScript;

	void Awake() {
		moveManagerScript = GameObject.Find("MoveManager").GetComponent<MoveManager>();

	}


	void OnEnable () {

		// The row shows as bought only when the flag equals 1.
		int purchasedCheck = StatController.instance.GetPrefsInt(activateDataName);
		if (purchasedCheck == 1) {
			purchaseBt.SetActive (false);
			purchasedLabel.SetActive (true);

		} else {
			purchaseBt.SetActive (true);
			purchasedLabel.SetActive (false);
			priceLabel.text = itemPriceNum.ToString();
		}
	}
		
	void Start () {
		
	}
		

	public void PurchaseMoveControl() {
		if (itemPriceNum <= CoinManager.Instance.Coins && purchsePointType == "gold") {
			CoinManager.Instance.RemoveCoins (itemPriceNum);
			PurchaseAction ();
		} else if (itemPriceNum <= CoinManager.Instance.Rubys && purchsePointType == "ruby") {
			CoinManager.Instance.RemoveRubys (itemPriceNum);
			PurchaseAction ();
		} else {
			Debug.Log ("No Coins~~!!!");
			SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		}
	}


	private void PurchaseAction() {
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		// The fixed key is written, so OnEnable shows the purchase only when activateDataName is
		// that same key.
		StatController.instance.SetPrefs ("moveItemActivate", 1);
		purchaseBt.SetActive (false);
		purchasedLabel.SetActive (true);
		moveManagerScript.ActivationCheck ();
	}


	void Update () {

	}


}
