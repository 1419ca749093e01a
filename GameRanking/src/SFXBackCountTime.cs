/*
 * ReEnable sets the object's TweenScale start back to unit scale, then after the frame ends scales
 * the object up to 1.2 over time[0] seconds and back to 1 over time[1] seconds.
 */
using UnityEngine;
using System.Collections;

public class SFXBackCountTime : MonoBehaviour
{
    public float[] time = {0.3f, 0.1f};

    public void ReEnable()
    {
        Reset(gameObject);
        StartCoroutine(IETweenChange(gameObject));
    }

    IEnumerator IETweenChange(GameObject _Iter)
    {
        yield return new WaitForEndOfFrame();
        TweenScale tween = TweenScale.Begin(_Iter, time[0], Vector3.one*1.2f);
        yield return new WaitForSeconds(time[0]);
        tween = TweenScale.Begin(_Iter, time[1], Vector3.one);
    }

    void Reset(GameObject obj)
    {
        TweenScale tween = obj.GetComponent<TweenScale>();
        if (tween != null)
        {
            tween.from = Vector3.one;
            tween.ResetToBeginning();
        }
    }
}
