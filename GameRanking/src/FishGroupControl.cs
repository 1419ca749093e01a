/*
 * Moves the fish as one rigid formation. The group object itself follows the spline, and the fish,
 * as its children, keep their offsets while each turns toward the group's heading. A Rotate event
 * spins the whole formation about its own forward axis for the set time, with each fish turning to
 * swim along the circle it traces. Two helpers pick the play-area edge nearest a point and a
 * random exit point beyond that edge.
 */
using System;
using UnityEngine;

[Serializable]
public  class FishGroupControl : FishControl
{
    #region Members

    /// <summary>
    /// Turn rate of each fish, in degrees per second, toward its target rotation in MoveNormal and
    /// MoveRotation.
    /// </summary>
    public float                m_rotateSpeed = 100;

    /// <summary>
    /// Shared heading all fish turn toward; kept from the last frame the group moved.
    /// </summary>
    private Quaternion m_targetRotation = new  Quaternion();

    #endregion
    
    #region Functions 

    public override bool Init(float time, string strKey, SplineInterpolator spline, GameObject fishGroupObject, bool init, float speed, Vector3 offset)
    {
        // Only forwards to the base; fish placement happens in the InitFishPos override that the
        // base calls.
        base.Init(time, strKey, spline, fishGroupObject, init, speed, offset);
        return true;
    }

    /// <summary>
    /// Returns the play-area edge nearest p: 0 right, 1 left, 2 top, 3 bottom. Ties favour right
    /// over left, top over bottom, and a side edge over top or bottom. With limits 5 and 3, p (4,1)
    /// is 1 from the right and 2 from the top, giving 0.
    /// </summary>
    protected int GetNearestSide(Vector3 p)
    {
        float right = Mathf.Abs(Global.Instance.limitRight - p.x);
        float left = Mathf.Abs(Global.Instance.limitRight * -1 - p.x);
        float top = Mathf.Abs(Global.Instance.limitTop - p.y);
        float bottom = Mathf.Abs(Global.Instance.limitTop * -1 - p.y);

        int s = 0;
        float horzDistance = right;
        if (right > left)
        {
            s = 1;
            horzDistance = left;
        }

        int vertSide = 2;
        float vertDistance = top;
        if (top > bottom)
        {
            vertSide = 3;
            vertDistance = bottom; 
        }

        if (horzDistance > vertDistance)
        {
            return vertSide;
        }
        return s;

    }

    /// <summary>
    /// Picks a point 0.5 beyond the given edge, within 2 of pos along that edge, with z lowered by
    /// between 2 and 4 from pos. A side outside 0 to 3 leaves x and y at 0.
    /// </summary>
    protected Vector3 GetFishScreenOutPos(Vector3 pos, int side)
    {
        Vector3 result;
        result = new Vector3();
        float margin = 0.5f;
        float range = 2.0f;
        result.z = pos.z;
        switch (side)
        {
            case 0:
                result.x = Global.Instance.limitRight + margin;
                result.y = UnityEngine.Random.Range(pos.y + range, pos.y - range);
                break;
            case 1:
                result.x = (Global.Instance.limitRight + margin) * -1 ;
                result.y = UnityEngine.Random.Range(pos.y + range, pos.y - range);

                break;
            case 2:
                result.y = Global.Instance.limitTop + margin;
                result.x = UnityEngine.Random.Range(pos.x + range, pos.x - range);
                break;
            case 3:
                result.y = (Global.Instance.limitTop + margin) * -1; 
                result.x = UnityEngine.Random.Range(pos.x + range, pos.x - range);
                break;

        }
        float outz = UnityEngine.Random.Range(range * -1, range * -2);
        result.z = pos.z;
        result.z += (UnityEngine.Mathf.Abs(outz) < 0.1f ? -0.1f : outz);
        return result;
    }


