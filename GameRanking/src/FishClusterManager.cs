/*
 * Builds a name-keyed table of fish clusters from the scene hierarchy: each child of the
 * FishClusterRoot object is one cluster described by its FishClusterDesc, and each grandchild is
 * one wave whose FishWaveDesc supplies the wave data. LoadFishClusters must run before
 * FishClusters is read, and it throws on a missing root, a missing component or a duplicate
 * cluster name.
 */
using UnityEngine;

public class FishClusterManager : MonoBehaviour {

    public System.Collections.Generic.Dictionary<string, FishCluster> FishClusters = new System.Collections.Generic.Dictionary<string, FishCluster>();
    static FishClusterManager sInstance;
    /// <summary>
    /// Searches the scene only while the cached reference is null, so after the manager is
    /// destroyed the next access searches again; it returns null if no manager exists.
    /// </summary>
    public static FishClusterManager Instance {
        get {
            if (sInstance == null) {
                sInstance = UnityEngine.Object.FindObjectOfType<FishClusterManager>();
            }
            return sInstance;
        }
    }
    public bool LoadFishClusters() {
        GameObject fishClusterRootObj = GameObject.Find("FishClusterRoot");
        if (fishClusterRootObj == null) {
            throw new System.Exception("LoadFishClusters, could't find the FishClusterRoot obj.");
        }
        // Clearing first makes a reload replace the table, but a throw later in the loop leaves
        // only the clusters added before it.
        FishClusters.Clear();
        int fishGroupObjCount = fishClusterRootObj.transform.childCount;
        for (int i = 0; i < fishGroupObjCount; ++i) {
            Transform childFishGroupObjTransform = fishClusterRootObj.transform.GetChild(i);
            FishClusterDesc csFishGroupDesc = childFishGroupObjTransform.GetComponent<FishClusterDesc>();
            if (csFishGroupDesc == null) {
                throw new System.Exception("LoadFishClusters, could't find the FishClusterDesc component. cluster name:" + childFishGroupObjTransform.name);
            }

            FishCluster newFishGroup = new FishCluster();
            newFishGroup.Is3DDirection = csFishGroupDesc.Is3DDirection;
            newFishGroup.MinTime = csFishGroupDesc.FrequencyScale;
            newFishGroup.MaxFishCount = csFishGroupDesc.MaxFishCount;
            newFishGroup.Description = childFishGroupObjTransform.name;
            // Cluster names come from the child object names, so two sibling objects with the same
            // name abort the load here, before their waves are read.
            if (FishClusters.ContainsKey(childFishGroupObjTransform.name)) {
                throw new System.Exception("LoadFishClusters, cluster already exists. cluster name:" + childFishGroupObjTransform.name);
            }
			
//			资源数据给程序后的处理逻辑主要是以下这一块
            int waveCount = childFishGroupObjTransform.childCount;
            // Waves are added in the order of the cluster's children in the hierarchy.
            for (int j = 0; j < waveCount; ++j) {
                FishWaveData waveData = new FishWaveData();
                Transform childWaveTransform = childFishGroupObjTransform.GetChild(j);
                FishWaveDesc csWaveDesc = childWaveTransform.GetComponent<FishWaveDesc>();
                if (csWaveDesc == null) {
                    throw new System.Exception("LoadFishClusters, could't find the FishWaveDesc component. cluster name:" +
                        childFishGroupObjTransform.name + " wave name:" + childWaveTransform.name);
                }

                waveData = csWaveDesc.waveData;
				
                newFishGroup.WaveList.Add(waveData);
            }
            FishClusters.Add(childFishGroupObjTransform.name, newFishGroup);
        }
        return true;
    }

    public bool LoadFishClustersFromFile() {

        return true;
    }
}
