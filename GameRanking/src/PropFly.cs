/*
 * Stores the end point as the flight target at start; PlayFly activates the mover and starts its
 * parabola.
 */
using UnityEngine;

public class PropFly : MonoBehaviour
{
    public PropData mypropdata;
    public PropMoveWay moveway;
    public Animator anim;

    void Start()
    {
        mypropdata.targetpos = mypropdata._end.position;
    }

    public void PlayFly()
    {
        moveway.gameObject.SetActive(true);
        moveway.MotionParabola(mypropdata);
    }
}
