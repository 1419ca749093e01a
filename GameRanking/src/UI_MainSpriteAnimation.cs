using UnityEngine;
using System.Collections;

public class UI_MainSpriteAnimation : MonoBehaviour {

	private float time = 0.1f;

	/// <summary>
	/// Forward then back frames, one pulse of nine frames.
	/// </summary>
	private string[] sprites = {"fish_guanquan1","fish_guanquan2","fish_guanquan3","fish_guanquan4","fish_guanquan5","fish_guanquan4","fish_guanquan3","fish_guanquan2","fish_guanquan1"};

	// Use this for initialization
	void OnEnable () {
		StartAnimation ();
	}
	/// <summary>
	/// Starts the animation.(if there is at least one frame pic, it will start to play the frame animation)
	/// </summary>
	void StartAnimation()
	{
		if (sprites.Length > 0) {
			StartCoroutine(SpriteAnimation());
		}
	}
	IEnumerator SpriteAnimation()
	{
		UISprite mySprite = GetComponent<UISprite>();
		UIWidget myUIWidget = GetComponent<UIWidget> ();//用于调整引导图片的长宽
		yield return new WaitForEndOfFrame();
		for (int i = 0; i < sprites.Length; i++)
		{
			yield return new WaitForEndOfFrame();
			//将显示的图片进行替换
			mySprite.spriteName = sprites[i];
			// The widget is sized to 1.6 times the atlas frame, so a 50 by 40 frame shows at 80 by
			// 64.
			myUIWidget.width = (int)(mySprite.GetAtlasSprite().width*1.6f);
			// The int cast truncates, so 41 times 1.6 gives 65.
			myUIWidget.height = (int)(mySprite.GetAtlasSprite().height*1.6f);
			yield return new WaitForSeconds(time);
		}
	}
}
