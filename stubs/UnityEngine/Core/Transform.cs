// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy; local and world position, rotation and scale).
// Written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        Transform par;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform() { }

        // ---- hierarchy ----
        public Transform parent { get => par; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == par) return;
            for (var q = p; q != null; q = q.par) if (q == this) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = par != null ? par.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (go.activeInHierarchy != was) Engine.Propagate(go, !was);
        }
        internal void SetParentRaw(Transform p)
        {
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
        }
        static float Div(float a, float b) => b == 0f ? a : a / b;

        public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount => children.Count;
        /// <summary>
        /// Unity throws for an index out of range. Here, when go.placeholder is set, a non-negative
        /// index past the end first adds placeholder children named Child1, Child2 and so on until
        /// the index exists. For example, 1 child and index 2 adds Child1 and Child2. Other objects
        /// still throw from the list.
        /// </summary>
        public Transform GetChild(int index)
        {
            if (index >= children.Count && index >= 0 && go.placeholder)
                while (children.Count <= index) Engine.MakePlaceholder("Child" + children.Count, this);
            return children[index];
        }
        /// <summary>
        /// Unity's Find gives null for a missing name. Here, when go.placeholder is set, each
        /// missing path segment is made as a placeholder child instead, and empty segments between
        /// slashes are skipped.
        /// </summary>
        public Transform Find(string name) => FindPath(name, go.placeholder);
        public Transform FindChild(string name) => Find(name);
        internal Transform FindPath(string path, bool make)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.go.name == part) { next = c; break; }
                if (next == null && make) next = Engine.MakePlaceholder(part, t).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // ---- world space ----
        public Vector3 position
        {
            get => par == null ? localPosition : par.TransformPoint(localPosition);
            set => localPosition = par == null ? value : par.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => par == null ? localRotation : par.rotation * localRotation;
            set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Each axis is the product of the ancestors' local scales, ignoring rotation; Unity
        /// derives lossyScale from the world matrix, so under a rotated, non-uniformly scaled
        /// parent it gives a different result.
        /// </summary>
        public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return par == null ? v : par.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (par != null) p = par.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 v) => Translate(v, Space.Self);
        public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : TransformDirection(v);

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }
}
