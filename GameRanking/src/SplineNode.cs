/*
 * Holds one node of a spline path: its position, rotation, timing values and the names of the
 * functions used when it appears and leaves. The first constructor is time-based: it sets
 * enterTime and stayTime and sets leaveSpeed to -1. The third is speed-based: it sets leaveSpeed,
 * leaves enterTime at 0 and leaves transformPara as a zero vector. The copy constructor copies
 * every field except currentSpeed and durationTime, which start at zero.
 */
using System;
using UnityEngine;

[Serializable]
public class SplineNode
{
    internal string name;
    internal Vector3 position;
    internal Quaternion rotation;
    internal float enterTime;
    internal float stayTime;
    internal float leaveSpeed;
    internal float currentSpeed;
    internal Vector2 transformPara;
    internal string leaveFunction;
    internal string appearFunction;
    internal float durationTime;

    internal SplineNode(string nodeName, Vector3 nodePosition, Quaternion nodeRotation, float nodeEnterTime, float nodeStayTime, string nodeLeaveFunction, string nodeAppearFunction, Vector2 nodeTransformPara)
    {
        name = nodeName;
        position = nodePosition;
        rotation = nodeRotation;
        enterTime = nodeEnterTime;
        stayTime = nodeStayTime;
        transformPara = nodeTransformPara;
        leaveFunction = nodeLeaveFunction;
        appearFunction = nodeAppearFunction;
        leaveSpeed = -1f;
    }

    internal SplineNode(SplineNode other)
    {
        name = other.name;
        position = other.position;
        rotation = other.rotation;
        enterTime = other.enterTime;
        stayTime = other.stayTime;
        leaveSpeed = other.leaveSpeed;
        leaveFunction = other.leaveFunction;
        appearFunction = other.appearFunction;
        transformPara = other.transformPara;
    }

    /// <summary>
    /// Because enterTime stays 0 here, GetLeaveTime returns only stayTime unless enterTime is
    /// assigned later.
    /// </summary>
    internal SplineNode(string nodeName, Vector3 nodePosition, Quaternion nodeRotation, float nodeStayTime, float nodeLeaveSpeed, string nodeLeaveFunction, string nodeAppearFunction)
    {
        name = nodeName;
        position = nodePosition;
        rotation = nodeRotation;
        stayTime = nodeStayTime;
        leaveSpeed = nodeLeaveSpeed;
        leaveFunction = nodeLeaveFunction;
        appearFunction = nodeAppearFunction;
    }

    // Summary:
    //     ///
    //     Function to get the time at which the node is left
    //     ///
    public float GetLeaveTime()
    {
        // For example, enterTime 2.5 and stayTime 1 give a leave time of 3.5.
        return enterTime + stayTime;
    }

}//end of SplineNode
