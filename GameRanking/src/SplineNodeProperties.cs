/*
 * Inspector-editable timing, speed and event values for a spline node.
 */
using UnityEngine;

public class SplineNodeProperties : MonoBehaviour
{
    public float durationTime = 1f;
    public float breakTime = 0f;
    public float speed = 1f;
    public string eventName;
    public string eventParams;
}
