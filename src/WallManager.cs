/*
 * Keeps objects inside a play area: a wall named top, bottom, right or left nudges anything
 * touching its trigger 0.7 units back inward over 0.2 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class WallManager : MonoBehaviour {
    public string wallName;

    void OnTriggerStay2D(Collider2D other) {
        // OnTriggerStay2D fires on every physics step during contact, so a new relative push
        // starts each step and pushes can stack; any other wallName does nothing.
        if(wallName == "top") {
            other.gameObject.transform.DOLocalMove(new Vector3(0, -0.7f, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative(true);
        }
        else if(wallName == "bottom") {
            other.gameObject.transform.DOLocalMove(new Vector3(0, 0.7f, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative(true);
        }
        else if (wallName == "right") {
            other.gameObject.transform.DOLocalMove(new Vector3(-0.7f, 0, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative(true);
        }
        else if (wallName == "left") {
            other.gameObject.transform.DOLocalMove(new Vector3(0.7f, 0, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative(true);
        }
    }
}
