/*
 * Two data-only components hold fish group settings: one for a single group, one for a set of
 * groups; neither has methods.
 */
using UnityEngine;



public class FishGroupDesc : MonoBehaviour{
    /// <summary>
    /// Same enum CreateFishControl switches on; a type it doesn't handle gives no control.
    /// </summary>
    public FishControlType  m_type;
    /// <summary>
    /// Speeds below 0.00001 make FishLineControl.Init derive fish spacing from the starting layout.
    /// </summary>
    public float            m_speed = 0;
    public float            m_size = 1; 
    public float            m_sizeOffset =1;
    public float            init_chance;
} 
/// <summary>
/// Integer and float offset ranges are both kept; this type reads neither.
/// </summary>
public class FishGroupSetDesc : MonoBehaviour
{
    public int              m_offsetMin = 0;
    public int              m_offsetMax = 0;

    public float            m_fOffsetMax = 0;

    public float            m_fOffsetMin = 0;

    /// <summary>
    /// Both lists start empty, never null.
    /// </summary>
    public System.Collections.Generic.List<string> m_groupNames = new System.Collections.Generic.List<string>();
    public int              max_instance;
    public int              total_count;
    public float            interval_min;
    public float            interval_max;
    public System.Collections.Generic.List<string> fish_prefix_list = new System.Collections.Generic.List<string>();
}
