using System;
using UnityEngine;

[Serializable]
public partial class DeadTime : MonoBehaviour
{
    /// <summary>
    /// Destruction is deferred by lifetime seconds; the call returns immediately.
    /// </summary>
    public void DestroyAfterDelay() => Destroy(gameObject, lifetime);
    /// <summary>
    /// Awake runs once on activation, so the countdown starts then.
    /// </summary>
    public void Awake() => DestroyAfterDelay();
}
