/*
 * Each time this component becomes enabled, the GameObject of every Transform in targets is set
 * active, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnEnableWithOnEnable : MonoBehaviour {

    public List<Transform> targets = new List<Transform>();

    public OnEnableWithOnEnable() {
    }

    void ActivateTargets()
    {
        for (int i = 0; i < targets.Count; ++i)
        {
            targets[i].gameObject.SetActive(true);
        }
    }

    void OnEnable()
    {
        ActivateTargets();
    }

}
