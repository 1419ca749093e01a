/*
 * Plays UI particle effects by type, using a list of UISpecialEffectData entries and a scene
 * instance found lazily. UIPlayEffectOnce moves and replays the single configured object for a
 * type. UIPLayEffectDouble and ShowEffect instead take a clone from a per-type pool via ReturnObj:
 * a stopped clone is reused, or a new one is instantiated under the entry's parent. Every start
 * size set here is a cached original size times scaleX and startsizeMulti, so sizes do not
 * compound across plays. ChangeLayer moves the pooled clones of the UI_Baoji type between layers.
 */
using UnityEngine;
using System.Collections.Generic;
public enum UIEffectType
{
	None,
	UI_Text_Fire_2,
	UI_Text_Rain,
	UI_Text_Fire_3,
	UI_Text_DNA,
	UI_skill_readyfire,
	UI_skill_fire,
	UI_skill_ice,
	UI_skill_boom_bg,
	UI_Text_2,
	UI_Text_3,
	UI_Baoji,
	UI_Weapon_IceBoom,
	UI_DanMu,
	UI_GoldDown,
	UI_SubmarineLevelUp,
	UI_SubmarineLevelUpFailed,
	UI_ChangeWeapon,
	UI_LevelUp,
	UI_ButtonClickA,
}

[System.Serializable]
public class UISpecialEffectData
{
	/// <summary>
	/// 特效类型
	/// </summary>
	public UIEffectType type;

	public GameObject effectObj;
	public Transform parent;

	/// <summary>
	/// 缓存容器
	/// </summary>
	public List<GameObject> effectGoCache = new List<GameObject> ();

	public float startsizeMulti = 1f;
}

public class ParticleForUI : MonoBehaviour
{
	private static ParticleForUI m_instance;

	public List<UISpecialEffectData> datas = new List<UISpecialEffectData> ();

	/// <summary>
	/// Keys are always particle systems on the configured effectObj objects. The value is their
	/// start size as first read, before this class rescales them.
	/// </summary>
	private Dictionary<ParticleSystem, float> baseSizes = new Dictionary<ParticleSystem, float> ();

	/// <summary>
	/// Records p.startSize on the first lookup. Callers read the base before assigning the new
	/// size, so the recorded value is the unscaled original.
	/// </summary>
	private float BaseSize (ParticleSystem p)
	{
		float size;
		if (!baseSizes.TryGetValue (p, out size)) {
			size = p.startSize;
			baseSizes [p] = size;
		}
		return size;
	}

	/// <summary>
	/// Found with FindObjectOfType on first use and then cached. It is null while no ParticleForUI
	/// exists in the scene.
	/// </summary>
	public static ParticleForUI instance {
		get {
			if (m_instance == null) {            
				m_instance = FindObjectOfType(typeof(ParticleForUI)) as ParticleForUI;
			}
			return m_instance;
		}
	}


	public void UIPlayEffectOnce(UIEffectType effecttype, Vector3 pos, float scaleX = 1f)
	{
	
		if (UIEffectType.None == effecttype) {
			return;
		}
		// Casting through Vector2 drops z, so the effect plays at z 0.
		pos = (Vector3)(Vector2)pos;
		for (int i = 0; i < datas.Count; i++) {
			if(effecttype == datas[i].type)
			{
				// Each call scales the shared effect object's original start size, so repeated
				// plays with scaleX 2 stay at 2 times.
				ParticleSystem[] ps = (datas[i].effectObj).GetComponents<ParticleSystem>();
				for (int j = 0; j < ps.Length; j++) {
					ps[j].startSize = (BaseSize (ps[j]) * scaleX * datas[i].startsizeMulti);
				}
				// This path has only one object per type, so a new call moves an effect that may
				// still be playing.
				datas[i].effectObj.transform.position = pos;
				datas[i].effectObj.GetComponent<ParticleSystem>().Play();
				break;
			}
		}

	}

