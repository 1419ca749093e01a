using UnityEngine;

/// <summary>
/// Empty component; its behavior lives elsewhere.
/// </summary>
public class Diamond : MonoBehaviour {
	
	public Diamond() 
	{
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
