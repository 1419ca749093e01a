/*
 * Loops the UISprite on this object through the names in sprites, showing each for time seconds,
 * from each enable until the component is disabled. The flag is checked only between full cycles.
 * An empty array ends the coroutine at once.
 */
using UnityEngine;
using System.Collections;

public class UISpriteTexAni : MonoBehaviour {
	
	public string[] sprites;
	public float time = 0.1f;
	
	private bool isDonhua = true;
	void OnEnable()
	{
		isDonhua = true;
		StartCoroutine(Donhua());
	}
	void OnDisable()
	{
		isDonhua = false;
	}
	IEnumerator Donhua()
	{
		UISprite mySprite = GetComponent<UISprite>();
		yield return new WaitForSeconds(0.01f);
		while (isDonhua && sprites.Length > 0) 
		{
			for (int i = 0; i < sprites.Length; i++)
			{
				yield return new WaitForEndOfFrame();
				mySprite.spriteName = sprites[i];
				yield return new WaitForSeconds(time);
			}
		}
	}
}
