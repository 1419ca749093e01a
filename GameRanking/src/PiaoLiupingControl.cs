/*
 * Drives one floating bottle from spawn to removal. Awake caches the transform, and the manager
 * then calls Init, which sets HP from the bottle config and starts the title rotation. Init also
 * takes the FishAttrib on the first child, gives it an ID and a random power ratio, and calls
 * Reset to place the bottle at the start of a random spline from PiaoLiupingManager. Update moves
 * the bottle along that spline and destroys it at the end. Hits lower _hp and report death to
 * MainLogic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//飘流瓶
public partial class PiaoLiupingControl : MonoBehaviour {

    public UISlider healthBar;
    public UILabel _hpLabel;
    public UILabel _unicode;
    public UILabel _multiLanguage;
    public float _hp;
	
	public List<Transform> _titleArray = new List<Transform>();

    private SplineInterpolator _splineInstance;
    private Transform _curPosition;

    public float _moveSpeed = 0.1f;

    private bool _isPlaying;

    private FishAttrib _attributes;

    private string _rewardStr;

    private float _titleCd;

	
	/// <summary>
    /// 飘流被击
    /// </summary>
    /// <param name="power"></param>
    /// <param name="uid"></param>
    public void PiaoLiupingBeAttacked(float power, int uid, PropertyAffectsData propertyAffect)
    {
        float ratio = 0f;
        // The player's current ratio type picks the damage scale: EAT uses _eatHurtPoint and any
        // other type uses _sendHurtPoint. For example, power 10 with ratio 0.5 removes 5 HP.
        if (Global.Instance.newPlayer.ratioAttrib.curRatioType == GetRatioType.EAT)
        {
            ratio = DataManager.Instance.bottleControl._eatHurtPoint;
        }
        else
        {
            ratio = DataManager.Instance.bottleControl._sendHurtPoint;
        }

        _hp -= power * ratio;


        // This runs on every hit that leaves _hp at or below zero.
        if (_hp <= 0f)
        {
            MainLogic.instance.Logic_OnFishDead(_attributes, uid,propertyAffect);
        }
        // The bar shows remaining HP as a fraction of the configured maximum, so 50 of 200 gives
        // 0.25.
        healthBar.value = _hp / DataManager.Instance.bottleControl._healthValue;
    }
    /// <summary>
    /// 显示血量
    /// </summary>
    public void ShowPiaoLiupingHP()
    {
        // The fraction is truncated, so a bar value of 0.257 shows as "25%".
        _hpLabel.text = (((int)(healthBar.value * 100)).ToString()) + "%";
    }

    #region Function

    private void Update_SplinePath()
    {
        // Nothing moves until Reset has assigned a spline and set _isPlaying.
        if (_splineInstance == null || !_isPlaying)
        {
            return;
        }
        float deltaTime = Time.deltaTime;

        // RunTime advances at _moveSpeed spline units per second, 0.1 by default.
        _attributes.RunTime += deltaTime * _moveSpeed;
        if (_attributes.RunTime > 0)
        {
            float speed;

            Vector3 position = _splineInstance.GetHermiteAtTime(_attributes.RunTime, out speed);

            // The target is sampled one step further along the path, so LookAt faces the direction
            // of travel; both speed outputs are ignored.
            Vector3 target = _splineInstance.GetHermiteAtTime(_attributes.RunTime + deltaTime * _moveSpeed, out speed);

            _curPosition.position = position;

            _attributes.m_transform.LookAt(target);

        }

        // The bottle is removed when its run time reaches the spline's total time, or when the
        // FishAttrib object has been deactivated.
        if (_attributes.RunTime >= _splineInstance.splineTotalTime || !_attributes.gameObject.activeSelf)
        {
            GameObject.Destroy(gameObject);
        }
    }

    public void Init()
    {
        // _rewardStr changes only when PicName is non-empty; otherwise it keeps its old value,
        // null on a fresh bottle, and title 0 stays hidden.
        if (Global.Instance.newPlayer.bottleAttrib.PicName != null && Global.Instance.newPlayer.bottleAttrib.PicName.Length != 0)
        {
            _rewardStr = Global.Instance.newPlayer.bottleAttrib.PicName;
        }
        _hp = DataManager.Instance.bottleControl._healthValue;
        StartCoroutine(IEShowRewardName());
        // Init depends on Awake having set _curPosition, and it expects a FishAttrib on the first
        // child.
        _attributes = _curPosition.GetChild(0).GetComponent<FishAttrib>();
        _attributes.InstanceID = FishControl.GenerateFishID();
        BottleControlData manager = DataManager.Instance.bottleControl;
        _attributes._curBulletPowerRatio = Random.Range(manager._minExtGold, manager._maxExtGold);
        Reset();
    }

    IEnumerator IEShowRewardName()
    {
       float titleCd = DataManager.Instance.GetGlobalVarFloat("ChangePiaoLiupingTitleCd");
        
      
        // When offline, only the fixed unicode label is shown and the title list is left
        // untouched.
        if (!Global.Instance.IsNetworkReachability())
        {
            _unicode.gameObject.SetActive(true);
            _multiLanguage.gameObject.SetActive(false);
            _unicode.text = "未联网,无奖品信息";
        }
        else
        {
            _unicode.gameObject.SetActive(false);
            _multiLanguage.gameObject.SetActive(true);
			
			// This steps once through the titles. On step i, title i is shown and all others are
			// hidden, then the coroutine waits titleCd seconds. With three titles, the sequence is
			// 0, 1, 2, and title 2 stays visible afterwards. Title 0 is shown, with its label set
			// to _rewardStr, only when _rewardStr is non-null.
			for (int i = 0; i < _titleArray.Count; i++)
			{
				for (int j = 0; j < _titleArray.Count; j++)
				{
					if(i==j)
					{
						if(i==0)
						{
							if(_rewardStr!=null)
							{
								_titleArray[j].GetChild(0).GetComponent<UILabel>().text=_rewardStr;
								_titleArray[j].gameObject.SetActive(true);
							}
							
						}
						else
						{
							_titleArray[j].gameObject.SetActive(true);
						}
					}
					else
					{
						_titleArray[j].gameObject.SetActive(false);
					}
				}
			   yield return new WaitForSeconds(titleCd);
			}
		}
		
		
		
        yield return new WaitForEndOfFrame();
    }


    public void Reset()
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1;
        // with an empty splineList, GetSplline fails on index 0.
        int index = Random.Range(0, (PiaoLiupingManager.Instance.splineList.Count));
        _splineInstance = PiaoLiupingManager.Instance.GetSplline(index);

        // Starts just above zero so Update_SplinePath's RunTime > 0 check passes from the first
        // frame.
        float startTime = 0.001f;

        _attributes.RunTime = startTime;

        float speed;
        Vector3 position = _splineInstance.GetHermiteAtTime(startTime, out speed);

        _curPosition.position = position;

        // From here Update_SplinePath starts moving the bottle.
        _isPlaying = true; 
    }

    #endregion




    #region UnityFunction

	
    /// <summary>
    /// Instantiate runs Awake, and the manager's SetActive(true) runs it at the latest, so
    /// _curPosition is set before the manager calls Init.
    /// </summary>
    private void Awake()
    {
        PiaoLiupingControl _sender = this;
        _sender.InitTransform();
    }

    // Update is called once per frame
    void Update()
    {
        PiaoLiupingControl _sender = this;
        _sender.Update_SplinePath();
    }

    private void InitTransform()
    {
        _curPosition = transform;

    }
	
  
    #endregion
}
