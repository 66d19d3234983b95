/*
 * Animates one projectile fired by the player's hero, mirroring PvpAttackOpp but aimed at opphero
 * tags. Start sets the sprite from heroIdNum. In play mode it jumps to the target seat's object
 * with a random scale pulse and rotation and is destroyed after one second; otherwise it is
 * destroyed immediately.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PvpAttackUser : MonoBehaviour
{

    // shared var between others.
    public int targetSeatNum;
    public int heroIdNum;

    private float targetPosition;
    private GameObject oppObject;

    private tk2dSprite effectSprite;
    // Use this for initialization
    void Start()
    {
        effectSprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));

        SpriteChange();

        AttackEffectAction();
    }

    void SpriteChange()
    {
        // Ids 0 to 5 use rhero_attack_effect plus the id. Ids of 6 and up use a random shared
        // sprite numbered 1 to 4.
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
            // The target is resolved once, at the projectile's first frame.
            ObjectFind();

            // position setting
            float oppObjectPoX = oppObject.transform.position.x;
            float oppObjectPoY = oppObject.transform.position.y;

            // Relative jump offset: a target at (5, 0) seen from (2, 1) gives (3, -1.3), which
            // lands 0.3 below the target.
            float normalPositionX = gameObject.transform.position.x;
            float normalPositionY = gameObject.transform.position.y;

            // jump animation setting.
            gameObject.transform.DOJump(new Vector3(oppObjectPoX - normalPositionX, oppObjectPoY - normalPositionY - 0.3f, 0), 1.5f, 1, 0.8f).SetEase(Ease.InOutFlash).SetRelative();


            // scale randomize animation setting.
            float tweenScaleValue = UnityEngine.Random.Range(-0.3f, 0.6f);

            // The random amount is added to the current scale on x and y only.
            gameObject.transform.DOScale(new Vector3(tweenScaleValue, tweenScaleValue, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();

            // rotate randomize animation setting.
            float tweenRotateValue = UnityEngine.Random.Range(-30f, -65f);

            gameObject.transform.DORotate(new Vector3(0, 0, tweenRotateValue), 0.6f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative();


            // effect disappear after jump.
            Invoke("DestroyEffect", 1);
        }
        else
            DestroyEffect();
    }


    void ObjectFind()
    { 
        // The seat number selects the tag, e.g. seat 7 looks up opphero7.
        oppObject = GameObject.FindGameObjectWithTag("opphero" + targetSeatNum);
    }



    void DestroyEffect()
    {
        Destroy(gameObject);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
