/*
 * Each frame, sets this object's UIGrid items per line to the Grid widget's width divided by 3.3,
 * then requests a reposition.
 */
using UnityEngine;

public class UI_MallCannonGridRefresh : MonoBehaviour
{
	
	void ResetGridWidth()
	{
		this.gameObject.GetComponent<UIGrid>().maxPerLine = (int)(this.Grid.GetComponent<UIWidget>().width / 3.3f);
		this.gameObject.GetComponent<UIGrid>().repositionNow = true;
	}
	
	void Update () 
	{
		ResetGridWidth();
	}

	public GameObject Grid;

}
