/*
 * Each fish keeps its own path clock in RunTime. After the base setup, Init stacks the trailing
 * fish on the start point with clocks that are one time step more negative per place. MoveNormal
 * advances every clock and places each fish whose clock is positive at its own point on the path.
 * The lead fish carries the node events, and the first clock to reach the path end triggers the
 * exit for the whole line.
 */
using UnityEngine;

/// <summary>
/// Fish follow the same spline one after another, each at its own path time (RunTime), spaced evenly
/// behind the first.
/// </summary>
public  class FishLineControl : FishControl
{ 
    #region ProtectedFunction

	private Quaternion m_lookRotation = default(Quaternion);

    override public  bool Init( float time, string strKey, SplineInterpolator spline, UnityEngine.GameObject fishGroupObject, bool init, float spacing, UnityEngine.Vector3 offset)
    {
        base.Init( time, strKey, spline, fishGroupObject, init, spacing, offset);
        int cnt = m_fishes.Count;
        float len;
        
       Vector3 outPos =  m_spline.GetHermiteAtTime(0.001f, out len)+ m_offset;

        Vector3 starPos = outPos;
        // The start speed is floored at 0.0001 so the time step below cannot divide by zero.
        if (len < 0.0001f)
        {
            len = 0.0001f;
        }



        // A spacing of 0 means: use the average distance between neighbouring fish as the base
        // setup positioned them.
        if (spacing < 0.00001f)
        {
            float total = 0;


            Vector3 posA = m_fishes[0].m_transform.position;
            // Every fish is measured from its neighbour in the line. The code needs at least
            // one fish: m_fishes[0] throws on an empty group.
            for (int i = 1; i < cnt; i++)
            {   
				var posB = m_fishes[i].m_transform.position;
                total += Vector3.Distance(posA, posB);
                posA = posB;
            }
            if (cnt > 1)
            {
                spacing = total / (cnt - 1);
            }
        }
        // Path time needed to cover the spacing at the start speed: spacing 1.5 at speed 3 gives
        // 0.5, so fish 1 and 2 start at -0.499 and -0.999 and wait 0.5 and 1.0 of path time behind
        // the first.
        float timeStep = spacing / len;

        float outTime = 0.001f;
        Vector3 nextPos = starPos;
        for (int i = 1; i < cnt; i++)
        {
            m_fishes[i].m_transform.position = nextPos;
            outTime -=  timeStep;
            m_fishes[i].RunTime = outTime;

        }

        return true;
    }

    /// <summary>
    /// Keeps every fish's clock in step with the group clock, for example after a rotation.
    /// </summary>
    public override void AddSplineTime(float delta  )
    {
        m_splineTime += (delta);
        for (int i = 0; i < m_fishes.Count; i++)
        {
            FishAttrib fish = m_fishes[i]; 
            fish.RunTime += delta;
        }
    }

    /// <summary>
    /// m_splineTime is not advanced here. Once any fish's clock reaches the path end, the loop
    /// stops and leaves later fish unmoved that frame, and the exit starts. Fish with clocks at or
    /// below 0 wait in place.
    /// </summary>
    public override void MoveNormal(float delta)
    {
        int count = m_fishes.Count;

        float outlen;
		Vector3 outPos;

        bool hasKill = false;
        for (int i = 0; i < count; i++)
        {
            FishAttrib fish = m_fishes[i];
            Transform trans = fish.m_transform;
            fish.RunTime += delta;
            if (fish.RunTime >= m_spline.splineTotalTime)
            {
                hasKill = true;
                break;
            }
            if (fish.RunTime > 0)
            {
				// Only the lead fish passes the node callback, so each node's event fires once for
				// the whole line.
				if (i == 0 ) {
					outPos = m_spline.GetHermiteAtTime(fish.RunTime, out outlen, m_nodeArrivalCallback) + m_offset;
				}else{
					outPos = m_spline.GetHermiteAtTime(fish.RunTime , out outlen) + m_offset;
				}
                m_fishes[i]._forwardSpeed = outlen;
				Vector3 offset = outPos - trans.position;
                if (offset.sqrMagnitude > 0.0000001f)
                {
                    // Fish snap to the new heading instead of turning gradually.
                    m_lookRotation.SetLookRotation(offset.normalized);
                    trans.rotation    = m_lookRotation;
                    
                    trans.position = outPos;
                }
                UpdateAnimAndScale(trans, fish, delta);
            }
        }

        if (hasKill)
        {
            Vector3 endPos = m_spline.GetHermiteAtTime(m_spline.splineTotalTime - 0.001f, out outlen) + m_offset;
            OnSplineEndPointArrived(endPos);
        }
    }


    #endregion
}
