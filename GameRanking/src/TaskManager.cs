/*
 * Tracks an energy meter toward a level-based target and, once it is full, runs a timed special
 * cannon mode. UpdataEnergyProcess adds energy and calls FullEnergy at the target. FullEnergy
 * waits until the skill states are normal, then shows an intro whose callback starts IEDoDanMuPao.
 * That coroutine switches weapon, skill and ratio and counts down on the same progress bar. On
 * time out or when the score target is reached, it restores the previous state, reloads the meter
 * and opens the reward draw window through EndDanMuPao.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    public bool doTask;
    public bool IsEnergyFullTiger;
    public EnergyTaskData mCurTaskData;
    private float mCurProgress = 0;
    public UIPlayTween taskUITween;
    public UIProgressBar energyProgress;
    public PropData propdata;
    public GameObject propTarget;
    public int cachegold;
    public Transform transformpos;
    public ParticleSystem danMuEffect;

    public void ShowEffect()
    {
        danMuEffect.Play();
    }

    public void Init()
    {
        ShowTaskView();
    }

    private void ShowTaskView()
    {
        taskUITween.gameObject.GetComponent<TweenPosition>().from = Vector3.zero;
        taskUITween.gameObject.SetActive(true);
        taskUITween.Play(true);
        ResetEnergy();
    }

    public void ResetEnergy()
    {
        // Reloads the task for the current level, so the target can change after a level-up, and
        // clears the full flag so energy counts again.
        mCurTaskData = DataManager.Instance.GetEnergyTaskData(Global.Instance.newPlayer.level);
        mCurProgress = 0f;
        energyProgress.value = 0f;
        energyProgress.GetComponent<UILabel>().text = "0%";
        IsEnergyFullTiger = false;
    }

    public void FullEnergy()
    {
        IsEnergyFullTiger = true;
        StartCoroutine(IEDanMuPaoStart());
    }

    IEnumerator IEDanMuPaoStart()
    {
        // Polls once a second until both skill states are normal, so the mode does not start while
        // another skill is active.
        while (!(MainLogic.instance.GetIsCurSkillParepareTypeNormal() && MainLogic.instance.IsCurSkillCurSkllTypeNormal()))
        {
            yield return new WaitForSeconds(1f);
        }

        doTask = true;

        MainLogic.instance.NormalRunning = false;
        // The intro plays with DoDanMuPao as its completion callback, which starts the mode.
        UI_Main.Instance.weaponExperience.ShowExperienceSprite(WeaponType.SE14_DANMUPAO_CANNON, transformpos, CannonManager.Instance.cannonFirePos, () => DoDanMuPao(WeaponType.SE14_DANMUPAO_CANNON));  //发射洪波炮
        SoundManager.inst.PlaySound(SoundEffect.Effect_FaCaiLa);
    }

    public void ShowRules()
    {
        UI_Rules.Instance.ShowOpenWindow("danmupao");
    }

    private void OnClick()
    {
        ShowRules();
    }

    public void DoDanMuPao(WeaponType weaponType)
    {
        StartCoroutine(IEDoDanMuPao(weaponType));
        UI_Main.Instance.OpenTempGolds(1);
    }

    public IEnumerator IEDoDanMuPao(WeaponType weaponType)
    {
        Transform GoldParent = UI_Main.Instance.transform.FindChild("GoldStackGrid");
        WeaponManager.Instance.ChangerCurWeapon(weaponType);
        MainLogic.instance.GotoExperienceCGAA(MainLogic.instance.experiencePropertyAffectsData);

        MainLogic.instance.GotoSkillPrepare(TypeSkillPrepare.TSP_BaoZouDanMu);
        MainLogic.instance.GotoSkillState(TypeSkill.TS_BaoZouDanMu);
        yield return new WaitForEndOfFrame();
        MainLogic.instance.NormalRunning = true;
        GoldParent.gameObject.SetActive(false);

        MainLogic.instance.SetCurRatio(mCurTaskData._useRatio);

        //加长训练时间
        float durationAddNum = mCurTaskData._fireTimes;
        ///加成到武器库
        UI_Mall.Instance.MallAddWeapon(durationAddNum, DateTime.Now, weaponType, 1, string.Empty);

        // Duration comes in hours: _fireTimes 0.5 gives (int)1800 - 1 = 1799 seconds.
        float leftTime = (int)(durationAddNum * 3600) - 1;    // -1秒，否则进度条显示有问题
        int num = 20;
        while (true)
        {
            // Remaining score share: with target 1000 and tempGolds 250 this is 0.75, and it
            // is clamped at 0 once the score passes the target.
            float CannonDangerLevelPrecent = 0;
            if (1.0f - (float)MainLogic.instance.tempGolds / (float)mCurTaskData.target > 0)
            {
                CannonDangerLevelPrecent = 1.0f - (float)MainLogic.instance.tempGolds / (float)mCurTaskData.target;
            }
            else
            {
                CannonDangerLevelPrecent = 0;
            }
            // The bar shows the smaller of the remaining time share and the remaining score share.
            // For example, 900 of 1799 seconds (0.50) against a score share of 0.75 shows 50%.
            var currentPrecent = leftTime / ((int)(durationAddNum * 3600) - 1);
            energyProgress.value = (currentPrecent < CannonDangerLevelPrecent) ? currentPrecent : CannonDangerLevelPrecent;
            energyProgress.GetComponent<UILabel>().text = (int)(energyProgress.value * 100) + "%";
            // Time out is checked after the display update, so the bar reaches about 0% before the
            // loop ends.
            if (leftTime <= 0)
            {
                break;
            }
            if (MainLogic.instance.tempGolds >= mCurTaskData.target)
            {
                // Reaching the score with 0.01 hours (36 seconds) or less left also zeroes the
                // weapon's skill end time.
                if ((leftTime / 3600f) <= 0.01)
                {
                    Global.Instance.newPlayer.skillEndTime[weaponType] = 0.0f;
                }
                break;
            }
            yield return new WaitForSeconds(0.1f);
            leftTime -= 0.1f;
        }
        // Teardown mirrors the setup: the gold stack is shown again, the previous weapon and ratio
        // are restored, and the meter is reset for the next round.
        doTask = false;

        GoldParent.gameObject.SetActive(true);

        UI_Main.Instance.tempGolds.gameObject.SetActive(false);
        MainLogic.instance.ReSetCurSkllTypeNormal();

        WeaponManager.Instance.GoToLastWeaponType();
        //最后放完炮 要加载上次的比例
        MainLogic.instance.GotoLastRatio();
        MainLogic.instance.GotoNormalCGAA();
        MainLogic.instance.NormalRunning = false;
        UI_Main.Instance.weaponExperience.ShowExperienceSpriteEnd(EndDanMuPao);
        ResetEnergy();

        // After the mode ends, rechecks weapon unlocks once a second for 20 seconds.
        while (num > 0)
        {
            num -= 1;
            yield return new WaitForSeconds(1f);
            MainLogic.instance.CheckWeaponIsUnlock();
        }
    }

    public void EndDanMuPao()
    {
        // Runs as the outro callback: takes the cached gold and passes it as text to the draw
        // window, then resumes normal running.
        cachegold = MainLogic.instance.GetGoldsCache(true);
        UIManager.instance.OpenWindow(UIViewType.UI_Draw, cachegold.ToString());
        MainLogic.instance.NormalRunning = true;
    }

    public void UpdataEnergyProcess(float addEnergy)
    {
        // Energy is ignored from the moment the meter fills until ResetEnergy runs after the mode
        // ends.
        if (IsEnergyFullTiger)
        {
            return;
        }
        mCurProgress += addEnergy;
        if (IsEnergyFull())
        {
            energyProgress.value = 1.0f;
            energyProgress.GetComponent<UILabel>().text = "100%";
            FullEnergy();
        }
        else
        {
            // Below the target the bar shows the fraction: for example, 250 of 500 gives 0.5 and
            // "50%".
            energyProgress.value = mCurProgress / mCurTaskData.target;
            energyProgress.GetComponent<UILabel>().text = (int)(energyProgress.value * 100) + "%";
        }
    }

    public bool IsEnergyFull()
    {
        // With no task data the meter counts as full, so MainLogic adds no energy to it.
        if (mCurTaskData == null)
        {
            return true;
        }
        return mCurProgress >= mCurTaskData.target;
    }
}
