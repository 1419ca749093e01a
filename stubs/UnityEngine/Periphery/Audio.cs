// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip, AudioListener. Written from the
// game's callers. Nothing is heard; a source counts as playing until its clip's length has passed in
// game time (Time.time), or for as long as it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public AudioClip() { name = ""; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused;
        float m_Since, m_Time;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        public float time
        {
            get => m_Playing && !m_Paused ? m_Time + (Time.time - m_Since) * pitch : m_Time;
            set { m_Time = value; m_Since = Time.time; }
        }
        public bool isPlaying => m_Playing && !m_Paused && clip != null && (loop || time < clip.length);

        public void Play() { m_Time = 0f; m_Since = Time.time; m_Playing = true; m_Paused = false; }
        public void Stop() { m_Playing = m_Paused = false; m_Time = 0f; }
    }
}
