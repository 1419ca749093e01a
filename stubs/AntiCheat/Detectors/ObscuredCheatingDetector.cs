// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector), written
// from the game's callers: while started, the first Obscured* read whose masked value disagrees with its
// plain honeypot copy (i.e. memory was edited) calls the callback once.
using System;

namespace CodeStage.AntiCheat.Detectors
{
    public static class ObscuredCheatingDetector
    {
        static Action detected;

        public static void StartDetection(Action callback) { detected = callback; }

        internal static void OnMismatch()
        {
            Action callback = detected;
            detected = null;
            if (callback != null) callback();
        }
    }
}
