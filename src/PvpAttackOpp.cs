/*
 * Animates one projectile fired by an opposing hero. Start picks the sprite from heroIdNum, which
 * the spawner sets together with targetSeatNum. In play mode it then jumps toward the object
 * tagged userhero plus that seat, with a random scale pulse and spin, and destroys itself after
 * one second. Outside play mode it is destroyed at once.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PvpAttackOpp : MonoBehaviour {

    // shared var between others.
    public int targetSeatNum;
    public int heroIdNum;

    private float targetPosition;
    private GameObject heroObject;

    private tk2dSprite effectSprite;
	// Use this for initialization
	void Start ()
    {
        effectSprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));

        SpriteChange();

        AttackEffectAction();
    }

    void SpriteChange()
    {
        // Ids below 6 get their own sprite, e.g. id 3 uses rhero_attack_effect3. Other ids pick
        // one of the shared sprites 1 to 4, since integer Range excludes 5.
        if (heroIdNum < 6)
            effectSprite.SetSprite("rhero_attack_effect" + heroIdNum);
        else
        { 
            int randomEffectNum = UnityEngine.Random.Range(1, 5);

            effectSprite.SetSprite("hero_attack_effect" + randomEffectNum);
        }


    }




    void AttackEffectAction()
    {
        if (HeroInfoManager.Instance.pvpPlayMode)
        { 
            // The target is found once here; later movement of the hero is not followed.
            ObjectFind();

            // position setting
            float heroObjectPoX = heroObject.transform.position.x;
            float heroObjectPoY = heroObject.transform.position.y;

            // The jump is relative, so the offset is the target minus its own position, lowered by
            // 0.3. From (1, 2) toward a hero at (4, 1), the offset is (3, -1.3).
            float normalPositionX = gameObject.transform.position.x;
            float normalPositionY = gameObject.transform.position.y;

            // jump animation setting.
            gameObject.transform.DOJump(new Vector3(heroObjectPoX - normalPositionX, heroObjectPoY - normalPositionY - 0.3f, 0), 1.5f, 1, 0.8f).SetEase(Ease.InOutFlash).SetRelative();



            // scale randomize animation setting.
            float tweenScaleValue = UnityEngine.Random.Range(-0.3f, 0.6f);

            // The scale change is relative, so the random amount is added to the current x and y,
            // and 0 is added to z.
            gameObject.transform.DOScale(new Vector3(tweenScaleValue, tweenScaleValue, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();

            // rotate randomize animation setting.
            float tweenRotateValue = UnityEngine.Random.Range(-30f, -65f);

            gameObject.transform.DORotate(new Vector3(0, 0, tweenRotateValue), 0.6f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative();

            // destroy effect sprite after jump effect ends.
            Invoke("DestroyEffect", 1);
        }
        else
            DestroyEffect();

    }


    void ObjectFind()
    { 
        // The tag is built from targetSeatNum, e.g. seat 4 gives userhero4.
        heroObject = GameObject.FindGameObjectWithTag("userhero" + targetSeatNum);
    }



    void DestroyEffect()
    {
        Destroy(gameObject);
    }


	// Update is called once per frame
	void Update () {
	
	}
}
