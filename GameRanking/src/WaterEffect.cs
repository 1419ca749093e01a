using UnityEngine;

/// <summary>
/// Drives the shader's u_time every frame.
/// </summary>
public class WaterEffect : MonoBehaviour {

	public  WaterEffect () {}

	// Use this for initialization
	void Start () {
	
	}

	void SetTime ()
	{
		// Writes to the shared material, so every object that uses it sees the same time value.
		this.gameObject.renderer.sharedMaterial.SetFloat( "u_time", Time.time);
	}
	
	// Update is called once per frame
	void Update () {
		SetTime ();
	}
}
