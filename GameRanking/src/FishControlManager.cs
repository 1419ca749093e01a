/*
 * Owns every live fish control, updates them each frame and retires them in two steps.
 * RemoveFishControl queues a control with a delay and fires its end callback once.
 * UpdateFishControls counts those delays down and releases expired controls. It then updates the
 * rest and queues any whose fish are all dead with a 1.5 second delay. The instance is found in
 * the scene on first access and cached.
 */
using System; 
using System.Collections.Generic;
using UnityEngine; 
 
public  class FishControlManager : MonoBehaviour
{  
    /// <summary>
    /// Depth scaling used by every control's UpdateAnimAndScale: scale = 1 + depth * m_scaleFactor,
    /// clamped to [m_minScale, m_maxScale].
    /// </summary>
    public float              m_scaleFactor = 0.08f;
    public float              m_minScale    = 0.6f;
    public float              m_maxScale    = 1.1f; 
    private static FishControlManager s_instance;  
    /// <summary>
    /// Looks the manager up in the scene on first use and caches it; while none exists it returns
    /// null and looks again on the next access.
    /// </summary>
    public static FishControlManager Instance
    {
        get
        {
            if (FishControlManager.s_instance == null)
            {
                FishControlManager.s_instance = FindObjectOfType<FishControlManager>();
            }
            return FishControlManager.s_instance;
        }
    }
    
    /// <summary>
    /// Controls updated each frame; a queued control stays here, and is still updated, until it is
    /// released.
    /// </summary>
    public List<FishControl>  m_fishControls = new List<FishControl>();
    /// <summary>
    /// Controls waiting out m_removeDelay; each appears at most once.
    /// </summary>
    protected List<FishControl> m_removingControls = new List<FishControl>();
    /// <summary>
    /// Per-frame scratch list of controls whose delay has run out; emptied after they are released.
    /// </summary>
    public List<FishControl>  m_releaseControls = new List<FishControl>();

    void Start()
    {  
    }

	private void FixedUpdateControls()
    {
		// Inside FixedUpdate, Time.deltaTime returns the fixed time step.
		float dtime = Time.deltaTime; 
      
 
        for (int i = 0, cnt = m_fishControls.Count; i < cnt; i++)
        {
            FishControl control = m_fishControls[i];
            control.FixedUpdate(dtime); 
        }
    }

    /// <summary>
    /// Releases every control: queued ones first, taking each out of the active list so none is
    /// released twice, then the remaining active ones. End callbacks are not fired here.
    /// </summary>
    public void Reset()
    {


        for (int i = 0; i < m_removingControls.Count; i++)
        {
            FishControl control = m_removingControls[i];
            control.Release();
            m_fishControls.Remove(control);
        }
        m_removingControls.Clear();

        for (int i = 0, cnt = m_fishControls.Count; i < cnt; i++)
        {
            FishControl control = m_fishControls[i];
            control.Release(); 
        }
        m_fishControls.Clear();
    }

    public int GetControlsCount()
    {
        return m_fishControls.Count;
    }

    public void UpdateFishControls(float delta)
    {
        // Remove Old FishGroup
        {
            for (int i = 0; i < m_removingControls.Count; i++)
            {
                FishControl control = m_removingControls[i];
                // A delay of 0 expires on the next update.
                control.m_removeDelay -= delta;
                if (control.m_removeDelay <= 0)
                {
                    m_releaseControls.Add(control);
                }
            }

            // Release is called only after the control has left both lists.
            for (int i = 0; i < m_releaseControls.Count; i++)
            {
                FishControl control = m_releaseControls[i];
                m_fishControls.Remove(control);
                m_removingControls.Remove(control);
                control.Release();
            }
            m_releaseControls.Clear();
        }


        // Distribution Fish Control
        for (int i = 0, cnt = m_fishControls.Count; i < cnt; i++)
        {
            FishControl control = m_fishControls[i];
            control.UpdateControl(delta);
            // Dead groups are queued with a 1.5 second delay; later frames queue them again, but
            // the duplicate check keeps the first delay. The count was read once, so controls
            // created during this loop are first updated next frame.
            if (control.IsAllFishDead())
            {
                RemoveFishControl(control, 1.5f);
            }
        } 
    }

    /// <summary>
    /// Terminate may queue a control for removal right away; that only touches the queue, not the
    /// list being iterated.
    /// </summary>
    public void TerminateAllControls()
    {
        int cnt = m_fishControls.Count;
        for (int i = 0; i < cnt; i++)
        {
            FishControl control = m_fishControls[i];
            control.Terminate();
        } 
    }

    /// <summary>
    /// Builds a control of the requested type on a new spline interpolator, always initialising it
    /// with init true, then sets its scale and adds it. A missing spline throws. A type not listed
    /// returns null and adds nothing. eFCT_Swarm and eFCT_SwarmSlow2 create the same class.
    /// </summary>
    public FishControl CreateFishControl(string uniqueID, float time, FishControlType type, string splineName, GameObject groupObject, float speed , Vector3 offset, float scale)
    {

        FishControl control = null;
        SplineInterpolator spline = SplineManager.Instance.CreateSplineInterpolator(splineName);
        if (spline == null)
        {
            throw new System.Exception("CreateFishControl, could't find the Spline:" + splineName);
        }

        switch (type)
        {
            case FishControlType.eFCT_Base:
                control = new FishControl();
                control.Init(time, uniqueID, spline, groupObject, true, speed, offset);
                break;
            case FishControlType.eFCT_Line:
                control = new FishLineControl();
                control.Init(time, uniqueID, spline, groupObject, true, speed, offset);
                break;
            case FishControlType.eFCT_Swarm:
                control = new FishSwarm2Control();
                control.Init(time, uniqueID, spline, groupObject, true, speed, offset);
                break; 
            case FishControlType.eFCT_SwarmSlow2:
                control = new FishSwarm2Control();
                control.Init(time, uniqueID, spline, groupObject, true, speed, offset);
                break;
            case FishControlType.eFCT_SwarmFast3:
                control = new FishSwarm3Control();
                control.Init(time, uniqueID, spline, groupObject, true, speed, offset);
                break;
            case FishControlType.eFCT_Group:
                control = new FishGroupControl();
                control.Init(time, uniqueID, spline, groupObject, true, speed, offset);
                break;
        }
        if (null != control)
        {
            control.m_scale = scale;
            m_fishControls.Add(control);
        }
        return control;
    }

    public void RemoveFishControl(FishControl control)
    {
        RemoveFishControl(control, 0);
    }
    /// <summary>
    /// Queues the control once, matched by reference; repeat calls keep the first delay and do not
    /// fire the end callback again.
    /// </summary>
    public void RemoveFishControl(FishControl control, float delay)
    {
        bool alreadyRemoving = false;
        for (int i = 0; i < m_removingControls.Count; i++)
        {
            if (System.Object.ReferenceEquals(control, m_removingControls[i]))
            {
                alreadyRemoving = true;
                break;
            }
        }
        if (!alreadyRemoving)
        {
            if (control.m_endCallback != null)
            {
                control.m_endCallback(control.m_uniqueID);
            }
            control.m_removeDelay = delay;
            m_removingControls.Add(control);
        }
    }

    /// <summary>
    /// Gives every active control its fixed-step update.
    /// </summary>
    void FixedUpdate()
    {
        FixedUpdateControls();
    }
}
