/*
 * Moves the standard submarine along spline paths and fires fans of bullets. Init builds one
 * interpolator per name in mSplineNames. Reset places the submarine near the start of a random
 * path. Each Update advances along the path, turns toward the motion and runs the base fire cycle,
 * whose shots come back into _Fire. Reaching a path's end calls Reset again, which also re-reads
 * the stats through the base Reset.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SubmarineControl : Submarine
{
    static SubmarineControl subCommon;        //普通潜艇
    SplineInterpolator currentSplinePath;					//T当前的曲线
    float progress;

    public static SubmarineControl Instance
    {
        get
        {
            // Finds the first SubmarineControl in the scene on first use and caches it.
            if (null == subCommon)
            {
                subCommon = Object.FindObjectOfType<SubmarineControl>();
            }
            return subCommon;
        }
    }
    

    public Transform CommonBullet;
    public Transform m_bulletTransform1;
    public Transform m_bulletTransform2;
    /// <summary>
    /// Maximum turn rate in degrees per second, used in SubMove.
    /// </summary>
    public float TurnSpeed = 60f;        //偏航角速度
    public List<string> mSplineNames= new List<string>();       //对应的潜艇使用的路径
    List<SplineInterpolator> spationPath = new List<SplineInterpolator>();     //池
    Quaternion m_Rotation = new Quaternion();






    public override void Init()
    {
        // The empty check keeps a second Init from adding duplicate paths; a name SplineManager
        // cannot resolve throws before base.Init runs.
        if (spationPath.Count == 0)
        {
            for (int i = 0; i < mSplineNames.Count; i++)
            {
                string pathName = mSplineNames[i];
                currentSplinePath = SplineManager.Instance.CreateSplineInterpolator(pathName);
                if (currentSplinePath == null)
                {
                    throw new System.Exception("SubmarineControl, could't find the Spline:" + pathName);
                }
                currentSplinePath.StartInterpolation(null, null, null);
                spationPath.Add(currentSplinePath);
            }
        }
        base.Init();
    }
    void OnEnable()
    {
        // Starts the per-second usage counter each time the object is enabled.
        TimeCount();
    }

    //DoInit,do this can work
    //////////////////////////////////////////////
    public override void Reset()
    {
        int randPath = Random.Range(0, spationPath.Count);
        currentSplinePath = spationPath[randPath];
        // Progress is spline time in seconds; starting at 0.05 rather than 0 sets the first point
        // just past the path's start.
        progress = 0.05f;
        Vector3 pos = currentSplinePath.GetHermiteAtTime(progress);
        m_trans.position = pos;
        base.Reset();
    }

    void Update()
    {
        // Nothing runs until Init has run, a path is chosen and the submarine is in use.
        if (!_mRefreshAllPropertyFlags)  return; 
        if(currentSplinePath == null||!IsUsing)return;
        ParseSub();
        SubMove();
        SubFire();
    }

    //潜艇移动
    void SubMove()
    {
        float fBlinkTime = Time.deltaTime;
        progress += fBlinkTime;

        if (progress >= currentSplinePath.splineTotalTime)
        {
            // After Reset, progress is 0.05 on the new path, and the position below is read from
            // that path.
            Reset();
        }

        float angle;

        Vector3 position = currentSplinePath.GetHermiteAtTime(progress, out angle, null);      //当前的位置变化和角度变化

        Vector3 direction = position - m_trans.position;
        // Tiny moves are skipped so SetLookRotation never gets a zero vector; the position is not
        // updated on those frames either.
        if (direction.sqrMagnitude > 0.0000001f)
        {
            m_Rotation.SetLookRotation(direction.normalized);
            var rot = m_trans.rotation;

            // Dividing the turn rate by the remaining angle caps turning at TurnSpeed degrees a
            // second: at 60 with 30° left and a 0.02 s frame, t is 0.04 and the submarine turns
            // 1.2°.
            var maxAngle = TurnSpeed / Quaternion.Angle(rot, m_Rotation);
            m_trans.rotation = Quaternion.Slerp(rot, m_Rotation, maxAngle * fBlinkTime);        //矫正旋转角
            m_trans.position = position;

        }
    }

   

   

    public override void SuperSkillFire()
    {
        base.SuperSkillFire();
     
    }
    protected override void _Fire()
    {
        int CommonBulletLayer = 1;
        Transform bulletTransform;
        // The integer Random.Range excludes 2, so each muzzle is picked half the time.
        if(Random.Range(0,2) == 0)
        bulletTransform  = m_bulletTransform1;
        else
        {
            bulletTransform = m_bulletTransform2;
        }
        for (int i = 0; i < attackTimes.Value; i++)
        {
            float angle = attackAngle.Value;     //子弹的散射角度方向
            // The spread is never narrower than 4 degrees.
            if (angle < 4) angle = 4;
            //计算位置偏移
            float fStep = (CommonBulletLayer / (attackTimes.Value + 1.0f));
            float fAngle = angle * fStep;
            float fAngleHalf = angle * 0.5f - fAngle;
            // Converts degrees to radians and turns the angle into a side offset 14.2 units ahead,
            // e.g. tan 7.5° × 14.2 ≈ 1.87.
            float fHalfLen = (float)Mathf.Tan(fAngleHalf * 2.0f * 3.1415926f / 360f) * 14.2f;

            //按距离和角度设置轨迹偏移位置.
            Vector3 CommonBulletLoc = new Vector3(0f, fHalfLen,14.2f);
            CommonBullet.localPosition = CommonBulletLoc;
            // Direction from the submarine to that aim point in the XY plane only, with z dropped
            // before normalizing.
            Vector3 shootVec = Vector3.Normalize((Vector2)CommonBullet.position - (Vector2)m_trans.position);
            DoFire(bulletTransform, shootVec);
            CommonBulletLayer++;


        }
    }
}
