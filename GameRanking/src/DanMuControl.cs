/*
 * Moves one scrolling comment along a spline as a head fish followed by one fish per character,
 * and settles it when it is shot down. Init wires the death callbacks and HP, then Reset puts
 * every member at the spline start with staggered negative run times so they enter one after
 * another. Update advances those run times and positions the members, calling Reset for the next
 * spline once all have passed the end. The head's death, or the death of the last character, runs
 * HeadDead, which pays out the remaining characters, reports the comment and destroys it through
 * DanMuManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameRanking.Pack;

//DanMu模型接口
public class DanMuControl : MonoBehaviour
{
    SplineInterpolator DanMuSpline;
    Transform DanMuTran;
    public int IndentIndex = 0;
    int MaxIndent;
    bool IsMove = false;
    string HeadID = "danmuhead";
    Transform Head;
    FishAttrib HeadAttrib;
    Transform Indent;
    public float PlayShowTime = 60f;
    /// <summary>
    /// Index 0 is the head, followed by the characters in child order; a character is removed when
    /// it dies.
    /// </summary>
    List<FishAttrib> IndentList = new List<FishAttrib>();
    DanMuItem DanMuInfo;
    public float MoveSpeed = 1.0f;
    public float DisSpeed = 1.0f;
    bool IsIndentForward = false;
    float IndentSpace = 0;
    /// <summary>
    /// Expects the head as child 0 and the characters under child 1, as DanMuManager.ShowDanMu
    /// builds them.
    /// </summary>
    public void Init(DanMuItem danmuInfo)
    {
        DanMuInfo = danmuInfo;
        DanMuTran = transform;
        Head = DanMuTran.GetChild(0);
        HeadAttrib = Head.GetComponent<FishAttrib>();
        IndentList.Add(HeadAttrib);
        HeadAttrib.AddFishDeadCallback(CharacterDead);
        HeadAttrib.InstanceID = FishControl.GenerateFishID();
        Indent = DanMuTran.GetChild(1);
        for (int i = 0; i < Indent.childCount; i++)
        {
            FishAttrib indentAtt = Indent.GetChild(i).GetComponent<FishAttrib>();
            IndentList.Add(indentAtt);
            indentAtt.AddFishDeadCallback(CharacterDead);
            indentAtt.InstanceID = FishControl.GenerateFishID();
        }
        int hp = DataManager.Instance.GetFishPropData(HeadAttrib.FishNodeName).FishHP;
        // Example: head HP 10 and three characters of HP 5 give 10 + 3 * 5 = 25; an empty comment
        // leaves the head alone.
        int hpadd = IndentList.Count > 1 ? DataManager.Instance.GetFishPropData(IndentList[1].FishNodeName).FishHP : 0;
        HeadAttrib.RemainHP = hp + (IndentList.Count - 1) * hpadd;
        int ran = UnityEngine.Random.Range(0,3);
        if (danmuInfo.graphStyle == 0)
        {
            MaxIndent = 2;
        }
        else { MaxIndent = 4; }
        Reset();
        IsMove = true;
    }

    /// <summary>
    /// The head is recognised by its FishNodeName, not by its place in the list.
    /// </summary>
    void CharacterDead(FishAttrib attrib)
    {
        if (attrib.FishNodeName == HeadID)
        {
            HeadDead();
        }
        else
        {
            IndentForward(attrib);
        }
    }

    void IndentForward(FishAttrib indentAtt)
    {
        IsIndentForward = true;
        IndentList.Remove(indentAtt);
        // Only the head left means every character was shot, which settles the comment like a head
        // kill.
        if (IndentList.Count == 1)
        {
            HeadDead();
        }
    }

    void HeadDead()
    {
        // Callbacks are removed first: a paid letter's death would call back, shorten the list being walked
        // (skipping every other letter) and, at the last one, run HeadDead again.
        RemoveFishDeadCallback();
        if (Global.Instance != null)
        {
            // The weapon ratio is truncated to an int and used as the multiplier for every payout.
            int multi = (int)Global.Instance.newPlayer.weaponRatioAttrib.currentRatio;
            // Starts at 1 so the head itself is not paid out, and each surviving character is
            // reported as dead.
            for (int i = 1; i < IndentList.Count; i++)
            {
                string Fishname = IndentList[i].FishNodeName;
                if (DataManager.Instance != null)
                {
                    FishProp MyFish = DataManager.Instance.GetFishPropData(Fishname);
                    if (MainLogic.instance != null)
                    {
                        MainLogic.instance.Logic_OnFishDead(IndentList[i], multi, MainLogic.instance.curGAA);
                    }
                }
            }
        }
        IndentList.Clear();
        if (NetLogic.Instance != null)
        {
            NetLogic.Instance.SendPickOneDanMuRequest(DanMuInfo.uiDMID);
        }
        if (DanMuManager.Instance != null)
        {
            DanMuManager.Instance.DestroyDanMu(this);
        }
    }

    void RemoveFishDeadCallback()
    {
        for (int i = 0; i < IndentList.Count; i++)
        {
            FishAttrib attrib = IndentList[i];
            attrib.RemoveFishDeadCallback(CharacterDead);
        }
    }

    void OnDisable()
    {
        RemoveFishDeadCallback();
    }

    void OnDestroy()
    {
        RemoveFishDeadCallback();
    }

    public void Reset()
    {
        // IndentIndex counts passes: Init's Reset makes it 1, and the Reset that finds it at 3 or
        // more destroys the comment instead, so three passes run when it starts from 0.
        if (IndentList.Count == 0 || IndentIndex >= 3)
        {
            RemoveFishDeadCallback();
            DanMuManager.Instance.DestroyDanMu(this);
            return;
        }
        DanMuSpline = DanMuManager.Instance.GetSplline();
        float t = 0.001f;
        float outTime;
        Vector3 initPos = DanMuSpline.GetHermiteAtTime(t, out outTime);
        // The gap is DisSpeed divided by the outTime the spline reports at t = 0.001.
        IndentSpace = DisSpeed / outTime;
        float indentTime = 0.001f;
        Vector3 HeadPos = initPos;
        Transform palyer = IndentList[0].m_transform;
        for (int i = 0; i < IndentList.Count; i++)
        {
            IndentList[i].m_transform.position = HeadPos;
            // Subtracting before assigning gives the head 0.001 - IndentSpace and each later
            // member one more IndentSpace less, e.g. IndentSpace 0.5 gives -0.499, -0.999, -1.499,
            // so they wait at the start and set off in turn.
            indentTime -= IndentSpace;
            IndentList[i].RunTime = indentTime;
        }

        IndentIndex++;
    }
    void Update()
    {
        if (DanMuSpline == null || !IsMove)
        {
            return;
        }
        #region Move
        float dtTime = Time.deltaTime;
        dtTime *= MoveSpeed;
        float outTime;
        bool IsEndMove = true;
        for (int i = 0; i < IndentList.Count; i++)
        {
            FishAttrib att = IndentList[i];
            att.RunTime += dtTime;
            if (i > 0)
            {
                // A follower more than IndentSpace behind its predecessor gets a second step this
                // frame, so gaps close at double speed.
                if ((IndentList[i-1].RunTime - IndentList[i].RunTime) >IndentSpace)
                {
                    IndentList[i].RunTime += dtTime;
                }
            }
            // Members past the end stop moving, and IsEndMove stays true only if every member has.
            if (att.RunTime >= DanMuSpline.splineTotalTime)
            {
                continue;
            }
            IsEndMove = false;
            // Members still at or below zero count as moving but keep the start position Reset
            // gave them.
            if (att.RunTime <= 0)
            {
                continue;
            }
            Vector3 Pos = DanMuSpline.GetHermiteAtTime(att.RunTime, out outTime);
            att.m_transform.position = Pos;
            att.m_transform.rotation = Quaternion.identity;
        }
        if (IsEndMove)
        {
            Reset();
        }
        #endregion
    }
}

[System.Serializable]
public class DanMuData
{
    public GameObject DanMuPrefab;
    public GameObject FishPrefab;
}
