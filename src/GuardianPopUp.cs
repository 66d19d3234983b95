/*
 * Runs the guardian summon popup: paying 200 rubies raises one random guardian's stored count,
 * then shows that guardian's localized name, story and a large animated model.
 * PurchaseCheckPopupOpen shows the confirmation message only when the player has at least 200
 * rubies and one of the first five guardians is below its max count. ClickCallButton closes that
 * message, repeats the capacity check and then runs GuardianCall. GuardianCall saves the new
 * count, has GuardianManager reload, charges the rubies, starts the reveal coroutine and tells
 * each cached list object to reload. DetailPopUpClose removes the model spawned by either reveal
 * path.
 */
using UnityEngine;
using System.Collections;

public class GuardianPopUp : MonoBehaviour {

	public GameObject detailPopUp;
	public GameObject calledGuardianInfo;
	public GameObject messagePopUp;
	public UILabel detailGuardianName;
	public UILabel detailGuardianInfo;
	private int detailViewGuardianNum;
	private int callResultGuardianNum;
	/// <summary>
	/// Number of guardian slots scanned by the capacity checks; OnEnable sets it to 5, which
	/// matches the 1..5 draw in GuardianCall.
	/// </summary>
	private int guardianAmount;
	private GameObject[] guardianListObject;
	private GuardianManager guardianManagerScript;

	void Awake () {

	}

	/// <summary>
	/// Both lookups run on every enable, so the manager reference and the list objects reflect the
	/// scene at the moment the popup is shown; only active objects tagged "guardian_list" are
	/// found.
	/// </summary>
	void OnEnable () {
		guardianManagerScript = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
		guardianAmount = 5;
		guardianListObject = GameObject.FindGameObjectsWithTag("guardian_list");
	}

	public void PurchaseCheckPopupOpen(){

		if(CoinManager.Instance.Rubys >= 200){
			// The message opens only if at least one guardian can still grow; when all are full,
			// nothing opens but the click sound still plays.
			for(int i = 0; i < guardianAmount; i++){
				if(guardianManagerScript.guardianNowNum[i] < guardianManagerScript.guardianMaxNum[i]){
					messagePopUp.SetActive(true);
					break;
				}
			}
		}else{
			Debug.Log("Loss Ruby~~!!");
		}

		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	public void PurchaseCheckPopupClose(){

		messagePopUp.SetActive(false);
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	public void ClickCallButton(){

		PurchaseCheckPopupClose ();

		// GuardianCall's loop only exits once it draws a guardian below its max, so this check
		// must pass before it is called.
		for(int i = 0; i < guardianAmount; i++){
			if(guardianManagerScript.guardianNowNum[i] < guardianManagerScript.guardianMaxNum[i]){
				GuardianCall();
				SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
				break;
			}
		}
	}

	private void GuardianCall(){

		bool forCheck = true;

		// Draws guardian numbers 1..5 (the int upper bound is exclusive) until one has room; for
		// example, if only guardian 3 is below max, each draw has a 1 in 5 chance of stopping the
		// loop.
		while(forCheck){
			int guardianRandNum = Random.Range(1,6);
			Debug.Log("Random Guardian Num : " + guardianRandNum);

			if(guardianManagerScript.guardianNowNum[guardianRandNum -1] < guardianManagerScript.guardianMaxNum[guardianRandNum -1]){
				// The count lives in prefs under "guardian_N"; RefreshGuardianData runs after the
				// write so guardianNowNum includes the increment before the list objects reload.
				int guardianRecentNum = StatController.instance.GetPrefsInt("guardian_" + guardianRandNum.ToString());
				int guardianAddNum = guardianRecentNum + 1;
				StatController.instance.SetPrefs("guardian_" + guardianRandNum.ToString(), guardianAddNum); 
				guardianManagerScript.RefreshGuardianData();
				
				CoinManager.Instance.RemoveRubys(200);
				StartCoroutine(DetailPopUpOpen(guardianRandNum));

				foreach(GameObject listChild in guardianListObject){
					listChild.SendMessage("ListInfoLoad");
				}

				forCheck = false;
				break;
			}else{
				Debug.Log("Restart Guardian Call!");
			}
		}
		
		Debug.Log("------ End Guardian Call!--------");
	}

	/// <summary>
	/// The effect and call sound start at once with the texts; the large model appears after 0.7 s,
	/// and the result sound plays 0.5 s later. guardianCallNum is 1-based, so it indexes
	/// bigGuardianAnim at guardianCallNum - 1.
	/// </summary>
	IEnumerator DetailPopUpOpen(int guardianCallNum)
	{
		Vector3 callEffectPosition = new Vector3 (0, 0, -2);
		Instantiate (guardianManagerScript.callEffect, callEffectPosition, Quaternion.identity);
		SoundManager.Instance.PlaySound(SoundManager.Instance.guardianCallClip);
		
		detailPopUp.SetActive (true);
		detailGuardianName.text = I2.Loc.ScriptLocalization.Get ("Guardian/guardianName" + guardianCallNum.ToString());
		detailGuardianInfo.text = I2.Loc.ScriptLocalization.Get ("Guardian/guardianStory" + guardianCallNum.ToString());
		
		yield return new WaitForSeconds(0.7f);
		Vector3 callGuardianPosition;
		
		// Guardian 7 uses its own offset; every other number shares one position.
		if(guardianCallNum == 7){
			callGuardianPosition = new Vector3 (0, -0.27f, -1);
		}else{
			callGuardianPosition = new Vector3 (-0.1f, -0.2f, -1);
		}
		
		Instantiate (guardianManagerScript.bigGuardianAnim[guardianCallNum-1], callGuardianPosition, Quaternion.identity);
		calledGuardianInfo.SetActive (true);
		
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.PlaySound(SoundManager.Instance.guardianCallResultClip);
	}

	/// <summary>
	/// Same display as the summon reveal but with no effect, sound or delay, and the model placed
	/// slightly lower; guardianCallNum is 1-based.
	/// </summary>
	public void DetailPopUpOpenFromList(int guardianCallNum){
		detailPopUp.SetActive (true);
		detailGuardianName.text = I2.Loc.ScriptLocalization.Get ("Guardian/guardianName" + guardianCallNum.ToString());
		detailGuardianInfo.text = I2.Loc.ScriptLocalization.Get ("Guardian/guardianStory" + guardianCallNum.ToString());
		
		Vector3 callGuardianPosition;
		
		if(guardianCallNum == 7){
			callGuardianPosition = new Vector3 (0, -0.3f, -1);
		}else{
			callGuardianPosition = new Vector3 (-0.1f, -0.23f, -1);
		}
		
		Instantiate (guardianManagerScript.bigGuardianAnim[guardianCallNum-1], callGuardianPosition, Quaternion.identity);
		calledGuardianInfo.SetActive (true);
	}

	public void DetailPopUpClose()
	{
		// Destroys one object tagged "big_guardian", the model created by either detail path.
		GameObject guardianCalledObject = GameObject.FindGameObjectWithTag ("big_guardian");

		Destroy (guardianCalledObject);
		detailPopUp.SetActive (false);
		calledGuardianInfo.SetActive (false);
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	void Start () {
	}

	void Update () {
	}

}
