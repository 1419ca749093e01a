/*
 * Pools popup text effects by type under one scene object. ShowFontsEffect takes a pooled or new
 * object, sizes its sprite and moves it to the UI point that matches a world position. An object
 * counts as free whenever it is inactive, so callers return it to the pool by deactivating it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FontsEffectData
{
    public FontsEffectType fontsType;
    public GameObject fontPrefab;
}

public class UIFontEffect : MonoBehaviour
{
    private static UIFontEffect _instance = null;
    public static UIFontEffect Instance
    {
        get
        {
            // Looks up the scene instance on first use and caches it.
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<UIFontEffect>();
            }
            return _instance;
        }
    }

    public List<FontsEffectData> allFonts = new List<FontsEffectData>();
    private Dictionary<FontsEffectType, List<GameObject>> cacheTopEffect = new Dictionary<FontsEffectType, List<GameObject>>();

    public GameObject ShowFontsEffect(FontsEffectType type, Vector3 pos, float scale)
    {
        GameObject fontObj = ReturnObjEffect(type);
        // The base size of 252 by 130 is scaled: for example, scale 0.5 gives 126 by 65.
        fontObj.GetComponent<UISprite>().width = (int)(252 * scale);
        fontObj.GetComponent<UISprite>().height = (int)(130 * scale);
        Vector3 uiPos = MainLogic.instance.PointWorldToUI(pos);
        // The Vector2 cast drops the UI z, setting it to 0.
        fontObj.transform.position = (Vector2)uiPos;

        return fontObj;
    }

    private GameObject ReturnObjEffect(FontsEffectType type)
    {
        //先看看有没有池子  没有加入
        if(!cacheTopEffect.ContainsKey(type))
        {
            cacheTopEffect.Add(type, new List<GameObject>());
        }

        GameObject obj = null;
        // Reuses the first inactive pooled object of this type.
        for( int i = 0; i< cacheTopEffect[type].Count; i++)
        {
            if(!cacheTopEffect[type][i].activeSelf)
            {
                obj = cacheTopEffect[type][i];
                obj.SetActive(true);
                return obj;
            }
        }
        if(obj == null)
        {
            GameObject prefab = null;
            // Otherwise takes the first allFonts entry with this type, instantiates it under this
            // object and adds it to the pool.
            for (int i = 0; i < allFonts.Count; i++)
            {
                if (allFonts[i].fontsType == type)
                {
                    prefab = allFonts[i].fontPrefab;
                    break;
                }
            }
            obj = (GameObject)Object.Instantiate(prefab);
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(true);
            cacheTopEffect[type].Add(obj);
            return obj;
        }
        //如果有  看看有没闲置的  用闲置的
        //没有则实例一个
        return obj;
        
    }
}
