/*
 * Spawns fish groups every frame using a three-state machine: stopped, started, or waiting for
 * live fish to finish. It runs in one of two spawn modes. When a cluster name is started, the
 * waves from FishClusterManager activate by start time and emit their groups one entry at a time.
 * Otherwise, the group sets read by LoadFishGroupSet keep their live group count topped up and add
 * more on random timers. Each spawn clones a FishGroupDesc template under parent and registers it
 * with FishControlManager. Scene switches run as a coroutine: stop, wait until no controls remain,
 * then start the new scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class FishSceneManager : MonoBehaviour
{
	/// <summary>
	/// Filled lazily by Instance; if no manager exists in the scene, the lookup returns null and is
	/// repeated on the next access.
	/// </summary>
	private static FishSceneManager mInstance;

	public static FishSceneManager Instance {
		get {
			if (mInstance==null) {
				mInstance=(FishSceneManager)GameObject.FindObjectOfType(typeof(FishSceneManager));
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Runtime state for one group set: how many of its groups are alive, the timer to its next
	/// timed launch, and a rotating index into the set's fish_prefix_list.
	/// </summary>
	private class FistGroupSetData
	{
		public string name;
		public FishGroupSetDesc scene;

		/// <summary>
		/// Raised on each launch and lowered by OnFishControlEnd, so it counts live groups rather
		/// than groups ever launched.
		/// </summary>
		public int instance_count;
		public float count_down;
		public int frame_index;

		/// <summary>
		/// Holds references to the scene components themselves; LoadFishGroupSet rewrites their
		/// init_chance values in place.
		/// </summary>
		public List<FishGroupDesc> instance_list=new List<FishGroupDesc>();
	}

	private List<FistGroupSetData> fms_list=new List<FistGroupSetData>();

	private System.Random rand=new System.Random();

	private Transform parent;

	/// <summary>
	/// A non-null value selects cluster mode in UpdateFishScene; Reset clears it, which returns the
	/// manager to group-set mode.
	/// </summary>
	private FishCluster mCluster;
	/// <summary>
	/// Seconds into the current cluster round. It is set negative between rounds so that the next
	/// round's waves wait out the interval.
	/// </summary>
	private float mCurrClusterTime=0;
	/// <summary>
	/// Index of the next wave not yet activated. The activation loop stops at the first wave still
	/// in the future, so WaveList has to be ordered by startTime.
	/// </summary>
	private int mCurrClusterIndex=0;

	private List<FishWaveData> activatedWaveList=new List<FishWaveData>();
	/// <summary>
	/// Finished waves are queued here and removed only after the update loop, so activatedWaveList
	/// is never shrunk while it is walked by index.
	/// </summary>
	private List<FishWaveData> removeWaveList=new List<FishWaveData>();
	// 鱼场景状态
	private enum eFishSceneState
	{
		FSS_Stoped=0,
		FSS_Started=1,
		FSS_WaitingStop=2,
	}
	
	// 游戏状态
	private eFishSceneState state=eFishSceneState.FSS_Stoped; // Initial State
	public string currSceneName=""; 
	
	/// <summary>
	/// Falls back to this object's transform so spawned groups always get a parent, and keeps the
	/// manager alive across scene loads.
	/// </summary>
	void InitFishScene()
	{
		if(parent==null){
			parent=gameObject.transform;
		}		
		DontDestroyOnLoad(gameObject);
	}

	public void SetFishSceneRoot(Transform fa)
	{
		parent=fa;
	}

	/// <summary>
	/// Returns everything to Stopped: it clears fish attributes, the cluster, both wave lists and
	/// all controls, and re-primes each group set.
	/// </summary>
	public void Reset()
	{
		FishAttrib.fishAttribList.Clear();
		if(mCluster!=null){
			mCurrClusterTime=0f;
			mCurrClusterIndex=0;
			mCluster=null;
		}
		state=eFishSceneState.FSS_Stoped;

		for (int i=0; i<fms_list.Count; i++) {
			FistGroupSetData data=fms_list[i];
			data.instance_count=0;
			// For example, interval_max 6 and max_instance 4 give a starting countdown of 5.
			data.count_down=(data.scene.interval_max+data.scene.max_instance)/2.0f;
			data.frame_index=0;
		}
		activatedWaveList.Clear();
		removeWaveList.Clear();

		FishControlManager.Instance.Reset();
	}
	
	/// <summary>
	/// Checks the name before any state changes, so an unknown cluster throws and leaves the
	/// current scene untouched.
	/// </summary>
	protected bool _StartFishCluster(string fileName)
	{
		if(!FishClusterManager.Instance.FishClusters.ContainsKey(fileName)){
			throw new Exception("StartFishCluster, could't find the cluster:"+fileName);
		}
		Reset();

		FishCluster clusterData=FishClusterManager.Instance.FishClusters[fileName];
		mCurrClusterTime=0f;
		mCluster=clusterData;
		mCluster.currRoundTime=0;
		mCurrClusterIndex=0;

		state=eFishSceneState.FSS_Started;

		return true;
	}
	/// <summary>
	/// Ignores a request for the current scene and any request made while a switch is running; the
	/// coroutine clears the flag when it finishes.
	/// </summary>
	public void SwitchFishScene(string newFishScene)
	{
		if(currSceneName==newFishScene){
			return;
		}
		if(isInSwitchFishScene){
			return;
		}
		isInSwitchFishScene=true;
		StartCoroutine(FishSceneSwitcher(newFishScene));
	}
	bool isInSwitchFishScene=false;
	IEnumerator FishSceneSwitcher(string newFishScene)
	{
		// 在关闭所有鱼的显示之前需要隐藏群聚
		FishAttrib.isCanIn = false;
		// This only moves a Started scene to WaitingStop. Update then drains the controls and sets
		// Stopped once none remain, which ends the wait loop below. If the scene is already
		// stopped, the loop exits at once.
		StopFishScene();
		while(!IsFishSceneStoped()){
			yield return new WaitForEndOfFrame();
		}
		// 开始鱼之前打开鱼群聚
		FishAttrib.isCanIn = true;

		StartFishScene(newFishScene);
		// Update scene for some frames to avoid popup fish
		for (int i = 0; i < 5; ++i) {
			// Five steps of 0.03 seconds advance the new scene by 0.15 seconds of simulated time
			// within a single frame.
			UpdateFishScene(0.03f);
		}
		isInSwitchFishScene=false;
	}
	/// <summary>
	/// A null or empty name starts group-set mode, since Reset has already cleared the cluster. An
	/// unknown cluster name throws after currSceneName is set, leaving the state at Stopped.
	/// </summary>
	public void StartFishScene(string groups)
	{
		Reset();
		currSceneName=(groups==null)?(string.Empty):(groups);
		if (groups != null && groups.Length > 0) {
            _StartFishCluster(groups);
            
		} else {
			state=eFishSceneState.FSS_Started;
		}
	}
	
	/// <summary>
	/// Only a running scene can be stopped. Its controls are told to terminate, and UpdateFishScene
	/// waits for them to finish before reaching Stopped.
	/// </summary>
	public void StopFishScene()
	{
		if (state != eFishSceneState.FSS_Started) {
			return;
		}
		FishControlManager.Instance.TerminateAllControls();
		state=eFishSceneState.FSS_WaitingStop;
	}
	
	public bool IsFishSceneStoped()
	{
		if (state == eFishSceneState.FSS_Stoped) {
			return true;
		} else {
			return false;
		}
	}
	
	private GameObject fishGroupRoot;
	/// <summary>
	/// Resolves a group template by child name under FishGroupRoot for cluster waves. It throws if
	/// the root, the child or its FishGroupDesc is missing.
	/// </summary>
	private GameObject InstantiateFishGroup(string name,out FishControlType type,out float speed,out float drift_scale)
	{
		GameObject fish=null;
		if (fishGroupRoot==null) {
			fishGroupRoot=GameObject.Find("FishGroupRoot");
		}
		if (fishGroupRoot==null) {
			throw new Exception("FishSceneManager, could't find the FishGroupRoot.");
		}

		Transform group_trans=fishGroupRoot.transform.Find(name);
		if (group_trans==null) {
			throw new Exception("FishSceneManager, could't find the fishGroup:"+name);
		}

		fish=group_trans.gameObject;
		FishGroupDesc group_desc=fish.GetComponent<FishGroupDesc>();
		if (group_desc==null) {
			throw new Exception("FishSceneManager, could't find the FishGroupDesc in group :"+name);
		}

		return InstantiateFishGroup(group_desc,out type,out speed,out drift_scale);
	}

	/// <summary>
	/// Reads type, speed and size (size is returned as drift scale) from the template, then clones
	/// it. The clone is activated explicitly because the template may be inactive.
	/// </summary>
	private GameObject InstantiateFishGroup(FishGroupDesc group_desc,out FishControlType type,out float speed,out float drift_scale)
	{
		type=group_desc.m_type;
		speed=group_desc.m_speed;
		drift_scale=group_desc.m_size;
		
		GameObject fish = UnityEngine.Object.Instantiate(group_desc.gameObject) as GameObject;
		fish.transform.parent=parent;
		fish.name=group_desc.name+"_"+type.ToString();
		fish.SetActive(true);
		return fish;
	}

	/// <summary>
	/// Rebuilds fms_list from every FishGroupRoot child that has a FishGroupSetDesc. Each set's
	/// init_chance values are normalised to a total of 1; for example, 2, 1 and 1 become 0.5, 0.25
	/// and 0.25.
	/// </summary>
	public void LoadFishGroupSet()
	{
		Debug.Log("LoadFishGroupSet begin.");
		if (fishGroupRoot==null) {
			fishGroupRoot=GameObject.Find("FishGroupRoot");
		}
		if (fishGroupRoot==null) {
			throw new Exception("FishSceneManager, could't find the FishGroupRoot.");
		}

		fms_list.Clear();
		for (int i=0;i<fishGroupRoot.transform.childCount; i++) {
			FishGroupSetDesc groupSet=fishGroupRoot.transform.GetChild(i).GetComponent<FishGroupSetDesc>();
			if (groupSet==null) {
				continue;
			}
			FistGroupSetData data=new FistGroupSetData();
			data.name=groupSet.gameObject.name;
			data.scene=groupSet;
			data.instance_count=0;
			
			float total_rate=0;
			for (int j=0;j<groupSet.transform.childCount; j++) {
				FishGroupDesc group=groupSet.transform.GetChild(j).GetComponent<FishGroupDesc>();
				if (group==null) {
					continue;
				}
				total_rate+=group.init_chance;
				data.instance_list.Add(group);
			}

			// The 0.01 floor avoids dividing by zero when every chance is zero; in that case all
			// chances stay 0 and nothing can be picked.
			if(total_rate<0.01f){
				total_rate=0.01f;
			}
			for (int j=0;j<data.instance_list.Count; j++) {
				FishGroupDesc group=data.instance_list[j];
				group.init_chance=group.init_chance/total_rate;
			}

			fms_list.Add(data);
		}
		Debug.Log("LoadFishGroupSet finished. num:"+fms_list.Count);
	}

	public void UpdateFishScene()
	{
		float dt = Time.deltaTime;
		UpdateFishScene(dt);
	}
	
	/// <summary>
	/// Stopped does nothing. WaitingStop only moves existing fish and switches to Stopped when the
	/// control count reaches zero. Started moves fish and then spawns in the active mode.
	/// </summary>
	public void UpdateFishScene(float dt)
	{
		if (state == eFishSceneState.FSS_Stoped) {
			return;
		}

		// [SceneUpdate]
		if (state == eFishSceneState.FSS_WaitingStop) {
			// FishControl件Update
			FishControlManager.Instance.UpdateFishControls(dt);
			
			// 是否already停止鱼控件画面
			if (FishControlManager.Instance.GetControlsCount() == 0) {
				state=eFishSceneState.FSS_Stoped;
			}
			return;
		}

		// normal update
		FishControlManager.Instance.UpdateFishControls(dt);
		
		if (mCluster!=null) {
			_UpdateFishCluster(dt);
		}else{
			_UpdateFishScene(dt);
		}
	}

	// 根据群配置拉取鱼群
	protected void _UpdateFishScene(float dt)
	{
		for (int i=0,count=fms_list.Count; i<count; i++) {
			FistGroupSetData data=fms_list[i];
			int launch_num=0;
			// Below max_instance the whole shortfall launches at once; for example, max 3 with 1
			// alive launches 2. Between max_instance and total_count, groups launch one at a time
			// as the countdown expires.
			if (data.instance_count < data.scene.max_instance) {
				launch_num += data.scene.max_instance-data.instance_count;
				data.count_down=UnityEngine.Random.Range(data.scene.interval_min,data.scene.interval_max);
			}else if(data.instance_count < data.scene.total_count){
				// count down
				data.count_down-=dt;
				if (data.count_down<0) {
					launch_num++;
					data.count_down=UnityEngine.Random.Range(data.scene.interval_min,data.scene.interval_max);
				}
			}

			for (int j=0; j<launch_num; j++) {
				// select group
				FishGroupDesc the_group=null;
				// Cumulative pick: with chances 0.5, 0.25 and 0.25, a draw of 0.6 passes 0.5 and
				// stops at 0.75, so the second group is chosen. If the chances sum below the draw,
				// nothing is chosen and this launch is skipped.
				if (data.instance_list.Count>1) {
					float sum_chance=0;
					float rand_value=(float)rand.NextDouble();
					for (int k=0; k<data.instance_list.Count; k++) {
						sum_chance+=data.instance_list[k].init_chance;
						if (rand_value<=sum_chance) {
							the_group=data.instance_list[k];
							break;
						}
					}
				}else if(data.instance_list.Count==1){
					the_group=data.instance_list[0];
				}

				// launch fish
				if (the_group!=null) {
					float speed;
					FishControlType type;
					float droft_scale;
					GameObject group_gameObj = InstantiateFishGroup(the_group,out type,out speed,out droft_scale);
					
					// Prefixes rotate through the set's list in order, one per launch, wrapping to
					// index 0.
					string fish_prefix=data.scene.fish_prefix_list[data.frame_index];
					data.frame_index++;
					if (data.frame_index >= data.scene.fish_prefix_list.Count) {
						data.frame_index=0;
					}
					DateTime dt_now=DateTime.Now;
					// Seconds since local midnight; for example, 13:05:20 gives 47120. Two
					// launches of the same group in the same second therefore get the same id.
					float fish_create_begin_time=dt_now.Hour*3600+dt_now.Minute*60+dt_now.Second;
					string id=data.name+"_"+fish_prefix+"_"+the_group.name+"_"+fish_create_begin_time;

					FishControl newFish=FishControlManager.Instance.CreateFishControl(
						id,
						fish_create_begin_time,
						type,
						fish_prefix,
						group_gameObj,
						speed,
						Vector3.zero,
						droft_scale
						);
					// The set name passed here is what OnFishControlEnd matches to lower the right
					// set's live count.
					newFish.SetFishControlEndCallback(data.name,OnFishControlEnd);
					data.instance_count++;
				}
			}
		}
	}

	/// <summary>
	/// Decrements the first set whose name matches; an unknown name changes nothing.
	/// </summary>
	public void OnFishControlEnd(string fish_group_name)
	{
		for (int i=0,count=fms_list.Count; i<count; i++) {
			FistGroupSetData data=fms_list[i];
			if (data.name == fish_group_name) {
				data.instance_count--;
				break;
			}
		}
	}

	// 根据鱼配置拉取鱼群
	protected void _UpdateFishCluster(float dt)
	{
		if (mCluster == null) {
			return;
		}

		int c=mCluster.WaveList.Count;
		// 拉鱼
		for (int i = mCurrClusterIndex; i < c; i++) {
			FishWaveData fishWave=mCluster.WaveList[i];
            if (fishWave.startTime <= mCurrClusterTime)
            {
                fishWave.triggerCooldownTime = 0.0f;
                fishWave.triggerTimes = fishWave.Times;
                fishWave.triggerIndex = 0;
                activatedWaveList.Add(fishWave);

                mCurrClusterIndex++;
            }
            else {
				break;
			}
		}
		// Time advances after the activation check, so a wave with startTime 0 fires on the first
		// update of a round.
		mCurrClusterTime+=dt;

		// roundFinish to Check if cluster has finish
		if (mCurrClusterIndex == c) {
			if (mCluster.loopForEver)
			{
				// 无限循环的群聚
				if (activatedWaveList.Count == 0) 
				{
					mCluster.currRoundTime++;
					if (mCluster.currRoundTime < mCluster.roundCount)
					{
						mCurrClusterIndex = 0;
						mCurrClusterTime = -mCluster.intervalTime;
					}
					else
					{
						if (FishControlManager.Instance.GetControlsCount () == 0)
						{
							// Returning here skips the wave update for the frame in which the
							// switch begins.
							FishSceneManager.Instance.SwitchFishScene(string.Empty);
							return;
						}
					}
				}
			}
			else
			{
				// This log repeats on every update once a non-looping cluster has activated all
				// its waves.
				Debug.Log ("FishSceneManager, Fish Cluster finished. cluster name:" + mCluster.Description);
			}
		}

		// 激活与发射中的批次
		_UpdateActivatedWave(dt);
	}

	/// <summary>
	/// Each wave emits at most one group per update. After each entry, the wait is that entry's
	/// triggerInterval. After the last entry, triggerTimes drops by one, and the wave restarts
	/// after triggerCooldownTimeLoop or is queued for removal. With Times 2 and three entries, a
	/// wave emits six groups.
	/// </summary>
	private void _UpdateActivatedWave(float dt)
	{
		for (int i = 0; i < activatedWaveList.Count; i++)
		{
			FishWaveData fishWave = activatedWaveList [i];
			fishWave.triggerCooldownTime -= dt;

			if (fishWave.triggerCooldownTime <= 0.0f)
			{
				// 生成一条鱼
				float speed;
				FishControlType type;
				float droft_scale;
				string group_desc_name = fishWave.FishGroupList[fishWave.triggerIndex].FishType;
				float trigger_interval = fishWave.FishGroupList [fishWave.triggerIndex].triggerInterval;
				GameObject group_gameObj = InstantiateFishGroup(group_desc_name,out type,out speed,out droft_scale);
				
				// Unlike the group-set id, this one has no time part, so repeated spawns of the
				// same wave entry share an id.
				string id = mCluster.Description + "_" + fishWave.fishPrefix + "_" + group_desc_name;
				DateTime dt_now = DateTime.Now;
				float fishCreateTime = dt_now.Hour * 3600 + dt_now.Minute * 60 + dt_now.Second;
				
				FishControlManager.Instance.CreateFishControl(
					id, // 鱼id
					fishCreateTime,
					type, 
					fishWave.fishPrefix, 
					group_gameObj, 
					speed,
					Vector3.zero,
					droft_scale
					);
				
				fishWave.triggerIndex++;
				if (fishWave.triggerIndex >= fishWave.FishGroupList.Count) 
				{
					//本波次鱼阵
					//	顺次循环一次
					fishWave.triggerTimes--;
					if (fishWave.triggerTimes <= 0) {
						// 循环×次完成
						removeWaveList.Add (fishWave);
					} else {
						//继续本波次
						fishWave.triggerIndex = 0;
						fishWave.triggerCooldownTime = fishWave.triggerCooldownTimeLoop;
					}
				} else {
					// 冷却下一条鱼发射,在同一波次中可以有不同的发射间歇
					fishWave.triggerCooldownTime = trigger_interval;
				}
			}
		}
		
		_UpdateWaitingRemoveWaveList ();
	}

	/// <summary>
	/// Runs after the activation loop so that removing waves does not shift indices during
	/// iteration.
	/// </summary>
	private void _UpdateWaitingRemoveWaveList()
	{
		for(int i=0;i<removeWaveList.Count;i++)
		{
			FishWaveData waitingRemoveWaveData=removeWaveList[i];
			activatedWaveList.Remove(waitingRemoveWaveData);
		}
		removeWaveList.Clear();
	}

	void Update(){
		UpdateFishScene();
	}
	
	void Start ()
	{
		InitFishScene();
	}
}
