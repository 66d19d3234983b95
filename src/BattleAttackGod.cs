/*
 * Animates an attack effect that slides 12 units left over 1.4 seconds with a random size change,
 * then destroys itself at 1.5 seconds, just after the move ends.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleAttackGod : MonoBehaviour {


    // Use this for initialization
    void Start () {
        RandomScale();
        EffectMoving();
    }

    private void RandomScale() {
        // attack scale
        float randomScale = Random.Range(-0.4f, 0.2f);
        // The scale tween is relative, so a value from -0.4 to 0.2 is added to the x and y scale
        // while z is left alone.
        gameObject.transform.DOScale(new Vector3(randomScale, randomScale, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative(true);
    }

    private void EffectMoving() {
        // effect moving
        gameObject.transform.DOLocalMove(new Vector3(-12.0f, 0, 0), 1.4f).SetEase(Ease.InOutFlash).SetRelative(true);

        Invoke("DestroyEffect", 1.5f);
    }

    public void DestroyEffect() {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
