/*
 * Plays a short punch-scale bounce on the popup each time it is enabled.
 */
using DG.Tweening;
using UnityEngine;

public class NewHeroPopUp : MonoBehaviour
{
	private void OnEnable()
	{
		gameObject.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0f), 0.8f, 10).SetEase(Ease.InOutCubic);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
