using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A Hermite spline through its nodes over time, with Catmull-Rom tangents. A node is reached at
/// its enterTime, held for its stayTime (break) and left for the next node. The out value of
/// GetHermiteAtTime is the speed along the path in world units per second (0 while held).
/// </summary>
public class SplineInterpolator
{
    public string name;
    public bool crossSceneLayer;
    // When the path ends; SplineManager sets it (the last node's time, or very large when closed).
    public float splineTotalTime;

    private eWrapMode m_wrapMode;
    private List<SplineNode> m_nodes = new List<SplineNode>();
    private bool m_autoClose;
    private float m_closeTime;
    private OnPathEndCallback m_pathEndCallback;
    private bool m_pathEnded;
    private int m_arrivedIndex = -1;

    public SplineInterpolator(eWrapMode wrapMode)
    {
        m_wrapMode = wrapMode;
    }

    public void AddPoint(string name, Vector3 pos, Quaternion rot, float time, float breakTime, string eventName, string eventParams, float speed, Vector2 transformPara)
    {
        SplineNode node = new SplineNode(name, pos, rot, time, breakTime, eventName, eventParams, transformPara);
        node.leaveSpeed = speed;
        m_nodes.Add(node);
    }

    /// <summary>
    /// Closes the path: after the last node it runs back to the first, arriving at closeTime, and
    /// then starts over.
    /// </summary>
    public void SetAutoCloseMode(float closeTime)
    {
        m_autoClose = true;
        m_closeTime = closeTime;
    }

    public void StartInterpolation(OnPathEndCallback pathEndCallback = null, OnNodeArrivalCallback nodeArrivalCallback = null, OnNodeLeavingCallback nodeLeavingCallback = null)
    {
        m_pathEndCallback = pathEndCallback;
        m_pathEnded = false;
        m_arrivedIndex = -1;
    }

    public SplineNode GetBeginNode()
    {
        return m_nodes[0];
    }

    public Vector3 GetHermiteAtTime(float time)
    {
        float speed;
        return GetHermiteAtTime(time, out speed, null);
    }

    public Vector3 GetHermiteAtTime(float time, out float speed)
    {
        return GetHermiteAtTime(time, out speed, null);
    }

    /// <summary>
    /// The callback gets every node reached since its previous call, in order.
    /// </summary>
    public Vector3 GetHermiteAtTime(float time, out float speed, OnNodeArrivalCallback nodeArrivalCallback)
    {
        speed = 0f;
        int count = m_nodes.Count;
        if (count == 0)
        {
            return Vector3.zero;
        }
        float last = m_nodes[count - 1].enterTime;
        float period = m_autoClose ? m_closeTime : last;
        if (time < 0f)
        {
            time = 0f;
        }
        if ((m_autoClose || m_wrapMode == eWrapMode.LOOP) && period > 0f)
        {
            time = Mathf.Repeat(time, period);
        }
        else if (time > last)
        {
            if (!m_pathEnded && time >= splineTotalTime && m_pathEndCallback != null)
            {
                m_pathEnded = true;
                m_pathEndCallback();
            }
            time = last;
        }

        int index = count - 1;
        while (index > 0 && m_nodes[index].enterTime > time)
        {
            index--;
        }
        if (nodeArrivalCallback != null && index != m_arrivedIndex)
        {
            do
            {
                m_arrivedIndex = (m_arrivedIndex + 1) % count;
                nodeArrivalCallback(m_arrivedIndex, m_nodes[m_arrivedIndex]);
            } while (m_arrivedIndex != index);
        }

        SplineNode node = m_nodes[index];
        bool lastSegment = index == count - 1;
        if (time < node.GetLeaveTime() || (lastSegment && !m_autoClose))
        {
            return node.position;
        }

        // Segment from node index (left at its leave time) to the next node (reached at its time).
        float begin = node.GetLeaveTime();
        float end = lastSegment ? m_closeTime : m_nodes[index + 1].enterTime;
        float duration = end - begin;
        if (duration <= 0f)
        {
            return PointAt(index + 1);
        }
        float u = (time - begin) / duration;
        Vector3 p0 = PointAt(index);
        Vector3 p1 = PointAt(index + 1);
        Vector3 m0 = TangentAt(index);
        Vector3 m1 = TangentAt(index + 1);
        float u2 = u * u;
        float u3 = u2 * u;
        Vector3 velocity = (6f * u2 - 6f * u) * p0 + (3f * u2 - 4f * u + 1f) * m0 + (6f * u - 6f * u2) * p1 + (3f * u2 - 2f * u) * m1;
        speed = velocity.magnitude / duration;
        return (2f * u3 - 3f * u2 + 1f) * p0 + (u3 - 2f * u2 + u) * m0 + (3f * u2 - 2f * u3) * p1 + (u3 - u2) * m1;
    }

    // Node positions by index; a closed path continues through the first node again.
    private Vector3 PointAt(int index)
    {
        int count = m_nodes.Count;
        if (m_autoClose)
        {
            return m_nodes[(index % count + count) % count].position;
        }
        return m_nodes[Mathf.Clamp(index, 0, count - 1)].position;
    }

    private Vector3 TangentAt(int index)
    {
        int count = m_nodes.Count;
        if (!m_autoClose && (index <= 0 || index >= count - 1))
        {
            return index <= 0 ? PointAt(1) - PointAt(0) : PointAt(count - 1) - PointAt(count - 2);
        }
        return (PointAt(index + 1) - PointAt(index - 1)) * 0.5f;
    }
}
