/*
 * Pushes anything except godattack objects back from the edge wall they stay inside, with a short
 * relative tween on each physics step.
 */
using UnityEngine;
using DG.Tweening;

public class WallBattle : MonoBehaviour {

	// 벽 이름 확인_TOP or BOTTOM or RIGHT or LEFT
	public string wallName;
	
	void OnTriggerStay2D(Collider2D other) 
	{
		if(!other.gameObject.CompareTag("godattack")) 
		{
			// Names are compared exactly and in lowercase; top and bottom push 0.7 units, left and
			// right push 1 unit, each over 0.1 s.
			if(wallName == "top")
			{
				other.gameObject.transform.DOLocalMove(new Vector3(0, -0.7f, 0), 0.1f).SetEase(Ease.InOutCubic).SetRelative();
			}
			else if(wallName == "bottom")
			{
				other.gameObject.transform.DOLocalMove(new Vector3(0, 0.7f, 0), 0.1f).SetEase(Ease.InOutCubic).SetRelative();
			}
			else if(wallName == "right")
			{
				other.gameObject.transform.DOLocalMove(new Vector3(-1, 0, 0), 0.1f).SetEase(Ease.InOutCubic).SetRelative();
			}
			else if(wallName == "left")
			{
				other.gameObject.transform.DOLocalMove(new Vector3(1, 0, 0), 0.1f).SetEase(Ease.InOutCubic).SetRelative();
			}
		}
	}
}
