using UnityEngine;
using System.Collections.Generic;
using System;

public class UI_SelectScene : MonoBehaviour
{
    public StartupUIStateType StartupUITypes;
    public UIPlayTween TransferTween;
    public UIPlayTween hideanimation;
    public UIBtnExt[] TransferBtns = new UIBtnExt[5];
    public GameObject TweenItem;
    public Transform Grid;
    static UI_SelectScene _instance;
    public List<string> listScene = new List<string>();
    private string nextScene = "Loading";
    public float LoadingTime = 1f;
    public List<GameObject> ObjectList = new List<GameObject>();

    public static UI_SelectScene Instance
    {
        get
        {
            if (_instance == (UI_SelectScene)null)
                _instance = FindObjectOfType<UI_SelectScene>();
            return _instance;
        }
    }

    /// <summary>
    /// Tiles are built in the dictionary's enumeration order, one button for each scene entry.
    /// </summary>
    public void Init()
    {
        int i = 0;
        TransferBtns = new UIBtnExt[DataManager.Instance._scenseDataDict.Count];
        foreach (SelectScenseData val in DataManager.Instance._scenseDataDict.Values)
        {
            GameObject game = Instantiate(TweenItem) as GameObject;
            // The tile name is the scene key ID. RefreshWindow and GoToNextScene look the data up
            // again through this name.
            game.name = val.ID;
            game.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = val.Name;
            game.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().spriteName = val._spriteName;
            // The same texture goes into both child 3 and child 4; which of the two is shown
            // depends on the lock state.
            game.transform.GetChild(0).GetChild(3).GetComponent<UITexture>().mainTexture = (Texture)(Texture2D)Resources.Load("Textures/" + val._buttonName, typeof(Texture2D));
            game.transform.GetChild(0).GetChild(4).GetComponent<UITexture>().mainTexture = (Texture)(Texture2D)Resources.Load("Textures/" + val._buttonName, typeof(Texture2D));
            game.transform.parent = Grid;
            game.transform.localScale = Vector3.one;
            game.transform.localPosition = Vector3.zero;
            game.SetActive(true);
            TransferBtns[i] = game.GetComponent<UIBtnExt>();
            ObjectList.Add(game);
            i++;
        }
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void RefreshWindow()
    {
        for (int i = 0; i < ObjectList.Count; i++)
        {
            var vobj = ObjectList[i];
            // The tile name is used as a key into _scenseDataDict, so a renamed tile throws
            // KeyNotFoundException.
            SelectScenseData val = DataManager.Instance._scenseDataDict[vobj.name];
            // "unused" marks a scene that is not open yet; any other NeedPlayerLv value must parse as an
            // int level requirement.
            if (val.NeedPlayerLv != "unused")
            {
                // A scene stays locked while the player's level is below the requirement. For
                // example, with NeedPlayerLv "10" a level 9 player sees it locked and a level 10 player
                // sees it open.
                if ((int)Global.Instance.newPlayer.level < int.Parse(val.NeedPlayerLv))
                {
                    vobj.transform.GetChild(0).transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(true);
                    // _isLock caches the locked state on the shared data object, and GoToNextScene
                    // reads it to refuse a click.
                    val._isLock = true;
                    vobj.transform.GetComponent<UIBtnExt>().enabled = false;
                    vobj.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
                    vobj.transform.GetChild(0).GetChild(4).gameObject.SetActive(true);
                    vobj.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                    vobj.transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
                    vobj.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().color = Color.gray;
                }
                else
                {
                    vobj.transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(false);
                    val._isLock = false;
                    vobj.transform.GetComponent<UIBtnExt>().enabled = true;
                    vobj.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
                    vobj.transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
                    vobj.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                    vobj.transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
                    vobj.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().color = new Color(252 / 255f, 240 / 255f, 194 / 255f);
                }

                // A locked tile shows the required level and its sprite _lock_spriteName; an unlocked tile
                // hides both labels, uses sprite _unlock_spriteName and shows the star.
                if (val._isLock)
                {
                    vobj.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<UILabel>().text = val.NeedPlayerLv;
                    vobj.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName = val._lock_spriteName;
                    vobj.transform.FindChild("fish_UI_star").gameObject.SetActive(false);
                }
                else
                {
                    vobj.transform.GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(false);
                    vobj.transform.GetChild(0).GetChild(2).GetChild(1).gameObject.SetActive(false);
                    vobj.transform.GetChild(0).GetChild(2).GetComponent<UISprite>().spriteName = val._unlock_spriteName;
                    vobj.transform.FindChild("fish_UI_star").gameObject.SetActive(true);
                }
            }
            else
            {
                vobj.transform.GetChild(0).transform.GetChild(2).transform.GetChild(2).gameObject.SetActive(true);
                vobj.transform.GetComponent<UIBtnExt>().enabled = false;
                vobj.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
                vobj.transform.GetChild(0).GetChild(4).gameObject.SetActive(true);
                vobj.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                vobj.transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
                vobj.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().color = Color.gray;

                vobj.transform.GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(false);
                // A placeholder tile always shows a fixed label and stays disabled, whatever the
                // player's level.
                vobj.transform.GetChild(0).GetChild(2).GetChild(1).GetComponent<UILabel>().text = "敬请期待";
                vobj.transform.FindChild("fish_UI_star").gameObject.SetActive(false);
            }
        }
        Grid.GetComponent<UIGrid>().Reposition();
    }

    public void ClickUIPlaTween()
    {
        TransferTween.playDirection = AnimationOrTween.Direction.Forward;
        TransferTween.Play(true);
    }

    public void GoToNextScene(GameObject Object)
    {
        // A locked scene ignores the click. A name with no match in _scenseDataDict falls through and still
        // loads.
        foreach (SelectScenseData val in DataManager.Instance._scenseDataDict.Values)
        {
            if (Object.name == val.ID)
            {
                if (val._isLock)
                    return;
                break;
            }
        }
        for (int i = 0; i < Grid.childCount; i++)
        {
            Grid.GetChild(i).transform.FindChild("fish_UI_star").gameObject.SetActive(false);
        }
        Global.Instance.SceneName = "tese_wh1";
        // The chosen scene name is stored globally, and the Loading scene is what opens next.
        Global.Instance.initScene = Object.name;
        nextScene = "Loading";
        ShutterOutReset();
    }

    public void ShutterOutReset()
    {
        FishSceneManager.Instance.Reset();
        UIPlayTween val = GameObject.Find("ShutterOut").GetComponent<UIPlayTween>();
        // The level loads only once the shutter animation ends. Each call adds one more delegate
        // to the same list.
        EventDelegate.Add(val.onFinished, LoadLevelNext);
        val.Play(true);
    }
    public void LoadLevelNext()
    {
        SoundManager.inst.mCurMusicType = BGMusicType.Scene1;
        // The fish scene is reset both before the shutter plays and again right before the load.
        FishSceneManager.Instance.Reset();
        Application.LoadLevel(nextScene);
    }

    public void ReturnMainView()
    {
        TransferTween.playDirection = AnimationOrTween.Direction.Reverse;
        TransferTween.Play(true);
        UI_Logo.Instance.transform.GetChild(0).gameObject.SetActive(true);
        UI_Logo.Instance.mMainUITween.mTweener.GetComponent<TweenAlpha>().duration = 0.7f;
        UI_Logo.Instance.mMainUITween.Play(true);
    }
} 
