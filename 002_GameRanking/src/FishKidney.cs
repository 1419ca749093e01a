using UnityEngine;



public class FishGroupDesc : MonoBehaviour{
    public FishControlType  m_type;
    public float            m_speed = 0;
    public float            m_size = 1; 
    public float            m_sizeOffset =1;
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

    public System.Collections.Generic.List<string> m_groupNames = new System.Collections.Generic.List<string>();
}
