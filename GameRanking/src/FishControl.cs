/*
 * Drives a group of fish along a time-parameterised spline through a small state machine. Fish
 * whose path starts on screen first swim in from outside to their places (MoveToTarget), then
 * follow the path (Normal), may pause for a timed rotation raised by a node event (Rotation), and
 * at the end the fish still on screen swim out (MoveToEnd) before the control asks the manager to
 * remove it. Init must run first: it samples the path start, places every child of the group
 * object and picks the start state. After that the manager calls UpdateControl each frame, which
 * dispatches on m_state. Derived controls override InitFishPos, MoveNormal, MoveRotation,
 * AddSplineTime and OnEvent.
 */
using UnityEngine;
using System.Collections.Generic;  
 

[System.Serializable]
public class FishControl {
    #region PublicMember

    // Fish Attribute
    public List<FishAttrib>  m_fishes        = new List<FishAttrib>(); 
    /// <summary>
    /// Divisor that turns movement speed into animation speed in UpdateAnimAndScale; with 0.3, a
    /// forward speed times fish speed of 0.6 plays the animations at 2x.
    /// </summary>
    public float             m_animBaseSpeed = 0.3f; 
    /// <summary>
    /// Lowest animation speed UpdateAnimAndScale allows, so slow fish still animate at 0.8x or
    /// more.
    /// </summary>
    public float             m_minAnimSpeed  = 0.8f;  
    /// <summary>
    /// Path start plus offset, set by Init; its z is the reference depth for the depth scaling in
    /// UpdateAnimAndScale.
    /// </summary>
    public Vector3           m_beginPos      = default(Vector3);  
    /// <summary>
    /// Extra scale multiplier for every fish; the manager sets it after Init returns, so it is
    /// still 1 during Init.
    /// </summary>
    [System.NonSerialized]
    public float m_scale = 1;

    public string m_key; 
    /// <summary>
    /// Invoked by the manager with m_uniqueID when this control is first queued for removal.
    /// </summary>
    [System.NonSerialized]
    public OnFishControlEndCallback m_endCallback; 
	[System.NonSerialized]
    public string m_uniqueID;
    /// <summary>
    /// Parent whose children are the fish; Release destroys it, and with it the fish objects.
    /// </summary>
    [System.NonSerialized]
    public GameObject    m_groupObject; 

    /// <summary>
    /// Subtracted from the depth in UpdateAnimAndScale, shifting which z counts as unscaled.
    /// </summary>
    public float         m_zOffset;
    [System.NonSerialized]
    public Vector3       CameraPos;
    
    /// <summary>
    /// Seconds left before the manager releases this control once it is queued; counted down in
    /// UpdateFishControls.
    /// </summary>
    [System.NonSerialized]
    public float m_removeDelay;
    #endregion
    #region ProtectMember

    /// <summary>
    /// Current phase; read by UpdateControl each frame and by UpdateAnimAndScale, which advances
    /// the move animation only in FCS_Normal.
    /// </summary>
    protected eFishGroupControlState m_state = eFishGroupControlState.FCS_Normal;

    /// <summary>
    /// Passed to the spline sampler so node events reach OnNodeArrivalCallbackFun; Init overwrites
    /// it, so SetNodeArrivalCallback only takes effect after Init.
    /// </summary>
    protected OnNodeArrivalCallback m_nodeArrivalCallback; 
    protected SplineInterpolator m_spline; 
	private Quaternion m_lookRotation = default(Quaternion);
 
