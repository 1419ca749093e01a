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
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public Renderer renderer => go.renderer;
        public Animation animation => go.animation;

        public Component GetComponent(Type t) => go.GetComponent(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public Component GetComponentInChildren(Type t) => go.GetComponentInChildren(t);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public Component GetComponentInParent(Type t) => go.GetComponentInParent(t);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public Component[] GetComponents(Type t) => go.GetComponents(t);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => go.GetComponentsInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, options);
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
        public bool isActiveAndEnabled => en && awoken && go.activeInHierarchy;
        internal void CopyEnabled(Behaviour from) { en = from.en; }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;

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
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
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
