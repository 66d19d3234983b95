/*
 * Shows the movement toggle when its item is unlocked. It keeps the on/off state in prefs and in
 * HeroInfoManager.moveCheck in step.
 */
using I2.Loc;
using UnityEngine;

public class MoveManager : MonoBehaviour
{
	public GameObject iconMoveController;

	public UISprite iconSprite;

	public UILabel iconConditionLabel;

	public int activateCheckNum;

	public string onOffCondition;

	private void Start()
	{
		ActivationCheck();
	}

	public void ActivationCheck()
	{
		activateCheckNum = StatController.instance.GetPrefsInt("moveItemActivate");
		onOffCondition = StatController.instance.GetPrefsString("moveOnOff");
		HeroInfoManager.Instance.moveCheck = onOffCondition;
		if (activateCheckNum == 1)
		{
			iconMoveController.SetActive(true);
		}
		else
		{
			iconMoveController.SetActive(false);
		}
		OnOffUiRefresh();
	}

	/// <summary>
	/// Any value other than "on", including an unset one, switches to "on".
	/// </summary>
	public void MoveOnOff()
	{
		if (onOffCondition == "on")
		{
			onOffCondition = "off";
			OnOffUiRefresh();
		}
		else
		{
			onOffCondition = "on";
			OnOffUiRefresh();
		}
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
	}

	/// <summary>
	/// Every refresh saves the state and mirrors it to HeroInfoManager, so this call is what
	/// persists a toggle.
	/// </summary>
	private void OnOffUiRefresh()
	{
		if (onOffCondition == "on")
		{
			iconSprite.spriteName = "icon_move_on";
			iconConditionLabel.text = ScriptLocalization.Get("Items/move_on");
			StatController.instance.SetPrefs("moveOnOff", "on");
			HeroInfoManager.Instance.moveCheck = "on";
		}
		else
		{
			iconSprite.spriteName = "icon_move_off";
			iconConditionLabel.text = ScriptLocalization.Get("Items/move_off");
			StatController.instance.SetPrefs("moveOnOff", "off");
			HeroInfoManager.Instance.moveCheck = "off";
		}
	}

	private void Update()
	{
	}
}
