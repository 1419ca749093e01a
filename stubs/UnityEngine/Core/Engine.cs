// Stand-in for the Unity engine (UnityEngine): the player loop, scene loading and the host's handle on them.
// Not Unity API: Engine is how the console host and the tests drive the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // ---------------- host-facing ----------------
        public static float FrameTime = 1f / 30f;             // simulated seconds per frame (before timeScale)
        public static bool QuitRequested { get; internal set; } // set by Application.Quit
        public static int ExceptionCount { get; private set; }  // exceptions the player loop caught and logged
        public static Action<LogType, string> LogHandler;      // null: Debug.Log* print to the console

        public static void RegisterScene(string name, Action builder)
        {
            if (!sceneNames.Contains(name)) sceneNames.Add(name);
            scenes[name] = builder;
        }
        public static void LoadFirstScene() => LoadLevel(sceneNames[0]);
        public static void LoadLevel(string name) => DoLoad(name);

        public static void Step()
        {
            Time.BeginFrame(FrameTime);
            Input.BeginFrame();
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time && Time.fixedDeltaTime > 0f)
            {
                Time.BeginFixed();
                fixedCount++;
                // Each fixed step here only broadcasts FixedUpdate and resumes WaitForFixedUpdate
                // coroutines. Unity's fixed step also advances physics and sends the OnCollision
                // and OnTrigger messages, and none of that happens in this stub.
                Broadcast("FixedUpdate");
                ResumeCoroutines(Phase.Fixed);
                Time.EndFixed();
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            ResumeCoroutines(Phase.Update);
            Broadcast("LateUpdate");
            GUI.drawn.Clear();
            // OnGUI runs once per frame here, so GUI.drawn holds a single pass. Unity calls OnGUI
            // at least twice a frame, for a Layout and a Repaint event, and again for each input
            // event.
            Broadcast("OnGUI");
            ResumeCoroutines(Phase.EndOfFrame);
            RunDestroys();
            RunSceneLoads();
            // Quitting here only sends OnApplicationQuit, once, to awoken behaviours on active
            // objects. No object is destroyed and no OnDisable or OnDestroy follows, as they would
            // in Unity, and Step still runs frames if called again; only Run stops on
            // QuitRequested.
            if (QuitRequested && !quitSent) { quitSent = true; Broadcast("OnApplicationQuit", true); }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }
        public static void Run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds - FrameTime * 0.5f;
            while (Time.realtimeSinceStartup < end && !QuitRequested) Step();
        }

        public static string[] GuiLabels() => GUI.drawn.ToArray();   // what the last frame's OnGUI drew
        public static void SetDataPath(string folder) => Application.persistentDataPath = folder;
        public static void PressKey(KeyCode key) => Input.Queue(key, true);
        public static void ReleaseKey(KeyCode key) => Input.Queue(key, false);
        public static void PressMouse(int button) => Input.Queue(KeyCode.Mouse0 + button, true);
        public static void ReleaseMouse(int button) => Input.Queue(KeyCode.Mouse0 + button, false);
        public static void SetMousePosition(Vector3 screenPosition) => Input.mousePosition = screenPosition;

        // Blank placeholders for the serialized fields of c that a scene builder left null (missing scene art):
        // GameObject/Transform/Component fields get a blank object named after the field under c's object,
        // AnimationClip fields a blank clip, [Serializable] class fields a new instance, array/list fields an
        // empty one, strings "", the empty slots of a sized array the same; a component field holding a
        // component made with "new" (no object) counts as empty.
        public static void Fill(Component c)
        {
            using (SuspendAwake()) FillFields(c, c.transform, 0);
        }

        // Destroys every object and clears all engine state (tests run several games in one process).
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            pending.Clear(); scenes.Clear(); sceneNames.Clear(); asyncOps.Clear();
            suspend = 0; fixedCount = 0; pendingLoad = null; quitSent = false;
            QuitRequested = false; ExceptionCount = 0; FrameTime = 1f / 30f; LogHandler = null;
            Time.Reset(); Input.Reset(); Application.Reset(); Random.Reset(); GUI.drawn.Clear();
            OnReset?.Invoke();
        }

        // A blank scene object standing for art this project lacks: GetChild/Find/GetComponent make what it lacks.
        public static GameObject CreateBlank(string name, Transform parent = null) => MakePlaceholder(name, parent);

        // The scene's root objects, active or not (for listing what is shown).
        public static GameObject[] RootObjects()
            => objects.FindAll(g => !g.destroyed && !g.asset && g.transform.parent == null).ToArray();

        // ---------------- internal hooks (periphery, NGUI) ----------------
        internal static event Action OnReset;   // static state elsewhere in the stand-ins clears itself here

        // A blank placeholder object: missing children/components are made on demand. With parent == null it is a
        // prefab asset (never active in the scene; Instantiate makes live copies).
        internal static GameObject CreatePlaceholder(string name) => MakePlaceholder(name, null, true);
        internal static GameObject MakePlaceholder(string name, Transform parent, bool asset = false)
        {
            var g = new GameObject(name) { placeholder = true, asset = asset };
            if (parent != null) { g.transform.SetParentRaw(parent); g.layer = parent.gameObject.layer; }
            return g;
        }

        // ---------------- registry ----------------
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static void Register(GameObject go) => objects.Add(go);
        internal static List<GameObject> AllObjects() => objects;
        internal static void Track(Component c) { if (c is Behaviour b) behaviours.Add(b); }

        internal static List<Object> FindActive(Type t, bool first)
        {
            var list = new List<Object>();
            foreach (var go in objects)
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) list.Add(go);
                else foreach (var c in go.components) if (!c.destroyed && t.IsInstanceOfType(c)) list.Add(c);
                if (first && list.Count > 0) break;
            }
            return list;
        }

        // ---------------- lifecycle ----------------
        static int suspend;
        static readonly List<Behaviour> pending = new List<Behaviour>();
        // Awake/OnEnable wait until the outermost scope ends (scene build, Instantiate, Fill), as Unity's loader
        // sets every field before the first Awake.
        internal static IDisposable SuspendAwake() { suspend++; return new Resume(); }
        sealed class Resume : IDisposable
        {
            public void Dispose()
            {
                if (--suspend > 0) return;
                while (pending.Count > 0)
                {
                    var list = pending.ToArray();
                    pending.Clear();
                    foreach (var b in list) Wake(b);
                }
            }
        }

        internal static void Added(Component c)
        {
            if (!(c is Behaviour b)) return;
            // While a SuspendAwake scope is open the behaviour only joins pending, so AddComponent
            // returns before Awake and OnEnable have run. Unity's AddComponent runs Awake, and
            // OnEnable on an active, enabled component, before it returns.
            if (suspend > 0) pending.Add(b); else Wake(b);
        }
        internal static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed || !b.go.activeInHierarchy) return;
            }
            if (b.enabled && !b.enableCalled)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
        }
        internal static void Sleep(Behaviour b, bool stopCoroutines)
        {
            if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
            if (stopCoroutines && b is MonoBehaviour m) StopCoroutines(m, c => true);
        }
        // go's activeInHierarchy changed
        internal static void Propagate(GameObject go, bool activating)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b)
                {
                    if (!activating) Sleep(b, true);
                    else if (suspend > 0) pending.Add(b);
                    else Wake(b);
                }
            var t = go.transform;
            foreach (Transform child in t)
                if (child.gameObject.activeSelf && child.parent == t && !child.destroyed) Propagate(child.gameObject, activating);
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in behaviours.ToArray())
                {
                    if (b.started || !b.enableCalled || b.destroyed) continue;
                    b.started = any = true;
                    if (Call(b, "Start") is IEnumerator e && b is MonoBehaviour m) StartCoroutine(m, e, "Start");
                }
            }
        }
        static void Broadcast(string method, bool all = false)
        {
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && (all ? b.awoken && b.go.activeInHierarchy : b.started && b.enableCalled)) Call(b, method);
        }

        // ---------------- reflection calls ----------------
        static readonly Dictionary<(Type, string), MethodInfo> lifecycle = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static object Call(Behaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!lifecycle.TryGetValue(key, out var m))
                lifecycle[key] = m = FindMethod(b.GetType(), name, args.Length == 1 ? args[0] : null, args.Length == 1);
            return m == null ? null : Invoke(m, b, m.GetParameters().Length == 0 ? null : args);
        }
        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionCount++; Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { ExceptionCount++; Debug.LogException(e); }
            return null;
        }
        // A method of t (or a base) by name: with one parameter that fits value if wanted, else without parameters.
        internal static MethodInfo FindMethod(Type t, string name, object value, bool wantArg = true)
        {
            MethodInfo none = null, one = null, widened = null;
            for (var x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                foreach (var m in x.GetMethods(Inst))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) none ??= m;
                    else if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one ??= m;
                    else if (ps.Length == 1 && (value is int || value is short || value is byte)
                        && (ps[0].ParameterType == typeof(long) || ps[0].ParameterType == typeof(float) || ps[0].ParameterType == typeof(double))) widened ??= m;
                }
            one ??= widened;   // a whole number widens as Invoke converts it (an int for a float)
            return wantArg && (value != null || none == null) ? one ?? none : none ?? one;
        }
        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            var m = FindMethod(mb.GetType(), name, value);
            if (m == null) return false;
            Invoke(m, mb, m.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        // ---------------- coroutines ----------------
        enum Phase { Update, Fixed, EndOfFrame }
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int fixedCount;

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine, methodName = name };
            coroutines.Add(c);
            Advance(c, null);
            return c;
        }
        static void Advance(Coroutine c, Phase? phase)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { ExceptionCount++; Debug.LogException(e); more = false; }
            if (c.done) return;
            if (!more || c.owner.destroyed) { Finish(c); return; }
            object y = c.routine.Current;
            c.wait = y;
            c.readyFrame = Time.frameCount + 1;
            switch (y)
            {
                case WaitForSeconds w: c.resumeAt = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: if (phase != Phase.EndOfFrame) c.readyFrame = Time.frameCount; break;
                case WaitForFixedUpdate _: c.readyFrame = fixedCount + 1; break;
                case IEnumerator e:
                    var child = StartCoroutine(c.owner, e, null);
                    c.wait = child != null && !child.done ? child : null;
                    if (c.wait != null) child.parent = c;
                    break;
                case Coroutine sub:
                    if (sub.done) c.wait = null; else sub.parent = c;
                    break;
            }
        }
        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            var p = c.parent;
            if (p != null && !p.done && p.wait == c)
            {
                if (p.owner.destroyed) Finish(p);
                else Advance(p, null);
            }
        }
        static void ResumeCoroutines(Phase phase)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { Finish(c); continue; }
                bool ready = c.wait switch
                {
                    WaitForEndOfFrame _ => phase == Phase.EndOfFrame && Time.frameCount >= c.readyFrame,
                    WaitForFixedUpdate _ => phase == Phase.Fixed && fixedCount >= c.readyFrame,
                    Coroutine _ => false,
                    _ when phase != Phase.Update || Time.frameCount < c.readyFrame => false,
                    WaitForSeconds _ => Time.time >= c.resumeAt,
                    AsyncOperation op => op.isDone,
                    _ => true
                };
                if (ready) Advance(c, phase);
            }
        }
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == (object)mb && !c.done && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        // ---------------- Invoke ----------------
        sealed class Pending { public MonoBehaviour owner; public string name; public float due, rate; public bool dead; }
        static readonly List<Pending> invokes = new List<Pending>();
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
            => invokes.Add(new Pending { owner = mb, name = name, due = Time.time + time, rate = rate });
        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            foreach (var p in invokes) if (p.owner == (object)mb && (name == null || p.name == name)) p.dead = true;
        }
        static void RunInvokes()
        {
            foreach (var p in invokes.ToArray())
            {
                if (p.dead || p.owner.destroyed) { p.dead = true; continue; }
                if (Time.time < p.due) continue;
                if (p.rate > 0f) p.due += p.rate; else p.dead = true;
                var m = FindMethod(p.owner.GetType(), p.name, null, false);
                if (m != null) Invoke(m, p.owner, null);
                else Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.name + " couldn't be called.");
            }
            invokes.RemoveAll(p => p.dead);
        }

        // ---------------- Destroy ----------------
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.time + t));
        static void RunDestroys()
        {
            for (int pass = 0; pass < 8 && destroyQueue.Count > 0; pass++)
            {
                var due = destroyQueue.FindAll(d => d.due <= Time.time);
                if (due.Count == 0) break;
                destroyQueue.RemoveAll(d => d.due <= Time.time);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            switch (o)
            {
                case GameObject g:
                    if (g.activeInHierarchy) Propagate(g, false);
                    EndTree(g);
                    g.transform.SetParentRaw(null);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is Behaviour b) { Sleep(b, true); if (b.awoken) Call(b, "OnDestroy"); }
                    End(c);
                    c.go.components.Remove(c);
                    break;
                default:
                    o.destroyed = true;
                    break;
            }
        }
        static void EndTree(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is Behaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
            foreach (var c in g.components) End(c);
            g.destroyed = true;
            foreach (Transform child in g.transform) if (!child.gameObject.destroyed) EndTree(child.gameObject);
        }
        static void End(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m) { StopCoroutines(m, x => true); CancelInvokes(m, null); }
        }

        // ---------------- scenes ----------------
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneNames = new List<string>();
        static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static string pendingLoad;
        static bool quitSent;

        // Application.LoadLevel: the switch happens at the end of the current (or next) frame
        internal static void RequestLoad(string name) => pendingLoad = name;
        internal static AsyncOperation RequestLoadAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            asyncOps.Add(op);
            return op;
        }
        static void RunSceneLoads()
        {
            foreach (var op in asyncOps.ToArray())
            {
                if (!op.allowSceneActivation) { op.progress = 0.9f; continue; }
                asyncOps.Remove(op);
                DoLoad(op.scene);
                op.progress = 1f; op.isDone = true;
            }
            if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; DoLoad(n); }
        }
        static void DoLoad(string name)
        {
            if (name == null || !scenes.TryGetValue(name, out var builder))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.asset) DestroyNow(go);
            objects.RemoveAll(o => o.destroyed);
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneNames.IndexOf(name);
            using (SuspendAwake())
            {
                try { builder?.Invoke(); }
                catch (Exception e) { ExceptionCount++; Debug.LogException(e); }
            }
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.awoken && b.go.activeInHierarchy && b is MonoBehaviour) Call(b, "OnLevelWasLoaded", Application.loadedLevel);
        }

        // ---------------- serialized fields: placeholders and Instantiate copies ----------------
        static readonly Dictionary<(Type, bool), List<FieldInfo>> fieldCache = new Dictionary<(Type, bool), List<FieldInfo>>();
        // Unity's rule: public or [SerializeField], not static/readonly/[NonSerialized]. all: any visibility (the
        // stand-ins' own components keep their state in private fields).
        internal static List<FieldInfo> SerializedFields(Type t, bool all)
        {
            if (fieldCache.TryGetValue((t, all), out var list)) return list;
            list = new List<FieldInfo>();
            for (var x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != typeof(object); x = x.BaseType)
                foreach (var f in x.GetFields(Inst))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (all || f.IsPublic || HasSerializeField(f)) list.Add(f);
                }
            return fieldCache[(t, all)] = list;
        }
        static bool HasSerializeField(FieldInfo f)
        {
            foreach (var a in f.GetCustomAttributes(true)) if (a.GetType().Name == "SerializeField") return true;
            return false;
        }
        static bool StandIn(Type t) => t.Assembly == typeof(Engine).Assembly || t.Assembly.GetName().Name == "NGUI";
        static bool PlainSerializable(Type t)
            => t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
               && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t != typeof(string);
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // Object references are made three levels deep; strings, arrays and lists at every level. An instance
        // the code already made gets its fields filled too, as the loader sets them from the scene data.
        static void FillFields(object target, Transform under, int depth)
        {
            foreach (var f in SerializedFields(target.GetType(), false))
            {
                var ft = f.FieldType;
                var old = f.GetValue(target);
                if (old != null && !(old is Component oc && oc.go == null))   // a "new Weapon()" initializer is no scene object
                {
                    if (depth < 4 && !(old is Object) && PlainSerializable(old.GetType())) FillFields(old, under, depth + 1);
                    else if (old is IList items && depth <= 2) FillItems(items, f.Name, under, depth);
                    continue;
                }
                object v = null;
                if (ft == typeof(string)) v = "";
                else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                else if (IsList(ft)) v = Activator.CreateInstance(ft);
                else if (ft == typeof(AnimationClip)) v = new AnimationClip { name = f.Name };   // a blank clip asset
                else if (depth > 2) { }
                else if (ft == typeof(GameObject)) v = MakePlaceholder(f.Name, under);
                else if (ft == typeof(Transform)) v = MakePlaceholder(f.Name, under).transform;
                else if (GameObject.Addable(ft))
                {
                    var c = MakePlaceholder(f.Name, under).AddComponent(ft);
                    if (c != null) FillFields(c, c.transform, depth + 1);
                    v = c;
                }
                else if (PlainSerializable(ft))
                {
                    try { v = Activator.CreateInstance(ft, true); } catch (MissingMethodException) { }
                    if (v != null) FillFields(v, under, depth + 1);
                }
                if (v != null) f.SetValue(target, v);
            }
        }

        // The slots of a sized array or list ("new Transform[3]"): an empty one gets a blank object named after the
        // field (or "", or a new [Serializable] instance), and the loader fills each [Serializable] item's fields.
        static void FillItems(IList items, string name, Transform under, int depth)
        {
            var et = items.GetType().IsArray ? items.GetType().GetElementType() : items.GetType().GetGenericArguments()[0];
            for (int i = 0; i < items.Count; i++)
            {
                object item = items[i];
                if (item == null)
                {
                    if (et == typeof(string)) item = "";
                    else if (et == typeof(GameObject)) item = MakePlaceholder(name + i, under);
                    else if (et == typeof(Transform)) item = MakePlaceholder(name + i, under).transform;
                    else if (GameObject.Addable(et))
                    {
                        var c = MakePlaceholder(name + i, under).AddComponent(et);
                        if (c != null) FillFields(c, c.transform, 2);
                        item = c;
                    }
                    else if (PlainSerializable(et))
                        try { item = Activator.CreateInstance(et, true); } catch (MissingMethodException) { }
                    if (item != null) items[i] = item;
                }
                if (item != null && !(item is Object) && PlainSerializable(item.GetType())) FillFields(item, under, depth + 1);
            }
        }

        // A component a placeholder makes on demand, filled like a scene's before it wakes.
        internal static Component AddFilled(GameObject go, Type t)
        {
            // The scope holds Awake back until FillFields has set the blank fields, or longer if
            // an outer scope is open, unlike Unity, whose AddComponent wakes the component at
            // once.
            using (SuspendAwake())
            {
                var c = go.AddComponent(t);
                if (c != null) FillFields(c, c.transform, 1);
                return c;
            }
        }

        static readonly object NoCopy = new object();
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            if (src is Behaviour sb) ((Behaviour)dst).CopyEnabled(sb);
            foreach (var f in SerializedFields(src.GetType(), StandIn(src.GetType())))
            {
                var v = CopyValue(f.GetValue(src), map, depth);
                if (v != NoCopy) f.SetValue(dst, v);
            }
        }
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case ValueType _: return v;
                case Delegate _: return NoCopy;
                case Array a:
                    if (a.Rank != 1) return NoCopy;
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth); na.SetValue(e == NoCopy ? null : e, i); }
                    return na;
                case IList l when IsList(v.GetType()):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) { var e = CopyValue(x, map, depth); nl.Add(e == NoCopy ? null : e); }
                    return nl;
            }
            var t = v.GetType();
            if (!PlainSerializable(t) || depth > 7) return NoCopy;
            object n;
            try { n = Activator.CreateInstance(t, true); } catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            foreach (var f in SerializedFields(t, StandIn(t)))
            {
                var e = CopyValue(f.GetValue(v), map, depth + 1);
                if (e != NoCopy) f.SetValue(n, e);
            }
            return n;
        }
    }
}