    /// <summary>
    /// Added to every spline sample, shifting the whole path.
    /// </summary>
    protected Vector3 m_offset; 
    /// <summary>
    /// Current path time; starts at 0.001 and is advanced by MoveNormal and AddSplineTime.
    /// </summary>
    [System.NonSerialized]
    protected float m_splineTime;
    /// <summary>
    /// Guards OnSplineEndPointArrived so the end-time check and the path-end callback together
    /// start the exit only once.
    /// </summary>
    [System.NonSerialized]
    private bool m_endArrived = false;
    /// <summary>
    /// Turn rate in degrees per second while following the path; MoveToTarget uses twice this,
    /// MoveOutOfSceen uses it as is.
    /// </summary>
    private float m_angularSpeed = 60.0f;
    /// <summary>
    /// Sum of how far AddFish pushed each fish off screen; Init averages it to match the entry
    /// speeds.
    /// </summary>
    private float m_totalOutDistance;
    /// <summary>
    /// Delta time accumulated while in FCS_Rotation.
    /// </summary>
    private float m_pendingTime;

    /// <summary>
    /// Seconds left in the rotation phase, set from a Rotate event and counted down by
    /// MoveRotation.
    /// </summary>
    [System.NonSerialized]
    protected float m_rotationTime;
    /// <summary>
    /// Spin rate from a Rotate event; the base MoveRotation does not read it.
    /// </summary>
    [System.NonSerialized]
    protected float m_rotationSpeed;
   
    #endregion
    #region StaticMember
    
    // Static System ID Number
    private static uint s_fishID = 0;
    
    // Static Function to create new ID Number
    public static uint GenerateFishID()
    {
        // Post-increment, so the first ID is 0; the counter is shared by every control.
        return s_fishID++;
    }
    #endregion  
 
    #region PublicFunction

    /// <summary>
    /// Static hook called with each fish at the end of Init.
    /// </summary>
    [System.NonSerialized]
	public static OnFishCreateDelegate s_onFishCreate = null;

    /// <summary>
    /// Fish placed off-screen enter at the path's own speed. speed is not read here: the line
    /// control reads it as spacing and the swarm controls as their threshold, where 0 means
    /// derived from the layout. Throws if the first two sampled path points coincide.
    /// </summary>
    public virtual bool Init( float time, string strKey, SplineInterpolator spline, GameObject fishGroupObject, bool init, float speed, Vector3 offset )
    {     
        m_key = strKey;
        m_offset    = offset; 
        m_spline = spline;
        // Registers OnPathEndCallback as the path-end handler before any sampling.
        m_spline.StartInterpolation(new OnPathEndCallback(this.OnPathEndCallback),  null , null);
         
        m_removeDelay = 0;
        // Begins just past 0, the same value AddFish gives each fish's RunTime.
        m_splineTime = 0.001f;

        float outlen;
		var beginPos = m_spline.GetHermiteAtTime(m_splineTime, out outlen)+ m_offset;
		m_beginPos = beginPos;
        
        // Init FishGroup  
        m_groupObject = fishGroupObject;


        // Samples 0.1 after the first node's stay time, past any pause at the start, and measures
        // the heading from the start point to it.
        Vector3 offsetDir = (m_spline.GetHermiteAtTime(0.1f + m_spline.GetBeginNode().stayTime) + m_offset) - beginPos;
        Vector3 splineDir = offsetDir.normalized;
        if (splineDir.sqrMagnitude < 0.0001f)
        {
            throw new System.Exception("SplineDir is invalid!!!!");
        }

        // outDir is the heading flattened onto the screen plane and reversed, pointing back the
        // way the path comes in: a heading along (1,0,0.5) gives (-1,0,0).
        Vector3 outDir = splineDir;
        outDir.z = 0;
        outDir.Normalize();
        outDir.x = -outDir.x;
        outDir.y = -outDir.y;


        // Path following is the default; the state switches to MoveToTarget below only when the
        // start point is on screen.
        m_state = eFishGroupControlState.FCS_Normal; 
        m_endArrived = false;
       
        m_totalOutDistance = 0;

        // 检测初始点是否在屏幕内，如果是，由程序控制运动轨迹。
        bool inScreen = false;
        if (PointInScreen(beginPos))
        {
            inScreen = true;
            m_state = eFishGroupControlState.FCS_MoveToTarget;
        }

        // Init SplineNode arrival event 
        m_nodeArrivalCallback = new OnNodeArrivalCallback(this.OnNodeArrivalCallbackFun); 
        
        // Init Each Fish
        InitFishPos(beginPos, time, spline, splineDir, outDir, inScreen, outlen);
        // Scales each fish's entry speed by its own distance so all reach their targets in about
        // the same time: fish pushed 4 and 6 out with a first-fish speed of 2 give moveTime 5 / 2
        // = 2.5 and speeds 1.6 and 2.4.
        if (m_totalOutDistance > 0.001f && m_fishes.Count > 0)
        {
            float avgDistance = m_totalOutDistance / m_fishes.Count;
            float moveTime = avgDistance / m_fishes[0]._forwardSpeed;
            for (int i = 0; i < m_fishes.Count; i++)
            {
                var fish = m_fishes[i];
                fish._forwardSpeed = (fish.targetPosition - fish.m_transform.position).magnitude / moveTime;
            } 
        } 

        if (FishControl.s_onFishCreate != null)
        {
            for (int i = 0; i < m_fishes.Count; i++)
            {
                // Rechecked on each pass, so a handler that clears the hook ends the loop.
                if (FishControl.s_onFishCreate == null)
                {
                    break;
                }
                var createdFish = m_fishes[i];
                FishControl.s_onFishCreate(createdFish);
            }
        }

        return true ;
    }


