/*
 * Fades the listed logo objects out by lowering the alpha of a ColorScale vector on each
 * renderer's material every frame, with the instance found by a lazy scene search.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogoMgr : MonoBehaviour
{
	static LogoMgr s_Instance;

	public List<GameObject> m_GoList = new List<GameObject>();


	public static LogoMgr Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType<LogoMgr>();
			}
			return s_Instance;
		}
	}

	public void FadeOut()
	{
		StartCoroutine(FadeOutUpdate());
	}

    IEnumerator FadeOutUpdate ()
    {
		float fFadeoutTime = 1f;
		while(true)
		{
			// Alpha drops 2.5 per second from 1, so the fade lasts about 0.4 seconds.
			fFadeoutTime -= 2.5f * Time.deltaTime;
			if(fFadeoutTime <= 0f)
			{
				break;
			}
			else
			{
				var colorScale = new Vector4(1f, 1f, 1f, fFadeoutTime);
				for (int i = 0; i < m_GoList.Count; ++i) {
					GameObject go = m_GoList[i];
					Renderer r = go.GetComponent<Renderer>();
					r.material.SetVector("ColorScale", colorScale);
				}
				yield return new WaitForEndOfFrame();
			}
		}
    }

}