    // Override this function to init child object;
    public override void InitFishPos(Vector3 pos, float time, SplineInterpolator spline, Vector3 direction, Vector3 outDirection, bool init, float speed)
    {
        // Unlike the base, children are not shifted: the group object is placed at the path start
        // and turned to its heading, so children keep their local offsets and all face that
        // heading.
        int cnt =  m_groupObject.transform.childCount; 

        Quaternion rotation;
        rotation = new Quaternion();
        rotation.SetLookRotation(direction);
        m_groupObject.transform.position = pos;
        m_groupObject.transform.rotation = rotation;


        Transform m_kin;
        for (int i = 0; i < cnt; i++)
        {
            m_kin = m_groupObject.transform.GetChild(i);
            m_kin.rotation = rotation;
            FishAttrib fish = m_kin.GetComponent<FishAttrib>();
            if (fish == null)
            {
                throw new System.Exception("FishGroupControl InitFishPos, Cound't found FishLogic in GameObject.");
            }

            if (fish.m_transform == null)
            {
                throw new System.Exception("FishGroupControl InitFishPos, Fish.Trans is null! maybe the object in group not actived.");

            }
            AddFish(fish, time, spline, outDirection, init, speed);
        }
    }


    #endregion

    #region ProtectedFunction

    /// <summary>
    /// Rotates the group by m_rotationSpeed * delta degrees about its forward axis (90 deg/s at
    /// delta 0.02 is 1.8 degrees), carrying the fish around its centre. Each fish turns toward the
    /// cross product of that axis and its direction from the centre, which is the tangent of its
    /// circle, at about m_rotateSpeed degrees per second. The base call then counts down the
    /// rotation time.
    /// </summary>
    protected override void MoveRotation(float delta)
    {
        float my_angle = m_rotationSpeed;

        Transform group = m_groupObject.transform; 
        Quaternion quater = Quaternion.AngleAxis(my_angle * delta, group.forward);
   
        group.rotation = quater * group.rotation;


        int length = m_fishes.Count;
        for (int i = 0; i < length; i++)
        {
            
            var fish = m_fishes[i];
			var direction = ( fish.m_transform.position - group.position).normalized;

            Vector3 normal = Vector3.Cross(group.forward, direction);
            m_targetRotation.SetLookRotation(normal);
            float angle = Quaternion.Angle(fish.m_transform.rotation, m_targetRotation) ;

            if (angle > 0.01f)
            {
                float ratio = this.m_rotateSpeed / angle * delta;
                fish.m_transform.rotation = Quaternion.Slerp(fish.m_transform.rotation, m_targetRotation, ratio);

            }
          
             UpdateAnimAndScale(fish.m_transform, fish, delta);
        }

        base.MoveRotation(delta);
    }

    public override void MoveNormal(float delta)
    {
        int count = m_fishes.Count;
        // Calculate Move
        m_splineTime += delta;
        float outlen;

        // Same end-of-path handling as the base.
        if (m_splineTime> m_spline.splineTotalTime)
        {
            Vector3 endPos = m_spline.GetHermiteAtTime(m_spline.splineTotalTime - 0.001f, out outlen) + m_offset;
            OnSplineEndPointArrived(endPos);
            return;
        }

		var outPos = m_spline.GetHermiteAtTime(m_splineTime, out outlen, m_nodeArrivalCallback) + m_offset;


        Transform Group = m_groupObject.transform;
        Vector3 offset = outPos - Group.position;
        // Moving the group carries every fish with it; the fish themselves are only rotated.
        Group.position = outPos;
        // Update Dir
        if (offset.sqrMagnitude > 0.0000001f)
        {
            var direction = offset.normalized;

            m_targetRotation.SetLookRotation(direction);
        }

       
      
        for (int i = 0; i < count; i++)
        {
            Transform trans = m_fishes[i].m_transform;


            m_fishes[i]._forwardSpeed = outlen;

            // Fish turn only on frames when the group moved, at about m_rotateSpeed degrees per
            // second.
            if (offset.sqrMagnitude > 0.0000001f)
            {
            // Update Dir

				var matrix = trans.rotation;

                float ratio = m_rotateSpeed / Quaternion.Angle(matrix, m_targetRotation) * delta;
                 
                trans.rotation = Quaternion.Slerp(matrix, m_targetRotation, ratio);
            }
            UpdateAnimAndScale(trans, m_fishes[i], delta);
        } 
    }

    #endregion
}
