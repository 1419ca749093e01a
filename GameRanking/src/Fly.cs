/*
 * Moves a UI object along a curved path from its current position to a screen anchor, then
 * deactivates it. Each time the object is enabled, OnEnable picks the anchor by `type` and starts
 * ArcTraced, but only when UI_Main.Instance exists. ArcTraced may randomize the curve strength,
 * then moves the object every frame. Once the flight time has passed, it plays the diamond
 * background effect and turns the object off, so it can be enabled again later.
 */
using UnityEngine;
using System.Collections;

public class Fly : MonoBehaviour {
	
	private Transform thistrans ;
	private Vector3 endpos ;
	public float vx = 0.0f;
	public float vy = 0.0f;
	public int type = 1;
	
	public float time = 0.0f ;
	public int maxRange = 30;
	public bool needRandomXY = true;
	
	void Awake () {
		thistrans = transform;
	}
	
	void OnEnable()
	{
		if(UI_Main.Instance )
		{
			if(type == 1)
			{
				endpos = UI_Main.Instance.diamondBg.anchor.position;
			}
			else if(type == 2)
			{
				endpos = GoldMainUITarget.Instance.m_GoldTarget.position;
			}else if(type == 3)
            {
                endpos = UI_Main.Instance.Down_Bag.FindChild("Bottle").position;
            }
			
			StartCoroutine(ArcTraced());
		}

	}
	
	
	IEnumerator ArcTraced()
	{
		float timeused = 0.0f;
		Vector3 startPos = thistrans.position;
		
		Vector3 endPos = endpos;
		float deltaX = endpos.x - startPos.x;
		float deltaY = endpos.y - startPos.y;
		
		// Random.Range with ints excludes the upper bound, so with maxRange 30 each velocity falls
		// in -3.0..2.9.
		if(needRandomXY)
		{
			vx = Random.Range(-maxRange, maxRange) * 0.1f;
			vy = Random.Range(-maxRange, maxRange) * 0.1f;
		}
		
		// The initial speeds are chosen so the position reaches the end exactly at timeused ==
		// time. For example, with deltaX 10, vx 2 and time 1: Sx = (10 + 1) / 1 = 11, and at t = 1
		// the position is 11 - 1 = 10.
		float Sx_2use = (deltaX + 0.5f * vx * time * time * Mathf.Sign(deltaX))/ time;
		float Sy_2use = (deltaY + 0.5f * vy * time * time)/ time;
		
		while (true)
		{
			yield return new WaitForEndOfFrame();

			timeused += Time.deltaTime;

			
			thistrans.position = startPos + new Vector3(
			            Sx_2use * timeused - 0.5f * vx * timeused * timeused * Mathf.Sign(deltaX),
			            Sy_2use * timeused - 0.5f * vy * timeused * timeused, 0);
			// This check runs after the position update, so the last frame may place the object
			// slightly past the end before it is deactivated.
			if (timeused > time)
			{
				UI_Main.Instance.diamondBg.ShowEffect();

				gameObject.SetActive(false);
				yield break;
			}
		}
	}

}
