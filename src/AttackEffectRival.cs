/*
 * Plays a one-shot hit effect as soon as it exists: the object hops 4 units left relative to its
 * parent, gets a random size change added to its scale, and destroys itself after one second, when
 * the one-second hop ends.
 */
using UnityEngine;
using DG.Tweening;

public class AttackEffectRival : MonoBehaviour {


	// Use this for initialization
	void Start () {
        AttackEffectAction();
    }

    private void AttackEffectAction() {
        // jumping
        gameObject.transform.DOLocalJump(new Vector3(-4.0f, 0, 0), 1.0f, 1, 1.0f).SetEase(Ease.InOutFlash).SetRelative(true);

        // attack scale
        float randomScale = Random.Range(-0.3f, 0.3f);
        gameObject.transform.DOScale(new Vector3(randomScale, randomScale, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative(true);

        Invoke("DestroyEffect", 1.0f);
    }

    private void DestroyEffect() {
        Destroy(gameObject);
    }



    // Update is called once per frame
    void Update () {
		
	}
}
