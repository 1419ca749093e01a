/*
 * On each enable, steps the UISprite on the same object through the names in sprites once, holding
 * each for time seconds. The last name stays showing at the end, and an empty array plays nothing.
 */
using UnityEngine;
using System.Collections;

public class NewNguiSpriteAnimation : MonoBehaviour {

	public string namePrefix;
	public string[] sprites;
	public float time = 0.1f;

	// Use this for initialization
	void OnEnable () {
		StartDonhua ();
	}
	void StartDonhua()
	{
		if (sprites.Length > 0) {
			StartCoroutine(Donhua());
		}
	}
	IEnumerator Donhua()
	{
		UISprite mySprite = GetComponent<UISprite>();
		yield return new WaitForEndOfFrame();
		for (int i = 0; i < sprites.Length; i++)
		{
			yield return new WaitForEndOfFrame();
			mySprite.spriteName = sprites[i];
			yield return new WaitForSeconds(time);
		}
	}
}
