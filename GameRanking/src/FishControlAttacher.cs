/*
 * Each frame until the spline manager reports loaded, then once only, asks the fish control
 * manager to build a control of the chosen type that moves this object's children along the named
 * spline.
 */
using UnityEngine;
 

public class FishControlAttacher : MonoBehaviour
{

    public FishControlType m_type;
    public float m_speed;
    public string m_spline;
    public string m_iD;
    private bool m_created = false;

    // Use this for initialization
    void Start()
    {
    }

	private void TryCreateControl()
    {
        if (m_created)
        {
            return;
        }

        if (SplineManager.Instance.loaded)
        {
            m_created = true;
			var uniqueID = gameObject.name + "_" + m_spline;
			FishControlManager.Instance.CreateFishControl(uniqueID, Time.time, m_type, m_spline, gameObject, m_speed, Vector3.zero, 1);
        }

    }

    // Update is called once per frame
    void Update()
    {
		TryCreateControl();
    }
 
}
