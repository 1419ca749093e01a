// Stand-in for the Unity engine (UnityEngine): Object (identity, "destroyed equals null", Instantiate, Destroy, Find).
// Written from the game's callers.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NGUI")]
[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("GameRanking.Tests")]

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value ?? ""; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool an = IsNull(a), bn = IsNull(b);
            return an && bn && (ReferenceEquals(a, null) || ReferenceEquals(b, null));
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // Copy for Instantiate of a non-GameObject asset (materials, textures, ...).
        internal virtual Object CloneAsset() { var c = (Object)MemberwiseClone(); c.id = ++nextId; return c; }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) => Destroy(obj, 0f);
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // The allowDestroyingAssets argument is ignored, so assets are destroyed without it.
            // Unity refuses to destroy an asset unless that argument is true.
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in Engine.FindActive(type, true)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindActive(typeof(T), false).ConvertAll(o => (T)o).ToArray();
    }

    // Instantiate: clones a GameObject hierarchy (or the one a component is on) with the components' serialized
    // fields; references into the cloned hierarchy point at the clones.
    static class Cloner
    {
        public static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var a = original.CloneAsset();
                a.name = original.name + "(Clone)";
                return a;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            using (Engine.SuspendAwake())
            {
                clone = CopyTree(srcGo, null, map);
                clone.name = srcGo.name + "(Clone)";
                foreach (var kv in map)
                    if (kv.Key is Component sc && !(sc is Transform)) Engine.CopyFields(sc, kv.Value, map);
                foreach (var kv in map)
                    if (kv.Value is Behaviour b) Engine.Added(b);
                if (pos.HasValue) clone.transform.position = pos.Value;
                if (rot.HasValue) clone.transform.rotation = rot.Value;
            }
            return original is GameObject ? clone : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.activeSelf);
            go.tag = src.tag; go.layer = src.layer; go.placeholder = src.placeholder;
            map[src] = go;
            var st = src.transform; var t = go.transform;
            map[st] = t;
            if (parent != null) t.SetParentRaw(parent);
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponentRaw(c.GetType());
            for (int i = 0; i < st.childCount; i++) CopyTree(st.GetChild(i).gameObject, t, map);
            return go;
        }
    }
}