    /// <summary>
    /// Inside test against the play area widened by 0.6 on each side; z is ignored. With limitRight
    /// 5, x = 5.5 counts as inside and x = 5.7 does not.
    /// </summary>
    protected bool PointInScreen(Vector3 pos)
    {
        float halfWidth = Global.Instance.limitRight + 0.6f;
        float halfHeight = Global.Instance.limitTop + 0.6f;
        if (pos.x > halfWidth || pos.x < halfWidth * -1)
        {
            return false;
        }

        if (pos.y > halfHeight || pos.y < halfHeight * -1)
        {
            return false;
        }

        return true;
    }


    // Override this function to init child object;
    public virtual void InitFishPos(Vector3 pos, float time, SplineInterpolator spline, Vector3 direction, Vector3 outDirection, bool init, float speed)
    {
        Quaternion rotation;
        rotation = new Quaternion();

        // Each child's current position is treated as an offset from the path start and shifted by
        // pos, and every fish is turned to the path heading.
        int cnt = m_groupObject.transform.childCount; 
        Transform gTrans;
        for (int i = 0; i < cnt; i++)
        {
            gTrans = m_groupObject.transform.GetChild(i);
            gTrans.position += pos; 
            rotation.SetLookRotation(direction);
            gTrans.rotation = rotation;
            // A child without FishAttrib, or with a null m_transform, aborts Init with an
            // exception; fish added before it stay in m_fishes.
            FishAttrib fish = gTrans.GetComponent<FishAttrib>();
            if (fish == null)
            {
                throw new System.Exception("FishControl init, Cound't found FishLogic in GameObject.");
            }

            if (fish.m_transform == null)
            {
                throw new System.Exception("FishControl init, Fish.Trans is null! maybe the object in group not actived.");

            }
            AddFish(fish, time, spline, outDirection, init, speed);
        } 

    }

    /// <summary>
    /// When init is set, the current position becomes the target (targetPosition) and the fish is moved
    /// off-screen within ±70° of outDirection. The distance moved adds to m_totalOutDistance, which
    /// Init uses for speed matching.
    /// </summary>
    protected void AddFish(FishAttrib fish, float seed, SplineInterpolator spline, Vector3 outDirection, bool init, float speed)
    {
        if (init)
        {
            fish.targetPosition = fish.m_transform.position;
            fish._forwardSpeed = speed;
            fish.targetSpeed = speed;

            fish.m_transform.position = GetFishScreenOutPos(fish.targetPosition, outDirection, 70);
            m_totalOutDistance += (fish.m_transform.position - fish.targetPosition).magnitude;
        }

        // IDs come from the shared static counter; the random generator is seeded with the ID plus
        // the spawn time truncated to an integer.
        fish.InstanceID = GenerateFishID();
        fish.csFishObj = this;
        fish.Rand = new System.Random(( int ) fish.InstanceID + ( int ) seed);
        
        m_fishes.Add(fish);
        // Matches the 0.001 start of m_splineTime; FishLineControl later lowers it for trailing
        // fish.
        fish.RunTime = 0.001f;
        // Captured here, before UpdateAnimAndScale starts multiplying onto it.
        fish.baseScale = fish.transform.localScale;
        fish.Init(spline.name);
    }


