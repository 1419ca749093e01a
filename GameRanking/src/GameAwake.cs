/*
 * Plays the start-up splash, then loads the Startup scene. Start calls Platform.PreInit and begins
 * a chain of coroutines, where each one starts the next. First it waits two seconds and fades
 * roleImage out through its material's "ColorScale" alpha. Then it fades logoImage in the same
 * way. Finally it waits frame by frame until Platform.channelIdentifyError becomes true, and only
 * then loads "Startup".
 */
using UnityEngine;
using System.Collections;

public class GameAwake : MonoBehaviour {
	
	public GameObject roleImage;
	public GameObject logoImage;
	
	void Start () 
	{
		Initialize();
	}
	
	void Initialize()
    {
        Platform.Instance.PreInit();
        StartCoroutine(FadeOutUpdate());
    }
	
	
	IEnumerator FadeOutUpdate()
	{
		float alpha = 1.0f;
		// With a rate of 2.5 per second, the fade takes about 0.4 seconds once this delay ends.
		yield return new WaitForSeconds(2);
		
		while(true)
		{
			Renderer mat = roleImage.GetComponent<Renderer>();
			alpha -= 2.5f * Time.deltaTime;
			
		    // An exact 0 alpha is written before leaving the loop, so the last frame's step cannot
		    // leave a small leftover value.
		    if(alpha <= 0.0f)
			{
				mat.material.SetVector("ColorScale", new Vector4(1.0f,1.0f,1.0f,0.0f));
				break;
			}
			else
			{
				Vector4 cv = new Vector4(1.0f,1.0f,1.0f,alpha);
				mat.material.SetVector("ColorScale",cv);
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		StartCoroutine(FadeInUpdate());
	}
	
	
    IEnumerator FadeInUpdate()
    {
        float alpha = 0.0f;


        while (true)
        {
            Renderer mat = logoImage.GetComponent<Renderer>();
            alpha += 2.5f * Time.deltaTime;

            // The alpha is clamped to exactly 1 here, matching the fade-out's clamp to 0.
            if (alpha >= 1.0f)
            {
                mat.material.SetVector("ColorScale", new Vector4(1.0f, 1.0f, 1.0f, 1.0f));
                break;
            }
            else
            {
                Vector4 cv = new Vector4(1.0f, 1.0f, 1.0f, alpha);
                mat.material.SetVector("ColorScale", cv);
            }

            yield return new WaitForEndOfFrame();
        }
		
		StartCoroutine(DelayLoadLevel());
	}
	
	IEnumerator DelayLoadLevel()
    {
        Debug.LogError("DelayLoadLevel, enter.");

        // The scene is never loaded unless this flag becomes true.
        while (!Platform.channelIdentifyError)
        {
            yield return new WaitForEndOfFrame();
        }

        Debug.LogError("DelayLoadLevel, loadlevel Startup");
		Application.LoadLevel("Startup");
	}
}
