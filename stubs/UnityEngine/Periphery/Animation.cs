// Stand-in for the Unity engine (UnityEngine): Animation, AnimationState, AnimationClip, Animator and
// ParticleSystem. Written from the game's callers. Nothing moves or is drawn; they keep the state the
// game sets, and a clip or a one-shot particle system counts as playing until its length has passed
// in game time (Time.time).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode;
        public AnimationClip() { name = ""; }
    }

    [Serializable]
    public class AnimationState
    {
        float m_Time, m_Since, m_Speed = 1f;
        internal bool m_Playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled;
        public float weight;
        public WrapMode wrapMode;
        public float length => clip != null ? clip.length : 0f;
        public float speed { get => m_Speed; set { Fold(); m_Speed = value; } }
        public float time
        {
            get => m_Playing ? m_Time + (Time.time - m_Since) * m_Speed : m_Time;
            set { m_Time = value; m_Since = Time.time; }
        }
        void Fold() { m_Time = time; m_Since = Time.time; }
        internal void Start() { m_Time = 0f; m_Since = Time.time; m_Playing = enabled = true; weight = 1f; }
        internal void Halt() { Fold(); m_Playing = enabled = false; }
        internal bool Running
        {
            get
            {
                if (!m_Playing) return false;
                WrapMode w = wrapMode != WrapMode.Default ? wrapMode : clip != null ? clip.wrapMode : WrapMode.Default;
                return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || time < length;
            }
        }
        public static implicit operator bool(AnimationState s) => s != null;
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;

        public AnimationState this[string name] => states.Find(s => s.name == name);
        public IEnumerator GetEnumerator() => states.GetEnumerator();

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            states.Add(new AnimationState { clip = clip, name = newName });
            if (this.clip == null) this.clip = clip;
        }
        public void RemoveClip(string clipName) => states.RemoveAll(s => s.name == clipName);

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.Running; }

        public bool Play(string animation)
        {
            AnimationState s = animation != null ? this[animation] : null;
            if (s == null) return false;
            foreach (AnimationState o in states) if (o != s) o.Halt();
            s.Start();
            return true;
        }
        /// <summary>
        /// Unity blends into the clip over a fade time, 0.3 seconds by default. Here the named clip
        /// starts at once and all others halt, exactly as in Play.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Unity sets the trigger parameter so the controller can take a transition; this body
        /// ignores the name and does nothing.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class ParticleSystem : Component
    {
        bool m_Playing, m_Paused;
        float m_Since;
        public float startSize = 1f;
        public float startLifetime = 1f;
        public float duration = 1f;
        public bool loop;
        public float playbackSpeed = 1f;

        public float time => m_Playing ? (Time.time - m_Since) * playbackSpeed : 0f;
        public bool isPlaying => m_Playing && !m_Paused && (loop || time < duration + startLifetime);
        public bool isStopped => !m_Paused && !isPlaying;

        ParticleSystem[] All(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in All(withChildren))
            {
                if (!p.m_Paused || !p.m_Playing) p.m_Since = Time.time;
                p.m_Playing = true; p.m_Paused = false;
            }
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (ParticleSystem p in All(withChildren)) p.m_Playing = p.m_Paused = false; }
    }
}
