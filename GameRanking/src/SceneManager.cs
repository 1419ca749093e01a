/*
 * Switches between scenes kept as GameObjects: ShowScene activates each entry whose name matches,
 * deactivates the rest and hands the match's music type to SoundManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;




[System.Serializable]
public class SceneData
{
    public string sceneName;
    public GameObject sceneGameObject;
    public BGMusicType musicType;
}

public class SceneManager : UnityEngine.MonoBehaviour {

    static SceneManager _instance;

    public List<SceneData> sceneList = new List<SceneData>();
    public static SceneManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Looked up on first access and cached; stays null if no SceneManager exists in
                // the loaded scene.
                _instance = (SceneManager)GameObject.FindObjectOfType(typeof(SceneManager));
            }
            return _instance;
        }
    }

    public void ShowScene(string name)
    {
        for (int i = 0; i < sceneList.Count; i++)
        {
            SceneData data = sceneList[i];
            if (data.sceneName == name)
            {
                data.sceneGameObject.SetActive(true);
                // Assigned before PlayMainBG is called; if no entry matches, no music call is
                // made.
                SoundManager.inst.mCurMusicType = data.musicType;
                SoundManager.inst.PlayMainBG();
            }
            else
            {
                data.sceneGameObject.SetActive(false);
            }
        }
    }
}
