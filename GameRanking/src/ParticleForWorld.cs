/*
 * Plays world-space particle effects by type, using a list of WorldSpecialEffectData entries and a
 * scene instance found lazily. PlayEffectFromCache moves and plays a pooled clone, reusing a
 * stopped one or creating a new one under this object. AddAEffect instead makes a fresh clone
 * outside the pool that tracks a target through its WorldFollowed component. Start sizes come from
 * the prefab's start size times scaleX and the entry's startsizeMulti.
 */
using UnityEngine;
using System.Collections.Generic;

public enum WorldEffectType
{
	None,
	World_Walpence_Readyfire,
	World_Walpence_Ice,
	World_Walpence_boss,
	World_Walpence_LunDawn,
	World_Big_Cow_Boss,
	Other_RedTransition,

	World_weapon_suolieidan,
	World_weapon_suolieidan_Hit,
	World_GoldBonus_Drops,
	World_Halfship_Repair,
	Qitayu,
	Dayu,
	Dashayu,
	BaoXiangyu,
	ExtScoreFish
}

[System.Serializable]
public class WorldSpecialEffectData
{
	/// <summary>
	/// 特效类型
	/// </summary>
	public WorldEffectType type;
	
	public GameObject effectObj;

	/// <summary>
	/// 缓存容器
	/// </summary>
	public List<GameObject> effectGoCache = new List<GameObject> ();

	public float startsizeMulti = 1;
}


public class ParticleForWorld : MonoBehaviour {

	private static ParticleForWorld m_instance;
	public List<WorldSpecialEffectData> datas = new List<WorldSpecialEffectData> ();
	
	public static ParticleForWorld instance {
		get {
			if (m_instance == null) {            
				m_instance = FindObjectOfType(typeof(ParticleForWorld)) as ParticleForWorld;
			}
			return m_instance;
		}
	}

	public void PlayEffectFromCache (WorldEffectType effecttype, Vector3 pos, float scaleX)
	{
		if (WorldEffectType.None == effecttype) {
			return;
		}
		// Flattened to z 0 and then pushed to z 1, so (2, 5, -3) plays at (2, 5, 1).
		pos = (Vector3)(Vector2)pos + Vector3.forward; 
		GameObject go = ReturnObj (effecttype, scaleX); 

		go.transform.position = pos;
		// The clone is not activated here; it plays in whatever active state it was instantiated
		// in or left in.
		go.GetComponent<ParticleSystem> ().Play ();
	}
	/// <summary>
	/// Each call makes a new clone that is never added to the cache and is parented under this
	/// object. The prefab needs a WorldFollowed component. The clone is returned, or null when no
	/// entry matches the type.
	/// </summary>
	public GameObject AddAEffect(WorldEffectType effecttype, Transform target ,float scaleX){
		GameObject go = null;
		for(int i = 0;i<datas.Count;i++) {
			if(effecttype==datas[i].type) {
				go = Instantiate(datas[i].effectObj) as GameObject;
				ParticleSystem [] ps = go.GetComponents<ParticleSystem>();

				for(int j = 0;j<ps.Length;j++) {
					// Scales the clone's copied start size, and the transform is scaled by scaleX
					// as well. For example, startSize 1 with scaleX 2 and multiplier 1 gives
					// startSize 2 on an object of local scale 2.
					ps[j].startSize = ps[j].startSize * scaleX * datas[i].startsizeMulti;
				}
				go.transform.parent = transform;
			
				WorldFollowed wf = go.GetComponent<WorldFollowed>();
				wf.Init(target);
				go.transform.localScale = Vector3.one*scaleX;
				go.GetComponent<ParticleSystem>().Play();
				break;
			}
		}
		return go;
	}
	/// <summary>
	/// Unlike the UI pool, start size is scaled after pick-up, starting from the prefab's start
	/// size.
	/// </summary>
	GameObject ReturnObj (WorldEffectType effecttype, float scaleX)
	{
		float sizeMulti = 0f;
		GameObject prefab = null;
		GameObject go = null;
		for (int i = 0; i < datas.Count; i++) {
			if (effecttype == datas [i].type) {
				sizeMulti = datas[i].startsizeMulti;
				prefab = datas[i].effectObj;
				for (int j = 0; j < datas[i].effectGoCache.Count; j++) {
					// A clone is free once its root ParticleSystem has stopped, and the first free
					// one is taken.
					if(datas [i].effectGoCache [j].GetComponent<ParticleSystem> ().isStopped)
					{
						go = datas [i].effectGoCache [j];
						
						break;
					}
				}
				if(go!=null)
				{
					break;
				}
			}
		}
		if (go == null) {
			for (int i = 0; i < datas.Count; i++) {
				if (datas [i].type == effecttype) {
					// When no free clone exists, one is instantiated from the first entry of this
					// type, parented under this object, and added to the pool.
					go = Instantiate (datas [i].effectObj) as GameObject;
					go.transform.parent = transform;
					datas [i].effectGoCache.Add (go);
					break;
				}
			}
		}
		
		// Runs for both reused and new clones and resets sizes from the prefab each time, so they
		// do not compound. go and prefab stay null when the type has no entry, so the type must be
		// configured.
		ParticleSystem[] ps = go.GetComponents<ParticleSystem>();
		ParticleSystem[] basePs = prefab.GetComponents<ParticleSystem>();
		for(int j = 0; j < ps.Length; j++)
		{
			// Paired by index over root components only. For example, a prefab start size of 0.8
			// with scaleX 0.5 and startsizeMulti 2 gives 0.8.
			ps [j].startSize = basePs [j].startSize * scaleX * sizeMulti;
		}
		return go;
	}

}
