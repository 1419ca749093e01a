/*
 * Plain class with no Unity base type whose only visible behaviour is writing fixed debug log
 * lines.
 */
using CSLE;
using UnityEngine;

public class CLComponent 
{

    public CLComponent()
    {
    }

    void Start()
    {
        Debug.Log("CLCompddffonent Start");
    }
	
	void Update ()
    {
	}


    public void TestFun()
    {
        Debug.Log("Testfun called");
    }
}
