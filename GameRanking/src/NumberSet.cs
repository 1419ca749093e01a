/*
 * On each enable, restarts this object's scale and alpha tweens, then after 0.4 seconds moves it
 * upward at _speed local units per second until disabled.
 */
using UnityEngine;
using System.Collections;

public class NumberSet : MonoBehaviour
{
	private float _speed=100;
    private void Anim()
    {
        GetComponent <TweenScale> ().ResetToBeginning ();
        GetComponent<TweenAlpha>().ResetToBeginning();
        GetComponent<TweenScale> ().enabled = true;
        GetComponent<TweenAlpha> ().enabled = true;
        StartCoroutine (Move());
    }
    IEnumerator Move()
    {
        yield return new WaitForSeconds(0.4f);
        while(true)
        {
            yield return new WaitForEndOfFrame();
            transform.localPosition+=Vector3.up*_speed*Time.deltaTime;
        }

    }

    /// <summary>
    /// Unity stops coroutines when the object is disabled, so each enable starts one fresh Move
    /// loop.
    /// </summary>
    private void OnEnable()
    {
        Anim();
    }
}
