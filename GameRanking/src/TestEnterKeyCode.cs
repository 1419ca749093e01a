/*
 * Debug overlay that shows the last key pressed, by name and number, along with a rough frame
 * rate; it polls every KeyCode value below 430 each frame.
 */
using UnityEngine;

public class TestEnterKeyCode : MonoBehaviour
{
    KeyCode temp = 0;
    string keycode;
    int maxKeyCode;
    KeyCode key;
    int num;
    float deltaTime;
    int fps;

    void Start()
    {
        maxKeyCode = 430;
    }

    // Update is called once per frame
    void Update()
    {
        num++;
        deltaTime += Time.deltaTime;
        // fps is the number of frames counted in the window that just passed one second, so 61
        // frames over 1.004 s shows 61.
        if(deltaTime > 1)
        {
            fps = num;
            num = 0;
            deltaTime = 0;
        }

        // If several keys go down in the same frame, the one with the highest value is shown.
        for (int i = 0; i < maxKeyCode; i++)
        {
            temp = (KeyCode)System.Enum.ToObject(typeof(KeyCode), i);
            if (Input.GetKeyDown(temp))
            {
                keycode = "Input:" + temp.ToString() + "      Value:" + i;
            }
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0,Screen.height/2 , 500, 100), keycode);
        GUI.Label(new Rect(0, Screen.height / 2 + 20, 100, 100), "FPS:" + fps.ToString());
    }

}
