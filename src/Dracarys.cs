/*
 * Runs a one-shot dragon strike. On start the object moves 10 right and 0.7 down from its local
 * position over one second. It then plays its fire clip and sound, spawns ten fire effects about
 * 0.1 seconds apart, and sends random damage to each object found under the tags opphero1 to
 * opphero10 while play mode is on. When the fire clip completes, the callback switches to the fly
 * clip, moves the object on, and destroys it when that move ends. Awake caches the animator and
 * the battle manager, whose fireEffect prefabs are sampled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Dracarys : MonoBehaviour
{
    private tk2dSpriteAnimator anim;
    private PvpBattleManager pvpBattleManagerScript;


	void Awake ()
	{
        // If no active object named PvpBattleManager exists, Find returns null and GetComponent
        // throws, so the scene needs it before this object wakes.
        pvpBattleManagerScript = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
        anim = (tk2dSpriteAnimator)GetComponent(typeof(tk2dSpriteAnimator));
	}

    void Start()
    {
        DragonMoving();
    }


    private void DragonMoving()
    {
        // SetRelative makes the vector an offset from the starting local position rather than a
        // target. OnComplete starts the attack only after the full one-second InOutQuad move.
        gameObject.transform.DOLocalMove(new Vector3(10f, -0.7f, 0), 1).SetEase(Ease.InOutQuad).OnComplete(AttackAction).SetRelative();
    }


    private void AttackAction()
    {
        anim.Play("DracarysFire");

        SoundManager.Instance.PlaySound(SoundManager.Instance.dragonFireClip);

        StartCoroutine(FireEffect());

        // Plain assignment replaces any earlier completion handler. It fires when DracarysFire
        // ends and starts the exit sequence.
        anim.AnimationCompleted = HitCompleteDelegate;

        // Damage is applied at once, without waiting for the fire-effect coroutine.
        OppDamageByDragon();

    }


    private void OppDamageByDragon()
    {
        // Seats 1 to 10 are looked up by tag; FindGameObjectWithTag returns null for an empty
        // seat, which is then skipped.
        for (int i = 0; i < 10; i++)
        {
            GameObject opphero = GameObject.FindGameObjectWithTag("opphero" + (i + 1));

            // Integer Random.Range excludes its maximum, so each seat gets 5000 to 49999. The roll
            // happens even when the seat is then skipped.
            int randomDamage = Random.Range(5000, 50000);

            if (HeroInfoManager.Instance.pvpPlayMode && opphero != null)
            {
                opphero.SendMessage("OppDamageEffect", randomDamage);
            }
        }
    }


    /// <summary>
    /// Spawns ten effects at fixed world positions, each with a random index from 0 to 4 into
    /// fireEffect, so that array needs at least five entries. There are eight waits of 0.1 seconds,
    /// about 0.8 seconds in all. The fifth and sixth effects, and the tenth after the ninth wait,
    /// appear without a pause in between.
    /// </summary>
    IEnumerator FireEffect()
    {
        // first fire effect.
        Vector3 effectPosition = new Vector3(2f, 1f, 0);

        int ranNum1 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum1], effectPosition, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);


        // second fire effect.
        Vector3 effectPosition2 = new Vector3(2.6f, -0.2f, 0);

        int ranNum2 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum2], effectPosition2, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);


        // third fire effect.
        Vector3 effectPosition3 = new Vector3(5.6f, -2.2f, 0);

        int ranNum3 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum3], effectPosition3, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);

        // forth fire effect.
        Vector3 effectPosition4 = new Vector3(3.5f, 1.8f, 0);

        int ranNum4 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum4], effectPosition4, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);

        // fifth fire effect.
        Vector3 effectPosition5 = new Vector3(4.6f, 2.1f, 0);

        int ranNum5 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum5], effectPosition5, Quaternion.identity);


        // sixth fire effect.
        Vector3 effectPosition6 = new Vector3(3f, 1f, 0);

        int ranNum6 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum6], effectPosition6, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);


        // seventh fire effect.
        Vector3 effectPosition7 = new Vector3(4.6f, 0f, 0);

        int ranNum7 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum7], effectPosition7, Quaternion.identity);


        yield return new WaitForSeconds(0.1f);


        // eighth fire effect.
        Vector3 effectPosition8 = new Vector3(4.2f, -0.4f, 0);

        int ranNum8 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum8], effectPosition8, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);

        // ninth fire effect.
        Vector3 effectPosition9 = new Vector3(1.8f, -2.2f, 0);

        int ranNum9 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum9], effectPosition9, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);

        // tenth fire effect.
        Vector3 effectPosition10 = new Vector3(1.6f, -1.5f, 0);

        int ranNum10 = Random.Range(0, 5);

        Instantiate(pvpBattleManagerScript.fireEffect[ranNum10], effectPosition10, Quaternion.identity);
    }




    /// <summary>
    /// Matches tk2d's AnimationCompleted signature and is called when DracarysFire completes. It
    /// stops that clip, plays the fly clip, and starts the exit move.
    /// </summary>
    private void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        anim.Stop();
        anim.Play("DracarysFly");
        DisappearDragon();
    }


    private void DisappearDragon()
    {
        // Another relative move, 9 right and 0.7 up. Added to the entry move of (10, -0.7), the
        // object ends 19 right of its spawn point at the same height.
        gameObject.transform.DOLocalMove(new Vector3(9f, 0.7f, 0), 1).SetEase(Ease.InOutQuad).OnComplete(DestroyObject).SetRelative();
    }


    private void DestroyObject()
    {
        // Destroying the object also ends FireEffect if it is still running, because coroutines
        // belong to this MonoBehaviour.
        Destroy(gameObject);
    }



   

    void Update()
    {

    }

}