    /// <summary>
    /// Same as the four-argument overload, without mirroring.
    /// </summary>
    protected Vector3 GetFishScreenOutPos(Vector3 pos, Vector3 dir, float angleRange)
    {
        return GetFishScreenOutPos(pos, dir, angleRange, false);
    }
    /// <summary>
    /// Finds where a ray from pos, turned by a random angle of up to ±angleRange degrees about the
    /// z axis, leaves a box 1.5 wider and 1.2 taller on each side than the play limits, and returns
    /// that crossing with a slightly lowered z.
    /// </summary>
    protected Vector3 GetFishScreenOutPos(Vector3 pos, Vector3 dir, float angleRange, bool mirror)
    {

        Vector3 result = pos;

        // Random PointingDir
        float angle = UnityEngine.Random.Range(angleRange * -1, angleRange);
        Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
        Vector3 outDir = rot * dir;
        // The test segment reaches 20 units; if the box edge lies farther away, no crossing is
        // found and x and y stay at pos.
        Vector3 farPos = pos + (outDir * 20);

         

        Vector2 horzA;
        horzA = new Vector2();
        Vector2 horzB;
        horzB = new Vector2();
        Vector2 vertA;
        vertA = new Vector2();
        Vector2 vertB;
        vertB = new Vector2(); 
        float halfWidth = Global.Instance.limitRight + 1.5f;
        float halfHeight = Global.Instance.limitTop + 1.2f;
        // Only box edges on the side the direction points to are tested: left or right by the sign
        // of x, top or bottom by the sign of y.
        if (outDir.x < 0)
        {
            vertA.x = (halfWidth * -1);
            vertA.y = (halfHeight );
            vertB.x = (halfWidth * -1);
            vertB.y = (halfHeight * -1);
        }
        else
        {
            vertA.x = (halfWidth);
            vertA.y = (halfHeight );
            vertB.x = (halfWidth);
            vertB.y = (halfHeight * -1);
        }

        if (outDir.y < 0)
        {
            horzA.x = (halfWidth * -1);
            horzA.y = (halfHeight * -1);
            horzB.x = (halfWidth);
            horzB.y = (halfHeight * -1);
        }
        else
        {
            horzA.x = (halfWidth * -1);
            horzA.y = (halfHeight );
            horzB.x = (halfWidth);
            horzB.y = (halfHeight );
        }

        Vector2 out_pos;
        out_pos = new Vector2();
        Vector2 dest_pos;
        dest_pos = new Vector2();

        out_pos.x = pos.x;
        out_pos.y = pos.y;
        dest_pos.x = farPos.x;
        dest_pos.y = farPos.y;


        Vector2 hit;
        hit = new Vector2();
        // The top or bottom edge is tried first, then the side edge.
        if (Intersects(horzA, horzB, out_pos, dest_pos, out hit))
        {
            result.x = hit.x;
            result.y = hit.y;
        }
        else if (Intersects(vertA, vertB, out_pos, dest_pos, out hit))
        {
            result.x = hit.x;
            result.y = hit.y;
        }
        float zRange = 0.1f;
        // outz falls between -0.1 and -0.2, moving the exit point slightly toward negative z; any
        // magnitude under 0.05 is replaced by -0.05.
        float outz = UnityEngine.Random.Range(zRange * -1, zRange * -2);
        result.z = pos.z;
        result.z += (UnityEngine.Mathf.Abs(outz) < 0.05f ? -0.05f : outz);
        // Mirroring forces y non-negative and keeps z at least 2 away from MainLogic.instance.sceneLayerZ.
        if (mirror)
        {
            if (result.y < 0)
            {
                result.y *= -1;
            }

            float zGap = 2.0f;
            // Pushes z a further 2 on whichever side of the scene layer it already lies: with
            // sceneLayerZ 10, z 9 becomes 7 and z 11 becomes 13.
            if (UnityEngine.Mathf.Abs(result.z - MainLogic.instance.sceneLayerZ) < zGap)
            {
                if (result.z < MainLogic.instance.sceneLayerZ)
                {
                    result.z -= zGap;
                }
                else
                {
                    result.z += zGap;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 2D segment intersection: solves a1 + t*dirA = b1 + u*dirB with 2D cross products and needs
    /// both t and u in [0,1]. Parallel or collinear segments (denom 0) report no hit. For example,
    /// edge (-5,3)-(5,3) and segment (0,0)-(0,20) give denom 200, t 0.5, u 0.15 and hit (0,3).
    /// </summary>
    protected bool Intersects( Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, out Vector2 hit)
    {
        hit = Vector2.zero;
        Vector2 dirA = a2 - a1;
        Vector2 dirB = b2- b1; 
        float denom = dirA.x * dirB.y - dirA.y * dirB.x;
        if (denom == 0)
        {
            return false;
        }

        Vector2 diff = b1 - a1;
        float t = (diff.x * dirB.y - diff.y * dirB.x) / denom;
        if (t < 0 || t > 1)
        {
            return false;
        }

        float u = (diff.x * dirA.y - diff.y * dirA.x) / denom;
        if (u < 0 || u > 1)
        {
            return false;
        } 

        hit = a1 + t * dirA;
        return true; 
    }

	/// <summary>
	/// Last call on a control: afterwards m_fishes and m_spline are null, and the group object is
	/// destroyed together with its fish.
	/// </summary>
	public virtual void Release()
    {
        m_fishes.Clear();
        m_fishes = null;

        m_spline = null;


        GameObject.Destroy(m_groupObject); 
    }

    /// <summary>
    /// The spline is time-parameterised: crossing its end time (splineTotalTime) triggers the exit once,
    /// instead of sampling past the end.
    /// </summary>
    public virtual void MoveNormal(float delta)
    {
        int count = m_fishes.Count;
        // Calculate Move
        m_splineTime += delta;
        float outlen;
        if (m_splineTime > m_spline.splineTotalTime)
        {
            Vector3 endPos = m_spline.GetHermiteAtTime(m_spline.splineTotalTime - 0.001f, out outlen) + m_offset;
            OnSplineEndPointArrived(endPos);
            return;
        }

		// Only this sample passes the node callback, so node events fire while the group follows
		// the path and may switch the state to Rotation.
		var outPos = m_spline.GetHermiteAtTime(m_splineTime, out outlen , m_nodeArrivalCallback)+ m_offset;
		for (int i = 0; i < count; i++)
        {
            var trans = m_fishes[i].m_transform;
            // Every fish is set onto the same sampled point, and moves and turns only when that
            // point is more than a tiny distance away.
            Vector3 offset = outPos - trans.position;

            m_fishes[i]._forwardSpeed = outlen;
            
            if (offset.sqrMagnitude > 0.0000001f)
            {

                var direction = offset.normalized;

                m_lookRotation.SetLookRotation(direction);
                var matrix = trans.rotation;
                // The ratio makes the turn about m_angularSpeed degrees per second: 30 degrees off
                // at 60 deg/s with delta 0.02 gives 0.04, a 1.2 degree step. Slerp clamps ratios
                // above 1.
                float ratio = m_angularSpeed / Quaternion.Angle(matrix, m_lookRotation) * delta;
                trans.rotation = Quaternion.Slerp(matrix, m_lookRotation, ratio);
                trans.position = outPos;
            }

            UpdateAnimAndScale( trans, m_fishes[i], delta);
        }
    }

    /// <summary>
    /// Moves each fish that has a positive targetSpeed straight toward targetPosition. The first
    /// live fish that needs a reference eases its speed toward targetSpeed (down 0.25, up 0.75 per
    /// second) and stores its remaining travel time in fishSpeed. If that time is under 0.01, the
    /// next fish becomes the reference instead. Each later fish moves at its distance divided by
    /// that time, so the group arrives together.
    /// </summary>
    protected bool _MoveToTarget(float delta, float angularSpeed)
    {
        bool allArrived = true;
        float fishSpeed = 0;
        float outTime = 1.2f;
        float speed = 1.0f;
        int count = m_fishes.Count;
        for (int i = 0; i < count; i++)
        {
            var fish = m_fishes[i];
            var trans = fish.m_transform;
            var xP = trans.position;
            var toTarget = m_fishes[i].targetPosition - xP;
            // Fish left with targetSpeed 0 (off screen when the exit began) are neither moved nor
            // animated.
            if (fish.targetSpeed < 0.0001f)
            {
                continue;
            }

            UpdateAnimAndScale(trans, m_fishes[i], delta);
            // Dead fish still get animation and scale updates but are not moved.
            if (fish.isDead)
            {
                continue;
            }
            if (fishSpeed < 0.01f)
            {
                if (fish._forwardSpeed > fish.targetSpeed)
                {
                    fish._forwardSpeed -= speed * 0.25f * delta;
                }
                else
                {
                    fish._forwardSpeed += speed * 0.75f * delta;
                }
                // Despite the names, fishSpeed holds a time and outTime a speed: a reference fish
                // 4 away at speed 2 gives fishSpeed 2, so a fish 6 away moves at 3.
                fishSpeed = toTarget.magnitude / (fish._forwardSpeed );
                outTime = fish._forwardSpeed;
            }
            else
            {
                outTime = toTarget.magnitude / fishSpeed;
            }
            // Speeds are kept between 0.001 and 5 units per second.
            outTime = Mathf.Clamp(outTime, 0.001f, 5.0f);
            // Fish within 0.1 of their target stop moving and do not hold back the arrival result.
            if (toTarget.sqrMagnitude > 0.01f)
            {
                toTarget.Normalize();
				m_lookRotation.SetLookRotation(toTarget);
                fish._forwardSpeed = outTime;
                float step = outTime * delta;
                trans.position += toTarget * (step);
                Quaternion current = trans.rotation;
                float ratio = angularSpeed / Quaternion.Angle(current, m_lookRotation) * delta;
                trans.rotation = Quaternion.Slerp(current, m_lookRotation, ratio);

                // A fish only holds back the arrival result while its per-frame step is under 1
                // unit.
                if (step < 1)
                {
                    allArrived = false;
                }
            }
        }
        return allArrived;
    }

    protected void MoveToTarget(float delta)
    {
        // Turns at twice the base rate while swimming in; once every fish has arrived, the group
        // switches to following the path.
        if (_MoveToTarget(delta, m_angularSpeed * 2.0f))
        {
            m_state = eFishGroupControlState.FCS_Normal;
        }
    }

    protected void MoveOutOfSceen(float delta)
    {
        // When the exit completes, the control asks to be removed with no delay.
        if (_MoveToTarget(delta, m_angularSpeed))
        { 
            FishControlManager.Instance.RemoveFishControl(this);
        }
    }

    /// <summary>
    /// Called each frame by the manager; only one handler runs per call, so a state change takes
    /// effect on the next frame.
    /// </summary>
    public  void UpdateControl(float delta)
    {
        switch (m_state)
        {
            case eFishGroupControlState.FCS_MoveToTarget:
                MoveToTarget(delta);
                break;
            case eFishGroupControlState.FCS_Rotation:
                m_pendingTime += delta;
                MoveRotation(delta);
                break;
            case eFishGroupControlState.FCS_MoveToEnd:
                MoveOutOfSceen(delta); 
                break;
            case eFishGroupControlState.FCS_Normal:
                
                // Time spent rotating is added before moving, so the group jumps ahead on the path
                // by that amount; in other frames it is 0.
                AddSplineTime(m_pendingTime);
                
                MoveNormal(delta);
                m_pendingTime = 0;
                break;
        }
    }

    /// <summary>
    /// Advances the path clock; FishLineControl also advances each fish's own clock.
    /// </summary>
    public virtual void AddSplineTime(float time)
    {
        m_splineTime += (time);
    }
 


    /// <summary>
    /// Counts down the rotation time and returns to path following once it drops below zero; the
    /// base version neither moves nor turns the fish.
    /// </summary>
    protected virtual void MoveRotation(float delta)
    {
        m_rotationTime -= delta; 
        if (m_rotationTime < 0)
        {
            m_state = eFishGroupControlState.FCS_Normal;
        }
    }

    /// <summary>
    /// Starts the exit immediately, whatever the current state.
    /// </summary>
    public void Terminate()
    {
        MoveOutAllFishes();
    }

    /// <summary>
    /// Each fish still inside the play area gets a target just past the edge ahead of it (within
    /// ±30 degrees of its flattened heading) and a speed of 5.5. Fish already outside get speed 0
    /// and stay where they are. If no fish is inside, the control is removed at once; otherwise it
    /// enters MoveToEnd.
    /// </summary>
    protected void MoveOutAllFishes()
    {
        var anyInScreen = false;
        int count = m_fishes.Count;
        for (int i = 0; i < count; i++)
        {
            var fish = m_fishes[i];
            if (PointInScreen(fish.m_transform.position))
            {
                Vector3 forward = fish.m_transform.forward;
                forward.z = 0;
                // A fish facing almost straight along z gets a nudge along x so the flattened
                // direction can be normalised: (0,0,0) becomes (0.1,0,0) and then (1,0,0).
                if (forward.sqrMagnitude < 0.01f)
                {
                    forward.x += 0.1f;
                }

                forward.Normalize();

                bool mirror = false;
                // Paths that cross the scene layer mirror the exit point.
                if (m_spline.crossSceneLayer)
                {
                    mirror = true;
                }
                Vector3 outPos = GetFishScreenOutPos(fish.m_transform.position, forward, 30, mirror);
                fish.targetPosition = outPos;
                fish.targetSpeed = 5.5f;
                anyInScreen = true;
            }
            else
            {
                fish.targetSpeed = 0f;
            }
        }

        if (anyInScreen)
        {
            m_state = eFishGroupControlState.FCS_MoveToEnd;
        }
        else
        {
            FishControlManager.Instance.RemoveFishControl(this);
        }

    }


    /// <summary>
    /// Runs the exit once per control; later calls from either end check return at once.
    /// </summary>
    public void OnSplineEndPointArrived(Vector3 endPos)
    {
        if (m_endArrived)
        {
            return;
        }
        m_endArrived = true;


        MoveOutAllFishes();
    }

    /// <summary>
    /// Sets animation playback from movement speed and scales the fish by its depth relative to the
    /// path start. animSpeed is forward speed times fish.Speed over m_animBaseSpeed, and at least
    /// m_minAnimSpeed.
    /// </summary>
    protected void UpdateAnimAndScale(Transform trans, FishAttrib fish, float delta)
    {
        // Control Fish Move Anim Speed, if in order to make fish swiming like natural.
        float animSpeed = (fish._forwardSpeed * fish.Speed) / m_animBaseSpeed; 
        if (animSpeed < m_minAnimSpeed)
        {
            animSpeed = m_minAnimSpeed;
        }
        int num = fish.MoveAniState.Length;

        for (int j = 0; j < num; j++)
        {
            AnimationState state = fish.MoveAniState[j];
            if (state != null)
            {
                state.speed = animSpeed;
            }
        }


        if (m_state == eFishGroupControlState.FCS_Normal)
        {
            // Update Anim 
            fish.UpdateMoveAnim(delta);
        }




        // Update Bigger
        float depth = m_beginPos.z - trans.position.z - m_zOffset;
        // Scale is 1 plus depth times the manager's factor, clamped to its min and max, then
        // multiplied by the fish's own scale and m_scale. With the defaults, a fish at z 1 less
        // than the start gets 1.08 and one at z 5 more gets 0.6.
        float scale = 1 + depth * FishControlManager.Instance.m_scaleFactor;
        if (scale < FishControlManager.Instance.m_minScale)
        {
            scale = FishControlManager.Instance.m_minScale;
        }
        else if (scale > FishControlManager.Instance.m_maxScale)
        {
            scale = FishControlManager.Instance.m_maxScale;
        }
        scale *= fish.fishScale * m_scale;
        trans.localScale = new Vector3(
            scale * fish.baseScale.x,
            scale * fish.baseScale.y,
            scale * fish.baseScale.z);
    }

	/// <summary>
	/// Called from the manager's FixedUpdate with the fixed step; the base does nothing.
	/// </summary>
	public virtual void FixedUpdate(float delta)
    {
    }

    /// <summary>
    /// The callback receives uniqueID when the manager first queues this control for removal.
    /// </summary>
    public void SetFishControlEndCallback(string uniqueID, OnFishControlEndCallback callback)
    {
        this.m_uniqueID = uniqueID;
        this.m_endCallback = callback;
    }

    public void SetNodeArrivalCallback(OnNodeArrivalCallback callback)
    {
        this.m_nodeArrivalCallback = callback;
    }

    /// <summary>
    /// An empty group counts as all dead.
    /// </summary>
    public bool IsAllFishDead()
    {
        int count = m_fishes.Count;
        for (int i = 0; i < count; i++)
        {
            if (m_fishes[i].isDead == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Only nodes with a non-empty leaveFunction raise an event; the node's appearFunction string
    /// is passed as its parameters.
    /// </summary>
    private void OnNodeArrivalCallbackFun(int index, SplineNode node)
    {
        if (node.leaveFunction != null && node.leaveFunction.Length > 0)
        {
            OnEvent(node.leaveFunction, node.appearFunction);
        }
    } 

    /// <summary>
    /// Handles only "Rotate", whose parameters are a space-separated duration and speed parsed with
    /// the invariant culture, e.g. "2.5 90"; other names are ignored. Fewer than two values throw,
    /// extra values are ignored, and a malformed number throws a FormatException.
    /// </summary>
    protected virtual void OnEvent( string str , string fishFilter )
    {
        if (str == "Rotate")
        {
            string[] sPos = fishFilter.Split(' ');
            if (sPos.Length < 2)
            {
                throw new System.Exception("The Rotate Event's parameters is too few!!!!!"); 
            }
            m_rotationTime = float.Parse(sPos[0], System.Globalization.CultureInfo.InvariantCulture);
            m_rotationSpeed = float.Parse(sPos[1], System.Globalization.CultureInfo.InvariantCulture);
            m_state = eFishGroupControlState.FCS_Rotation;
        }          
    }

    #endregion

    #region PrivateFunction

    /// <summary>
    /// Phases dispatched by UpdateControl.
    /// </summary>
    protected enum eFishGroupControlState
    {
        FCS_Normal         = 0,
        FCS_Rotation       = 1,
        FCS_MoveToTarget   = 2,
        FCS_MoveToEnd      = 3,
    }

     

    /// <summary>
    /// Path-end handler registered in Init; it uses the same run-once exit as the time check in
    /// MoveNormal.
    /// </summary>
    private void OnPathEndCallback()
    {
        Vector3 endPos = m_spline.GetHermiteAtTime(m_spline.splineTotalTime - 0.001f) + m_offset;
        OnSplineEndPointArrived(endPos);
    }

    /// <summary>
    /// Same as UpdateControl.
    /// </summary>
    public void Update(float delta)
    {
        UpdateControl(delta);
    }

    #endregion
}
