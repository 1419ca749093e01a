/*
 * Unity component that boots the script environment once per process and forwards game calls to a
 * script object. Awake runs Startup, which resets the environment, loads the script project, runs
 * ScriptMain.Run() and builds the ScriptInstanceState. PreInit, Init, InitPlayer, the save, load
 * and delete calls, EncodeString and UpdateTkCode all call into that state, so Startup must have
 * run on this instance first. Init also starts memory and speed-hack detectors. Their callbacks
 * flag cheating, delete the saved data and show a forced-exit message. Update drives the script's
 * per-frame and throttled fixed updates through App.
 */
#pragma warning disable CS0162

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// 主程序接口
/// </summary>
    public class FishScriptMain : MonoBehaviour
    {
       /// <summary>
       /// Cached result of the Instance lookup, filled on first access.
       /// </summary>
       static FishScriptMain s_Instance = null;
       
        public static FishScriptMain Instance
        {
            get
            {
                // The scene is searched only while nothing is cached; FindObjectOfType returns
                // null when no such component exists.
                if(s_Instance == null)
                {
                    s_Instance = FindObjectOfType<FishScriptMain>();
                } 
                return s_Instance;
            }
        }


        ScriptInstanceState scriptState;

        /// <summary>
        /// Static, so the boot sequence in Startup runs at most once per process, however many
        /// components wake.
        /// </summary>
        static bool s_Started = false;
        [NonSerialized]
        public bool isCheating = false;
        [NonSerialized]
        public bool IsServerStop_NoSend = false;
        [NonSerialized]
        public bool m_bSkipSave = false;

        /// <summary>
        /// Static guard, so the script Init call and detector start-up happen once per process.
        /// </summary>
        static bool s_Initialized = false;

        /// <summary>
        /// Starts at 1, so the first Tick already passes the default 0.5 s threshold and fires a
        /// fixed update at once.
        /// </summary>
        private float updateTimer = 1f;


        public float fixedUpdateRate = 2f;

        static string s_Reserved = null;

        static string s_TimeExpiredMsg = "试用版已过期，请安装正式版！";
        static string s_CrackMsg = "数据损坏，请重新安官方正版！";
        static string s_CheatingMsg = "程序已被外挂破坏，无法进行游戏!";
        static string s_InvalidVerMsg = "无效的程序版本，请安装正版游戏！";



    void  InitConsole()
    {
          
    }

        void Startup()
        {
           


        // Only the first instance to wake enters here; any later instance keeps scriptState null.
        if (!s_Started)
            {
                s_Started = true;

                if (!Application.isEditor)
                {
                    InitConsole();
                }

                // The order matters: reset the environment, load the project, execute
                // ScriptMain.Run(), and only then build the state object for ScriptMain.
                ScriptEnv.Instance.Reset(null);
                ScriptEnv.Instance.LoadProjectBytes("fishscript.bytes");

                ScriptEnv.Instance.Execute("ScriptMain.Run()");         
                scriptState = new ScriptInstanceState("ScriptMain");
               


            }
        }




        public void Log(string msg)
        {
            Debug.Log(msg);

        }

        
        public void ShowTimeExpiredMsg()
        {
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, s_TimeExpiredMsg);
        }


        public void ShowCrackMsg()
        {
            // Delayed 2 seconds through a coroutine, unlike the trial-expired message, which
            // appears immediately.
            StartCoroutine(DelayShowCrackMsg());
        }
        
        public void ShowInvalidVerMsg()
        {
            StartCoroutine(DelayShowInvalidVerMsg());
        }

        IEnumerator DelayShowCrackMsg()
        {
            yield return new WaitForSeconds(2.0f);

            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, s_CrackMsg);
        }

        IEnumerator DelayShowInvalidVerMsg()
        {
            yield return new WaitForSeconds(2.0f);

            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_InfoMsgBox, s_InvalidVerMsg);
        }

        public  void PreInit()
        {
            scriptState.CallPreInit();
        }


        public   void Init()
        {
           
            if (!s_Initialized)
            {
                s_Initialized = true;

                scriptState.CallInit();

                // Both detectors report to callbacks that follow the same path: flag cheating,
                // delete the save, then queue the exit message.
                CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.StartDetection(MemoryCheatingCallback);
                CodeStage.AntiCheat.Detectors.SpeedHackDetector.StartDetection(SpeedHackCallback);
          
            }
        }

        public string EncodeString(string text)
        {
            return scriptState.CallEncodeString(text);
        }

        void ExitApp()
        {

        

            Application.Quit();
        }

        void MemoryCheatingCallback()
        {
            isCheating = true;

            // The save is deleted before the message appears, so it is gone even if the box is
            // never dismissed.
            Player.DeleteSavedData();

            StartCoroutine(DelayShowCheatingMsg());

           
        }

        void SpeedHackCallback()
        {
            isCheating = true;

            Player.DeleteSavedData();

            StartCoroutine(DelayShowCheatingMsg());

            
        }

        IEnumerator DelayShowCheatingMsg()
        {
            yield return new WaitForSeconds(3.0f);

            // Forced-exit box shown 3 seconds after detection; its callback quits the application.
            UIMessageBox.instance.ShowMessageBox(MessageBoxType.MB_ForceExitMsgBox, s_CheatingMsg, () =>
            {
                Application.Quit();
            });

        }



        public  void InitPlayer()
        {
            scriptState.CallInitPlayer();
        }

        public  void UpdateTkCode( int code)
        {
            scriptState.CallUpdateTkCode(code);
        }

    void Tick()
    {
        updateTimer += Time.deltaTime;
        // Example: with fixedUpdateRate 2 the threshold is 0.5 s, so at 60 fps the fixed update
        // fires about every 31st frame. Resetting to 0 drops the overshoot, and a rate of 0 gives
        // an infinite threshold, so it never fires.
        if (updateTimer > 1f / fixedUpdateRate)
        {
            updateTimer = 0;
            App.CallFixedUpdate();
        }
        // Runs every frame, after any fixed update for that frame.
        App.CallUpdate();
    }

        public  void SavePlayer(byte[] data)
        {
            // The raw bytes go to the script wrapped in a BytesArray, not as a bare array.
            var array = new BytesArray();
            array.bytes = data;
            scriptState.CallSave(array);
        }

        public   byte[] LoadPlayer()
        {
            var data = scriptState.CallLoad();


            return data;

        }


        public  void DeletePlayer()
        {
            scriptState.CallDeletePlayer();
        }



        public  void DoTest()
        {
            DateTime startTime = DateTime.Now;

            long total=0;
            // Runs 999 times (1 to 999); the summed results are logged alongside the elapsed
            // milliseconds.
            for(int i=1;i<1000;i++)
            {
                total += scriptState.testEncode(i);
            }

            DateTime  endTime = DateTime.Now;


            TimeSpan elapsed =  endTime- startTime;

            double val =  elapsed.TotalMilliseconds;
            Debug.Log("DoTest:"+val + " value:"+total);
        }


        void Awake()
        {
            // Awake runs before any Start, so the script is loaded before other components' Start
            // code runs.
            Startup();
        }



        void Update()
        {


         

            Tick();
        }


   
}
