/*
 * Shows an integer as a row of digit sprites under a UIGrid. On the first call, it clones `dest`
 * pickedNum times into the grid and keeps the clones for reuse. Each digit character selects the
 * sprite atlasName plus that character. A number with at least pickedNum characters is shown
 * capped as 9s followed by "+". After each call the grid's cell width is set and the grid is laid
 * out again.
 */
using UnityEngine;

public class GlobalNumCount : MonoBehaviour {

	public UIGrid parent;
	public GameObject dest;
	public int pickedNum = 8;
	
	public int height = 20;
	public int width = 20;
	
	public string atlasName = "white_";
	
	private System.Collections.Generic.List<UISprite> uispriteList = new System.Collections.Generic.List<UISprite>();
	
	public void ShowNumber( int num)
	{
		if (uispriteList == null)
		{
			uispriteList = new System.Collections.Generic.List<UISprite>();
		}
		
		// The pool is built only while it is empty, so later calls reuse the same sprites.
		if(uispriteList.Count == 0)
		{
			for(int i=0; i<pickedNum; i++)
			{
				GameObject item = (GameObject)Instantiate(dest);		
				item.SetActive(true);
				UISprite compoent = item.GetComponent<UISprite>();
				
				compoent.transform.parent = parent.transform;
				compoent.transform.localScale = Vector3.one;
				compoent.ratio = UIWidget.AspectRatioSource.BasedOnHeight;
				compoent.height = height;
				
				uispriteList.Add(compoent);
			}
		}
		
		
		char[] cs = num.ToString().ToCharArray();
		
		// This must be strictly fewer characters. With pickedNum 8, 1234 fills four sprites and
		// hides the other four, while 12345678 shows "9999999+".
		if (cs.Length < uispriteList.Count)
		{
			for (int i=0; i<cs.Length; i++)
			{
				uispriteList[i].spriteName = atlasName + cs[i];
				uispriteList[i].gameObject.SetActive(true);
			}
			
			for (int i=cs.Length; i<pickedNum; i++)
			{
				uispriteList[i].gameObject.SetActive(false);
			}
		}
		else
		{
			for (int i=0; i<pickedNum; i++)
			{
				if (i == (pickedNum - 1))
				{
					uispriteList[i].spriteName = atlasName + "+";	
				}
				else
				{
					uispriteList[i].spriteName = atlasName + "9";
				}
				
				uispriteList[i].gameObject.SetActive(true);
			}
		}
		
		parent.cellWidth = width;
		// Reposition lays out the grid's children again, so the digits sit together.
		parent.Reposition();
	}
}
