// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.Detectors.SpeedHackDetector), written from
// the game's callers: while started, about once a second of real time it compares how far two
// independent system clocks (Stopwatch and Environment.TickCount64) have moved; when they disagree by
// more than half a second, which a tool speeding up the process's clock causes, it calls the callback
// once. The engine's simulated game time is not looked at.
using System;
using System.Diagnostics;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
    public class SpeedHackDetector : MonoBehaviour
    {
        static SpeedHackDetector instance;

        Action detected;
        Stopwatch watch;
        long ticksAtStart;

        public static void StartDetection(Action callback)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("SpeedHackDetector");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<SpeedHackDetector>();
            }
            instance.detected = callback;
            instance.Restart();
        }

        void Restart()
        {
            watch = Stopwatch.StartNew();
            ticksAtStart = Environment.TickCount64;
        }

        void Update()
        {
            if (detected == null || watch.ElapsedMilliseconds < 1000) return;
            long byWatch = watch.ElapsedMilliseconds;
            long byTicks = Environment.TickCount64 - ticksAtStart;
            Restart();
            if (Math.Abs(byWatch - byTicks) > 500)
            {
                Action callback = detected;
                detected = null;
                callback();
            }
        }
    }
}
