/*
 * Each frame raises the alpha of every sprite in the first entry of arrlist by that frame's delta
 * time. A sprite that starts at alpha 0 therefore reaches 1 after about one second of frames.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LightSfxArrData{
	public List<UISprite> lightsfx;
	public float waittime;
	public float intervaltime;
	public float time;
	float begintime;

	public LightSfxArrData(){
		lightsfx = new List<UISprite>();
		waittime = 0.1f;
		time = 1f;
	}

	public void Init(){

	}

}

public class NewLightAnim : MonoBehaviour {
	float curtime;
	

	public List<LightSfxArrData> arrlist = new List<LightSfxArrData>();

	void OnEnable(){
	}

	void ProgAc(){
		float deltaTime = Time.deltaTime;
		curtime += deltaTime;
		// Only arrlist[0] is read, so the list needs at least one entry or this index throws on
		// every frame.
		for(int i=0; i<arrlist[0].lightsfx.Count; i++){
			arrlist[0].lightsfx[i].alpha += deltaTime;
			

		}
	}
	void Update(){
		ProgAc();
	}

}
