/*
 * A submarine variant that aims at strong targets. Each frame, while in use and once its
 * properties are refreshed, it parses stats, fires and moves. _Fire sweeps from the gun with a
 * sphere of attackRange radius for a fish with isBoss of 3 or more inside the screen, and fires
 * toward it.
 */
using UnityEngine;

public class SubLieShaHao : Submarine
{
    private static SubLieShaHao _Instance;
    public Transform Gun;
    public Transform TargetTrans;
    public static SubLieShaHao Instance
    {
        get
        {
            // Found by a scene search and cached. While none exists, the search repeats on each
            // access.
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<SubLieShaHao>();
            }
            return _Instance;
        }
    }

    public override void Init()
    {
        base.Init();
    }

    private void Update()
    {
        if (!this.IsUsing)
        {
            return;
        }
        // Nothing runs until the property refresh flag is set.
        if (!this._mRefreshAllPropertyFlags)
        {
            return;
        }
        base.ParseSub();
        base.SubFire();
        this.SubMove();
    }
    protected override void _Fire()
    {

        Vector3 direction = Vector3.forward;

        //限定只撞鱼
        int fishLayer = (1 << m_iLayerFish);
        int sceneLayer = (1 << m_iLayerScene);
        float distance = 500;

        if (Physics.Raycast(this.Gun.position, direction, out m_Hit, distance, sceneLayer))
        {
            distance = m_Hit.distance;
        }

        //以自身中心，半径0.5，向Z发射射线，射程Distance，打到的都遍历
        RaycastHit[] _rayTemp = Physics.SphereCastAll((Vector2)this.Gun.position, this.attackRange.Value, direction, distance, fishLayer);
        if (_rayTemp.Length > 0)
        {
            // Takes the first hit, in array order, that is a boss of level 3 or more within the
            // screen margin. If none qualifies, m_vTargetPos keeps its previous value and the gun
            // fires there again.
            for (int i = 0; i < _rayTemp.Length; i++)
            {
                FishAttrib component = _rayTemp[i].collider.gameObject.GetComponent<FishAttrib>();
                int isBoss = DataManager.Instance.GetFishPropData(component.FishNodeName).isBoss;
                bool isInScreen = Global.Instance.PointInScreen(component.transform.position, 0.8f, 0.8f);
                //首领级以上
                if (isBoss >= 3 && isInScreen)
                {
                    this.m_vTargetPos = component.transform.position;
                    break;
                }
            }
        }
        // The aim is computed in the XY plane and normalized.
        Vector3 normalized = Vector3.Normalize((Vector2)this.m_vTargetPos - (Vector2)this.Gun.position);
        DoFire(Gun, normalized);
    }
    private void SubMove()
    {
    }
}