	/// <summary>
	/// 从缓存中取出特效并在指定位置播放
	/// </summary>
	/// <param name="effecttype">Effecttype.</param>
	public void UIPLayEffectDouble(UIEffectType effecttype, Vector3 pos, float scaleX = 1f)
	{

		if (UIEffectType.None == effecttype) {
			return;
		}
		// Flattened and then nudged to z 0.1, so for example (3, 4, 9) becomes (3, 4, 0.1).
		pos = (Vector3)(Vector2)pos + (Vector3.forward * 0.1f);
		// ReturnObj gives null when no entry has this type, so the type must be configured in
		// datas before calling.
		GameObject go = ReturnObj (effecttype, scaleX); 
		
		go.transform.position = pos;
		go.SetActive (true);
		go.GetComponent<ParticleSystem> ().Play ();
	}
	public void ShowEffect (UIEffectType effecttype, Vector3 pos, float scaleX)
	{
		if (UIEffectType.None == effecttype) {
			return;
		}
		pos = (Vector3)(Vector2)pos + (Vector3.forward * 0.1f);
		GameObject go = ReturnObj (effecttype, scaleX); 

		go.transform.position = pos;
		go.gameObject.SetActive (true);

		go.GetComponent<ParticleSystem> ().Play ();
	}
	/// <summary>
	/// Return the specified effecttype and scaleX.每次返回一个粒子效果，粒子大小根据scaleX调整，在特效缓存池中找出对应效果，
	/// 如果找不到就新建
	/// </summary>
	/// <param name="effecttype">Effecttype.</param>
	/// <param name="scaleX">Scale x.</param>
	GameObject ReturnObj (UIEffectType effecttype, float scaleX)
	{
		float sizeMulti = 0f;
		GameObject go = null;
		for (int i = 0; i < datas.Count; i++) {
			if (effecttype == datas [i].type) {
				sizeMulti = datas[i].startsizeMulti;
				for (int j = 0; j < datas[i].effectGoCache.Count; j++) {
					// A clone counts as free when its root ParticleSystem is stopped. The first
					// free clone in cache order is taken.
					if(datas [i].effectGoCache [j].GetComponent<ParticleSystem> ().isStopped)
					{
						go = datas [i].effectGoCache [j];
						ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();
						// ps[k] takes its size from the prefab system at the same index. src also
						// includes inactive children, while ps holds only active ones.
						ParticleSystem[] src = datas [i].effectObj.GetComponentsInChildren<ParticleSystem>(true);
						for (int k = 0; k < ps.Length; k++) {
							// For example, a base of 0.5 with scaleX 2 and startsizeMulti 1.5
							// gives 1.5, whether the clone is reused or new.
							ps[k].startSize = BaseSize (src[k]) * scaleX * sizeMulti;
						}
						break;
					}
				}
				// The scan stops once a clone is found. Until then, later entries with the same
				// type are searched as well.
				if(go!=null)
				{
					break;
				}
			}
		}

		// When no stopped clone exists, a clone is made from the first entry of this type and
		// parented under that entry's parent. It is added to the pool so later calls can reuse it
		// once it has stopped.
		if (go == null) {
			for (int i = 0; i < datas.Count; i++) {
				if (datas [i].type == effecttype) {
					go = Instantiate (datas [i].effectObj) as GameObject;
					go.transform.parent = datas [i].parent;
					datas [i].effectGoCache.Add (go);
					ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem >();
					ParticleSystem[] src = datas [i].effectObj.GetComponentsInChildren<ParticleSystem >(true);
					for (int j = 0; j < ps.Length; j++) {
						// New clones scale the prefab's original size once, the same result as the
						// reuse path.
						ps [j].startSize = BaseSize (src [j]) * scaleX * sizeMulti;
					}
					break;
				}
			}
		}
		return go;
	}

	public void ChangeLayer(bool isNgui)
	{
		string layer;
		if (isNgui) {
			layer = "NGUI";
		} else {
			layer = "None";
		}
		for (int i = 0; i < datas.Count; i++) {
			// Only the cached clones of UI_Baoji change layer; the configured object and other
			// types keep theirs. GetComponentsInChildren without true skips inactive descendants,
			// and the layer is resolved by name through LayerMask.NameToLayer.
			if(datas[i].type == UIEffectType.UI_Baoji)
			{
				for(int j  =0; j<datas[i].effectGoCache.Count; j++)
				{
					GameObject GOjs = datas[i].effectGoCache[j].gameObject;
					Transform[] tells = GOjs.GetComponentsInChildren<Transform>();
					for(int k=0; k<tells.Length; k++)
					{
						tells[k].gameObject.layer = LayerMask.NameToLayer(layer);
					}
				}
			}
		}

	}
}
