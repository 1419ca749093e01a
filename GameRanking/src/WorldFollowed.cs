/*
 * After Init, each frame places this object at the target's position minus Vector3.forward, which
 * lowers z by 1. It destroys itself once the target has been destroyed, and does nothing before
 * Init is called.
 */
using UnityEngine;

public class WorldFollowed : MonoBehaviour {

	private Transform myTransform;
	private Transform target;
	private bool isFollowing;

	void Awake(){
		myTransform = transform;
	}

	public void Init(Transform followTarget){
		target = followTarget;
		isFollowing = true;
	}

	void Update(){
		if (!isFollowing) {
			return;
		}
		if (target == null) {
			isFollowing = false;
			Destroy(gameObject);
			return;
		}
		// For example, a target at (1, 2, 0) puts this object at (1, 2, -1).
		myTransform.position = target.position - Vector3.forward;
	}
}
