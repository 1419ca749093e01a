/*
 * Shows a row of digit sprites that pops in and then hides itself. PlayUIInform fills a grid with
 * one sprite per character, adds children from a prefab when the grid is short, and hides any
 * spare children. Enabling the object resets its scale tween and starts a coroutine. The coroutine
 * plays a sound, scales the object up to 1.2, scales it back to 1, waits, then deactivates it,
 * which clears the shared isUpdating flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FaCaila : MonoBehaviour
{
    public UIPlayTween playTurm;
    public UIGrid container;
    public GameObject prfab;
    public SoundEffect soundEffect;

    public float totalTime = 2f;
    /// <summary>
    /// Step durations in seconds: grow, shrink, hold. The defaults give 1.9 seconds from the sound
    /// to the hide.
    /// </summary>
    public float[] turmtime = new float[] { 0.3f, 0.1f, 1.5f };

    public void PlayUIInform(string info)
    {
        char[] infos = info.ToCharArray();
        if (infos.Length > container.transform.childCount)
        {
            // Creates only the shortfall: text "1500" with 2 existing children adds 2.
            for (int i = -container.transform.childCount + infos.Length; i > 0; i--)
            {
                GameObject numberPrefab = Instantiate(prfab) as GameObject;
                numberPrefab.transform.parent = container.transform;
                numberPrefab.transform.localScale = Vector3.one;
            }
        }

        for (int i = 0; i < infos.Length; i++)
        {
            // Each character picks a sprite by name, so '5' selects "gold_5".
            container.transform.GetChild(i).GetComponent<UISprite>().spriteName = "gold_" + infos[i];
            container.transform.GetChild(i).gameObject.SetActive(true);
        }

        for (int i = infos.Length; i < container.transform.childCount; i++)
        {
            container.transform.GetChild(i).gameObject.SetActive(false);
        }

        container.Reposition();
    }

    void OnDisable()
    {
        UIInformEffect.singleton.isUpdating = false;
    }

    void OnEnable()
    {
        Reset(this.gameObject);
        StartCoroutine(IETweenChange(this.gameObject));
    }

    IEnumerator IETweenChange(GameObject mygo)
    {
        SoundManager.inst.PlaySound(soundEffect);
        yield return new WaitForEndOfFrame();
        TweenScale scale = TweenScale.Begin(mygo, turmtime[0], Vector3.one * 1.2f);
        yield return new WaitForSeconds(turmtime[0]);
        scale = TweenScale.Begin(mygo, turmtime[1], Vector3.one);
        yield return new WaitForSeconds(turmtime[1]);
        yield return new WaitForSeconds(turmtime[2]);
        mygo.SetActive(false);
    }

    private void Reset(GameObject mygo)
    {
        TweenScale scaleChild = mygo.GetComponent<TweenScale>();
        if (scaleChild != null)
        {
            scaleChild.from = Vector3.one * 0.1f;
            scaleChild.ResetToBeginning();
        }
    }
}
