// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state, tags, Find, messages).
// Written from the game's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform tr;
        bool active;
        internal bool keepOnLoad;   // DontDestroyOnLoad (set on a root)
        internal bool placeholder;  // blank stand-in for missing art: makes missing children/components on demand
        internal bool asset;        // prefab asset (Resources.Load): never active in the scene

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool active)
        {
            this.name = name;
            this.active = active;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            Engine.Register(this);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                var p = tr.parent;
                return p == null ? !asset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy != was) Engine.Propagate(this, !was);
        }

        // Unity 4 shortcuts
        public Camera camera => GetComponent<Camera>();
        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();

        // ---- components ----
        internal Component AddComponentRaw(Type t)
        {
            if (!Addable(t) || t == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add " + t);
                return null;
            }
            var c = (Component)RuntimeHelpers.GetUninitializedObject(t);
            c.go = this;
            components.Add(c);
            Engine.Track(c);
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
            return c;
        }
        internal static bool Addable(Type t)
            => t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
               && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        public Component AddComponent(Type t)
        {
            var c = AddComponentRaw(t);
            if (c != null) Engine.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component FindComponent(Type t)
        {
            foreach (var c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }
        // placeholders add what they lack; objects the game made return null
        public Component GetComponent(Type t)
        {
            if (t == null) return null;
            var c = FindComponent(t);
            // On a placeholder, a lookup that finds nothing adds a filled component of any addable
            // type. So this can return an object where Unity would give null. Objects the game
            // made still return null, as in Unity.
            if (c == null && placeholder && Addable(t)) c = Engine.AddFilled(this, t);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>() => Collect(typeof(T), false, true).ConvertAll(c => (T)(object)c).ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect(typeof(T), true, includeInactive).ConvertAll(c => (T)(object)c).ToArray();

        List<Component> Collect(Type t, bool children, bool includeInactive, List<Component> list = null)
        {
            list ??= new List<Component>();
            if (!includeInactive && !activeInHierarchy) return list;
            foreach (var c in components) if (!c.destroyed && t.IsInstanceOfType(c)) list.Add(c);
            if (children)
                for (int i = 0; i < tr.childCount; i++) tr.GetChild(i).gameObject.Collect(t, true, includeInactive, list);
            return list;
        }

        // ---- messages (to every MonoBehaviour on the object, private methods too; not to inactive objects) ----
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        internal bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed && Engine.CallMessage(mb, methodName, value)) any = true;
            return any;
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            string path = rooted ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == path && (!rooted || go.tr.parent == null)) return go;
                }
                else if (go.name == first && (!rooted || go.tr.parent == null))
                {
                    var t = go.tr.FindPath(path.Substring(slash + 1), go.placeholder);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws an
            // exception for an undefined tag.
            foreach (var go in Engine.AllObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }
}
