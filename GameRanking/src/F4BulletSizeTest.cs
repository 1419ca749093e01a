/*
 * Draws two debug circles around a bullet, with radii taken from its Speed and Speed2, using line
 * renderers it adds to its first two children. Start creates and styles both renderers. Update
 * redraws them each frame while UIManager's debug mode is on and hides them otherwise, and
 * pressing F4 rereads the two radii.
 */
using UnityEngine;

public class F4BulletSizeTest : MonoBehaviour
{
    public LineRenderer BulletSize;
    public LineRenderer BulletPathSize;
    public Material nlineMederial;
    private Bullet m_bullet;
    public float m_Width = 10;
    public float PathWidth = 10;
    public int PointCount = 20;
    private float ArcAngle;
    public float LineObviousness = 0.03f;
    public Color LineColor = Color.yellow;
    public Color PathColor = Color.black;
    // Use this for initialization
    void Start()
    {
        // Inspector colours are overwritten here: red for the Speed circle, blue for the Speed2
        // circle.
        LineColor = Color.red;
        PathColor = Color.blue;
        nlineMederial = Mod_CameraSpecialEffect.Instance.F4BulletLine;
        m_bullet = this.GetComponent<Bullet>();
        m_Width = m_bullet.Speed;
        PathWidth = m_bullet.Speed2;
        // Example: 20 points give steps of 2π / 20 ≈ 0.314 rad.
        ArcAngle = 2 * Mathf.PI / PointCount;
        transform.GetChild(0).gameObject.AddComponent<LineRenderer>();
        transform.GetChild(1).gameObject.AddComponent<LineRenderer>();
        BulletSize = transform.GetChild(0).GetComponent<LineRenderer>();
        BulletPathSize = transform.GetChild(1).GetComponent<LineRenderer>();
        // Local space keeps each circle centred on its child and moving with it.
        BulletSize.useWorldSpace = false;
        BulletSize.SetColors(LineColor, LineColor);
        BulletSize.material = nlineMederial;
        // The extra vertex, at angle 2π, lands on the first point and closes the loop.
        BulletSize.SetVertexCount(PointCount + 1);
        BulletSize.SetWidth(LineObviousness, LineObviousness);

        BulletPathSize.useWorldSpace = false;
        BulletPathSize.SetColors(PathColor, PathColor);
        BulletPathSize.material = nlineMederial;
        BulletPathSize.SetVertexCount(PointCount + 1);
        BulletPathSize.SetWidth(LineObviousness, LineObviousness);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F4))
        {
            m_Width = m_bullet.Speed;
            PathWidth = m_bullet.Speed2;
        }
        if (UIManager.instance.IsDebugMode == true)
        {
            BulletSize.enabled = true;
            BulletPathSize.enabled = true;
            Drawthisline(BulletSize, m_Width);
            Drawthisline(BulletPathSize, PathWidth);
        }
        else
        {
            BulletSize.enabled = false;
            BulletPathSize.enabled = false;
        }
    }

    /// <summary>
    /// Places PointCount + 1 points on a circle of radius m_Width in the XY plane, matching the
    /// vertex count set in Start.
    /// </summary>
    public void Drawthisline(LineRenderer lr,float m_Width) {
        Vector3 old = Vector3.zero;
        Vector3 current = Vector3.zero;

        for (int k = 0; k < PointCount + 1; k++)
        {
            float x = Mathf.Cos(ArcAngle * k);
            float y = Mathf.Sin(ArcAngle * k);
            Vector3 tempPoint = new Vector3(x, y, 0) * m_Width;
            lr.SetPosition(k, tempPoint);
        }
    }
}
