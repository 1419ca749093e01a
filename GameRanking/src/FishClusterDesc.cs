/*
 * Holds fish-cluster settings: FishClusterManager builds one FishCluster per FishClusterDesc,
 * copying Is3DDirection and MaxFishCount, carrying FrequencyScale over as MinTime, and filling
 * WaveList with each wave component's own FishWaveData object rather than a copy.
 */
using UnityEngine;

/// <summary>
/// Per-cluster settings read by FishClusterManager; each wave below it needs a FishWaveDesc on a
/// child object.
/// </summary>
public class FishClusterDesc : MonoBehaviour
{
    public float FrequencyScale;
    public int MaxFishCount;
    
	public bool Is3DDirection = true;
}

[System.Serializable]
public class FishWaveGroupData
{
    public string FishType;
    public float ProbabilityScale;
    public float triggerInterval;
}

// 鱼的波
[System.Serializable]
public class FishWaveData
{
    public float Probability; //整个波，出现的概率
    public string DisplayType; //出现的方式
    public System.Collections.Generic.List<FishWaveGroupData> FishGroupList;//这个波中，多种鱼的出现概率
    public int Times = 1; //此波出现的次数
    public float SpawnInterval;//此波中，每条鱼出现的时间间隔
    public float startTime;
    public string fishPrefix;
    public float triggerCooldownTimeLoop;
	
	/// <summary>
	/// Unity serialization skips these runtime counters; because a cluster shares the wave
	/// component's instance, values written here are seen through both.
	/// </summary>
	[System.NonSerialized]public int FishGroupListCount = 0;
	[System.NonSerialized]public int FirstRandomRate = 0;
	[System.NonSerialized]public float TotalFishSpawnTime = 0f;
	[System.NonSerialized]public float triggerCooldownTime;
	[System.NonSerialized]public int triggerTimes;
	[System.NonSerialized]public int triggerIndex;
}

public class FishCluster
{
    /// <summary>
    /// Set from the cluster object's name, which is also its key in
    /// FishClusterManager.FishClusters.
    /// </summary>
    public string Description;
    public bool Is3DDirection;
    public float MinTime;
    public int MaxFishCount;
	
    public bool loopForEver;
    public int roundCount;
    public float intervalTime;
	[System.NonSerialized]
	public int currRoundTime;
	[System.NonSerialized]
	public int TotalProbability;
    public System.Collections.Generic.List<FishWaveData> WaveList = new System.Collections.Generic.List<FishWaveData>();
}
