/*
 * Sets up the start scene: Awake fixes the frame rate and disables screen sleep, and Start loads
 * splines and fish clusters, starts the ClusterNormal fish scene, fast-forwards it and initializes
 * the UI. Two coroutines follow, one waiting until Global needs init before initializing
 * VersionNumber, one waiting ten frames before calling two Platform methods. Escape hands exit to
 * the platform, whose reply OnExitCallBack turns into a confirmation box or an immediate quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartUpManager : MonoBehaviour
{
    public int frameRate = 60;

	void SetStartUpSetting ()
	{
		Application.targetFrameRate = frameRate;
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
	}
	// Use this for initialization
	void Init ()
	{
		SplineManager.Instance.LoadSplines ();
		FishClusterManager.Instance.LoadFishClusters ();
		
		FishSceneManager.Instance.Reset ();
		FishSceneManager.Instance.StartFishScene ("ClusterNormal");
		
		//模拟加速鱼潮的模拟
		float timestep = 1.0f / 2f;
		// Fifty half-second steps advance the scene by 25 seconds before the first frame.
		for ( int i = 0; i < 50; i++ ) {
            FishSceneManager.Instance.UpdateFishScene( timestep );
		}

		//UI初始化
		UI_Logo.Instance.Init ();
		UI_SelectScene.Instance.Init();
		UI_SelectScene.Instance.RefreshWindow();
		StartCoroutine (IEVersionInit());
		StartCoroutine (DelayCallPlatform ());
		UI_Announcement.Instance.Init ();
	}

	IEnumerator IEVersionInit ()
	{
		while (true) {
			if (Global.Instance != null && Global.Instance.needInit) {
				VersionNumber.Instance.Init ();
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator DelayCallPlatform ()
	{
		for (int i = 0; i < 10; ++i) {
			yield return new WaitForEndOfFrame();
		}
		
		Platform.Instance.CallShowActivityUI();
		Platform.Instance.CallGetExculdedPayMoney ();
	}

	void HandleKeyEvent ()
	{
        if (Input.GetKeyDown(KeyCode.Escape)) {
			IsExitGame ();
		}
	}

    public static void IsExitGame()
    {
        Platform.Instance.CallExitGame(OnExitCallBack);
    }

    public static void OnExitCallBack( string message)
    {
        // Any other message leaves the game running.
        switch (message) {
            case "show_exit_ui":
                UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ExitMsgBox, "是否退出游戏？", Application.Quit);//游戏自己自定义的退出框
                break;
            case "exitgame":
                Application.Quit();//平台退出
                break;
        }
    }

	// Use this for initialization
	void Awake ()
	{
		SetStartUpSetting ();
	}

	void Start ()
	{
		Init ();
	}

	void Update ()
	{
		HandleKeyEvent ();
	}
}
