// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (coroutines, Invoke), yield instructions.
// Written from the game's callers.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public Renderer renderer => go.renderer;
        public Animation animation => go.animation;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
    }

    public class Behaviour : Component
    {
        bool en = true;
        internal bool awoken, enableCalled, started;

        public bool enabled
        {
            get => en;
            set
            {
                if (en == value) return;
                en = value;
                if (!awoken || destroyed || !go.activeInHierarchy) return;
                if (value) Engine.Wake(this);
                else Engine.Sleep(this, false);
            }
        }
        internal void CopyEnabled(Behaviour from) { en = from.en; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return r == null ? null : Engine.StartCoroutine(this, r, methodName);
        }
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        /// <summary>
        /// Unity's MonoBehaviour also has Invoke, CancelInvoke and IsInvoking, but this stub offers
        /// only InvokeRepeating, so game code calling the others will not compile against it.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object wait;      // what the routine last yielded
        internal int readyFrame;   // earliest frame (or fixed step) to resume in
        internal float resumeAt;   // WaitForSeconds: scaled time
        internal Coroutine parent; // resumed when this one ends
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
