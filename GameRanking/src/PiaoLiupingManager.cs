/*
 * Spawns floating bottles. Init resolves each named spline through SplineManager, starts it and
 * stores it in splineList, then runs an endless spawn coroutine. Each spawn instantiates the
 * prefab under this object and calls the bottle's Init. That Init reads splineList through
 * GetSplline, so Init here must finish before any bottle spawns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


// 飘流瓶管理
public class PiaoLiupingManager : MonoBehaviour {

	private static PiaoLiupingManager _instance;
	private BottleControlData _manager;
	
	public static PiaoLiupingManager Instance
	{
		get
		{
			// The lookup is lazy; it returns null if no manager exists in the scene.
			if (_instance == null)
			{
				_instance = FindObjectOfType<PiaoLiupingManager>();
			}
			return _instance;
		}
	}
	/*====================================================
	 * 飘流瓶预制
	 * ====================================================*/
    public GameObject _PiaoLiuping;
	
	public string[] _Splines = new string[3];
	
	public List<SplineInterpolator> splineList = new List<SplineInterpolator>();

    /*====================================================
		* 初始化
		* ====================================================*/
     public void Init()
	 {
		_manager = DataManager.Instance.bottleControl;
		 
		//初始化样条曲线
        for (int i = 0; i < _Splines.Length; i++)
        {
			var splineName = _Splines[i];
            SplineInterpolator spline = SplineManager.Instance.CreateSplineInterpolator(splineName);
            if (spline == null)
            {
                // Any spline name that cannot be resolved aborts Init before the spawn coroutine
                // starts.
                throw new System.Exception("SubmarineControl, could't find the Spline:" + splineName);
            }
            spline.StartInterpolation();
            splineList.Add(spline);
        }
		 StartCoroutine(IEStartBottleManager());
	 
	 }
	
	IEnumerator IEStartBottleManager()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			// The bottle config is chosen by the player's gold, truncated to int.
			BottleAttribData bottleAttrib= DataManager.Instance.GetBottleAttbByRecharge((int)Global.Instance.newPlayer.gold);
			// Integer division and an exclusive upper bound mean a _cd of 30 gives a wait of 10 to
			// 29 seconds.
			int time = Random.Range(bottleAttrib._cd/3,bottleAttrib._cd);
			yield return new WaitForSeconds(time);
			CreatABottle();
		}
	}
	

	
	//创建飘流
	public void CreatABottle()
	{
	    GameObject bottle = Instantiate(_PiaoLiuping) as GameObject;
		// The bottle is parented and activated before Init, so its Awake has run by the time Init
		// is called.
		bottle.transform.parent = transform;
		bottle.SetActive(true);
		PiaoLiupingControl control  = bottle.GetComponent<PiaoLiupingControl>();
		control.Init();
	}
	
	public SplineInterpolator GetSplline(int index)
    {
        return splineList[index];
    }

}
