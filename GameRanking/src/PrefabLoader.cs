/*
 * Instantiates each listed prefab once on Awake under the prefab's own name; the static flag stops
 * later instances in any scene from repeating it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabLoader : MonoBehaviour {
	static bool s_bLoaded = false;
	
	public List<GameObject> m_PrefabList = new List<GameObject>();

	void LoadPrefabs ()
	{
		if (!s_bLoaded) {
			for (int i = 0; i < m_PrefabList.Count; ++i) {
				GameObject go = Instantiate (m_PrefabList [i]) as GameObject;
				go.name = m_PrefabList [i].name;
			}
			s_bLoaded = true;
		}
	}

	void Start ()
	{
	}

	void Awake ()
	{
		LoadPrefabs ();
	}
}
