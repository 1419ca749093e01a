using UnityEngine;

public class OrientToCamera : MonoBehaviour
{

    public OrientToCamera() {
    }

    void FaceCamera()
    {
        // Called from Update so the object keeps facing the camera as either one moves.
        gameObject.transform.LookAt(MainLogic.instance.mainCamera.transform);
    }

    // Update is called once per frame
    void Update()
    {
	FaceCamera();
    }

}
