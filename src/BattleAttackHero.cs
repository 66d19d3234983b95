/*
 * Drives a hero's attack effect. On start it records its world x, launches a jump that lands at
 * world x 4.2, adds a random scale and a random spin, and destroys itself after one second. It
 * also lowers its z by a random 0.5 to 2.5 so that stacked effects sit at different depths.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleAttackHero : MonoBehaviour {
    private float targetXposition;
    private tk2dSprite effectSprite;

    // Use this for initialization
    void Start () {
        targetXposition = gameObject.transform.position.x;
        AttackEffectAction();

        effectSprite = gameObject.GetComponent<tk2dSprite>();
        float randomZ = Random.Range(0.5f, 2.5f);
        Vector3 heroEffectPoint = new Vector3(transform.position.x, transform.position.y, transform.position.z - randomZ);
        effectSprite.transform.position = heroEffectPoint;
    }

    private void AttackEffectAction() {
        // jumping
        float targetPoint = 4.2f + -targetXposition;
        gameObject.transform.DOJump(new Vector3(targetPoint, 0, 0), 1.5f, 1, 1.0f).SetEase(Ease.InOutFlash).SetRelative(true);

        // attack scale
        float randomScale = Random.Range(1.0f, 1.2f);
        gameObject.transform.DOScale(new Vector3(randomScale, randomScale, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative(true);

        // attack rotate
        float randomAngle = Random.Range(-30f, -65f);
        gameObject.transform.DORotate(new Vector3(0, 0, randomAngle), 0.6f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative(true);

        Invoke("DestroyEffect", 1.0f);
    }

    private void DestroyEffect() {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
