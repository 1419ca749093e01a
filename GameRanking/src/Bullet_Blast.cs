using UnityEngine;

public class Bullet_Blast : Bullet
{
    void Awake()
    {
        FunAwake();
    }

    // Use this for initialization
    void Start()
    {
        FunStart();
    }
	
    // Update is called once per frame
    void Update()
    {
        FunUpdate();
    }
    void FixedUpdate()
    {
        FunFixedUpdate();
    }

    /// <summary>
    /// After the base selection, ReModifyList adjusts the hit list for the blast.
    /// </summary>
    public override void SelectFish(RaycastHit[] hits)
    {
        base.SelectFish(hits);
		
        ReModifyList();
    }
}
