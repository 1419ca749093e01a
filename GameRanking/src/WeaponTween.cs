/*
 * Plays the fly-in and fly-out animations of a weapon sprite. ShowExperienceSprite picks the
 * single or multi sprite from the weapon's sale type name, stores it in currentSprite and tweens
 * it between two transforms. ShowExperienceSpriteEnd replays the stored sprite from the cannon,
 * with a pulsing scale and a final shrink, so ShowExperienceSprite must run first. Each animation
 * hides its sprite and calls its callback when its last tween finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class WeaponTween : MonoBehaviour
{

    public delegate void SimpleCallBack();

    private const float DefaultDuration = 1.0f;

    public Transform singleSprite;
    public Transform multiSprite;

    Transform currentSprite;

    /// <summary>
    /// 显示武器动画
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="callBack"></param>
    public void ShowExperienceSprite(WeaponType weaponType, Transform from, Transform to, SimpleCallBack callBack)
    {
        string weaponName = DataManager.Instance.GetWeaponName(weaponType);
        SalesData salesData = DataManager.Instance.GetWeaponAllAttribute(weaponName);


        //武器的贴图和 特效图
        UI_SelectCannon.Instance.ShowWeaponTex(salesData , singleSprite.gameObject, multiSprite.gameObject);

        // A type name containing '-' splits into several parts and selects the multi sprite; a
        // name without one uses the single sprite.
        string[] parts = salesData._typeName.Split('-');

        if (parts.Length == 1)
        {
            currentSprite = singleSprite;
        }
        else
        {
            currentSprite = multiSprite;
        }

        StartCoroutine(IEShowExperienceSprite(currentSprite,from, to, callBack));
    }

    IEnumerator IEShowExperienceSprite(Transform sprite, Transform from, Transform to, SimpleCallBack callBack)
    {
        yield return new WaitForEndOfFrame();
        sprite.position = from.position;
        sprite.localScale = Vector3.one;

        // The target is converted into the sprite parent's space because the position tween takes
        // a local target.
        Vector3 targetLocalPosition = sprite.parent.InverseTransformPoint(to.position);

        sprite.gameObject.SetActive(true);

        TweenPosition positionTween = TweenPosition.Begin(sprite.gameObject, 1.0f, targetLocalPosition);

        // The scale grows to 2 during the first 0.5 s of the 1 s move, then shrinks back to 1 over
        // the second half.
        TweenScale scaleTween = TweenScale.Begin(sprite.gameObject, 0.5f, Vector3.one * 2.0f);
        scaleTween.onFinished.Clear();

        yield return new WaitForSeconds(0.5f);

        TweenScale.Begin(sprite.gameObject, 0.5f, Vector3.one);
        // Old handlers are cleared so only this run's are attached. The callback, when not null,
        // is added before the hide.
        positionTween.onFinished.Clear();

        if (callBack != null)
        {
            positionTween.AddOnFinished(() =>
            {
                callBack();
            });
        }

        positionTween.AddOnFinished(() =>
        {
            sprite.gameObject.SetActive(false);
        });
    }

    //结束动画
    public void ShowExperienceSpriteEnd(SimpleCallBack callBack)
    {
        StartCoroutine(IEShowExperienceSpriteEnd(currentSprite, callBack));
    }

    IEnumerator IEShowExperienceSpriteEnd(Transform sprite, SimpleCallBack callBack)
    {
        yield return new WaitForEndOfFrame();
        sprite.position = CannonManager.Instance.transform.position;

        // Keeps the current local position as the end point, jumps the sprite to local (0, 35, 0)
        // and slides it back over 1 s.
        Vector3 targetLocalPosition = sprite.localPosition;

        sprite.localPosition = new Vector3(0, 35, 0);

        sprite.gameObject.SetActive(true);

        TweenPosition positionTween = TweenPosition.Begin(sprite.gameObject, 1.0f, targetLocalPosition);

        positionTween.onFinished.Clear();

        yield return new WaitForSeconds(1.0f);

        // Each 0.4 s scale tween is replaced by the next one after 0.2 s. The five pulses take 1
        // s, so the final shrink starts 2 s in.
        TweenScale.Begin(sprite.gameObject, 0.4f, Vector3.one * 2.0f);
        yield return new WaitForSeconds(0.2f);
        TweenScale.Begin(sprite.gameObject, 0.4f, Vector3.one * 1.0f);

        yield return new WaitForSeconds(0.2f);
        TweenScale.Begin(sprite.gameObject, 0.4f, Vector3.one * 2.0f);
        yield return new WaitForSeconds(0.2f);
        TweenScale.Begin(sprite.gameObject, 0.4f, Vector3.one * 1.0f);

        yield return new WaitForSeconds(0.2f);
        TweenScale.Begin(sprite.gameObject, 0.4f, Vector3.one * 2.0f);
        yield return new WaitForSeconds(0.2f);

     

        TweenScale scaleTween = TweenScale.Begin(sprite.gameObject, 0.4f, Vector3.one * 0.1f);

        scaleTween.onFinished.Clear();

        // callBack must not be null here; it is added before the sprite is hidden.
        scaleTween.AddOnFinished(() =>
        {
            callBack();
        });

        scaleTween.AddOnFinished(() =>
        {
            sprite.gameObject.SetActive(false);
        });        

    }
}
