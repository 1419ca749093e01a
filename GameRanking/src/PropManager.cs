/*
 * Spawns flying reward props. PropData holds the settings for one kind of reward, and CreatProp
 * starts a coroutine that waits a random delay, then places _pileup props near _start one after
 * another and hands each to PropMoveWay.MotionParabola. Gold props are instantiated fresh each
 * time and destroyed on arrival, while other props come from the _propMoveWays pool through
 * returnGold and are deactivated on arrival for reuse.
 */
using UnityEngine;
using System.Collections;
using System;
[Serializable]
public class PropData
{
    public GameObject _propObj;
    public Transform _parent;
    public Transform _start;
    public Transform _end;
    public bool _isGold;
    public bool _destroyOrHide;
    public float _maxAngle;
    public float _ratio;
    public float _speedRatio;

    public System.Collections.Generic.List<PropMoveWay> _propMoveWays = new System.Collections.Generic.List<PropMoveWay>();
    public float _creatTimeRatio = 1;
    public float _scale = 1.0f;
    public int _pileup = 1;
    public Vector3 sourcePos;
    public Vector3 targetpos;   // _end's position, cached by PropFly at start
}

public class PropManager : MonoBehaviour
{
    private static PropManager _instance;
    /// <summary>
    /// Finds the scene's PropManager on first use and caches it; it stays null if the scene has
    /// none.
    /// </summary>
    public static PropManager Instance
    {
      get 
      {
          if (_instance == null)
          {
              _instance = GameObject.FindObjectOfType<PropManager>();
           
          }
          return _instance;
      }
    }


    /// <summary>
    /// Returns the first inactive pooled prop, or instantiates one under _parent and adds it to the
    /// pool when all are in use.
    /// </summary>
    private PropMoveWay returnGold(PropData propData)
    {
        PropMoveWay propWay = null;
        for(int i=0;i<propData._propMoveWays.Count;i++)
        {
            if(propData._propMoveWays[i].gameObject.activeSelf==false)
            {
                propWay=propData._propMoveWays[i];
                break;
            }
        }
        if (propWay ==null)
        {
            GameObject tempO = (GameObject)GameObject.Instantiate(propData._propObj);
            tempO.transform.parent = propData._parent;
            tempO.transform.localScale = Vector3.one;
            propWay = tempO.GetComponent<PropMoveWay>();
            propData._propMoveWays.Add(propWay);
        }
        return propWay;
    }

	public void CreatProp(PropData propData)
	{
        StartCoroutine(IECreatProp(propData));
	}

    IEnumerator IECreatProp(PropData propData)
    {
        // Random.Range with float bounds gives a delay between 0 and _creatTimeRatio seconds; for
        // example, a ratio of 1 gives 0 to 1 second.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, propData._creatTimeRatio * 10)/10);
        Vector3 currScale = Vector3.one*propData._scale;
        for (int j = 0; j < propData._pileup;j++ )
        {
            // The integer offsets run from -100 to 9 in x and -100 to 99 in y and z, scaled by
            // 0.01 times _speedRatio, so x mostly spreads to the left of _start.
            propData.sourcePos = propData._start.position + new Vector3((float)UnityEngine.Random.Range(-100, 10), (float)UnityEngine.Random.Range(-100, 100), (float)UnityEngine.Random.Range(-100, 100))*0.01f*propData._speedRatio;
            PropMoveWay prop = null;
            if (propData._isGold)
            {
                GameObject goldprop = (GameObject)GameObject.Instantiate(propData._propObj);
                goldprop.transform.parent = propData._parent;
                goldprop.transform.localScale = Vector3.one;
                goldprop.SetActive(true);
                prop = goldprop.GetComponent<PropMoveWay>();
            }
            else
            {
                prop = returnGold(propData);
            }
            prop.gameObject.transform.position = propData.sourcePos;
            prop.transform.localScale = currScale;
            prop.gameObject.SetActive(true);
            // MotionParabola starts a coroutine, which needs the object active in the hierarchy,
            // so inactive parents skip the flight.
            if (prop.gameObject.activeInHierarchy)
            {
                prop.MotionParabola(propData);
            }
            // Each following prop waits between 0 and half of _creatTimeRatio seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0, propData._creatTimeRatio * 10) / 10*0.5f);
        }
    }
}
