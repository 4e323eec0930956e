// Stand-in for the Unity player loop (Unity engine): EngineHost is the host's API (not Unity's); Engine holds the scene, the life cycle, coroutines, invokes, destroy queue and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the engine (what Unity's player does in a real build).
    /// Frame order: time advances, input edges latch, Start (first frame a behaviour runs), FixedUpdate, Update, Invoke,
    /// coroutines, OnFrame event (for library stand-ins that tick: FairyGUI, DOTween...), LateUpdate,
    /// WaitForEndOfFrame coroutines, queued Destroy, pending Application.LoadLevel.
    /// </summary>
    public static class EngineHost
    {
        private static string s_PersistentDataPath;

        /// <summary>Builds the objects of the scene with the given name (called by LoadLevel at the end of a frame).</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Raised once per frame after Update and coroutines, before LateUpdate.</summary>
        public static event Action OnFrame;

        /// <summary>Folder Resources.Load reads from.</summary>
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Application.persistentDataPath (PlayerPrefs file, device id); default a temp folder.</summary>
        public static string PersistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Simulated length of one frame, seconds (unscaled).</summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>WWW requests still running (real HTTP).</summary>
        public static int PendingWww { get { return WWW.s_Pending; } }

        public static void SetMousePosition(float x, float y) { Input.s_MousePosition = new Vector3(x, y, 0f); }
        public static void SetMouseButton(int button, bool down) { Input.SetButton((int)KeyCode.Mouse0 + button, down); }
        public static void SetKey(KeyCode key, bool down) { Input.SetButton((int)key, down); }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            Engine.RunFrame();
            OnFrameRaise();
            Engine.RunLateAndEnd();
        }

        private static void OnFrameRaise()
        {
            try { OnFrame?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    internal sealed class LifeCycle
    {
        public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy;
    }

    internal sealed class InvokeEntry
    {
        public MonoBehaviour Owner;
        public string Method;
        public float Time;
        public float Repeat;
        public bool Cancelled;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Type, LifeCycle> s_LifeCycles = new Dictionary<Type, LifeCycle>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        internal static string s_PendingScene;
        internal static AsyncOperation s_PendingOp;
        private static int s_Phase; // 0 start/update, 1 fixed, 2 coroutines, 3 end of frame

        // ---------------- registry ----------------
        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static List<GameObject> Roots()
        {
            var list = new List<GameObject>();
            foreach (var go in s_Objects) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) list.Add(go);
            return list;
        }

        internal static int RootIndex(GameObject go) { return Roots().IndexOf(go); }

        /// <summary>Active scene objects, depth first from the roots in creation order.</summary>
        internal static IEnumerable<GameObject> AllActive()
        {
            var stack = new Stack<Transform>();
            var roots = Roots();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].m_Transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                var go = t.m_GameObject;
                if (go.m_Destroyed || !go.m_ActiveSelf) continue;
                yield return go;
                for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
            }
        }

        internal static List<Object> FindObjects(Type type, bool includeInactive)
        {
            var result = new List<Object>();
            foreach (var go in includeInactive ? s_Objects.ToArray() : new List<GameObject>(AllActive()).ToArray())
            {
                if (go.m_Destroyed) continue;
                if (type.IsInstanceOfType(go)) { result.Add(go); continue; }
                foreach (var c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (var go in AllActive()) if (go.name == name) return go;
                return null;
            }
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
            IEnumerable<GameObject> starts = rootOnly ? (IEnumerable<GameObject>)Roots() : AllActive();
            foreach (var go in starts)
            {
                if (!go.m_ActiveSelf || go.name != parts[0]) continue;
                Transform t = parts.Length > 1 ? go.m_Transform.Find(parts[1]) : go.m_Transform;
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }

        internal static void CollectInChildren(GameObject root, Type type, bool includeInactive, List<Component> list, bool firstOnly)
        {
            var stack = new Stack<Transform>();
            stack.Push(root.m_Transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                var go = t.m_GameObject;
                if (go.m_Destroyed) continue;
                if (!includeInactive && !go.ActiveChain) continue;
                foreach (var c in go.m_Components)
                {
                    if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
                    list.Add(c);
                    if (firstOnly) return;
                }
                for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
            }
        }

        // ---------------- life cycle ----------------
        internal static LifeCycle GetLifeCycle(Type t)
        {
            if (!s_LifeCycles.TryGetValue(t, out var lc))
            {
                lc = new LifeCycle
                {
                    Awake = FindLife(t, "Awake"), Start = FindLife(t, "Start"), Update = FindLife(t, "Update"),
                    LateUpdate = FindLife(t, "LateUpdate"), FixedUpdate = FindLife(t, "FixedUpdate"),
                    OnEnable = FindLife(t, "OnEnable"), OnDisable = FindLife(t, "OnDisable"), OnDestroy = FindLife(t, "OnDestroy")
                };
                s_LifeCycles[t] = lc;
            }
            return lc;
        }

        private static MethodInfo FindLife(Type t, string name)
        {
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                var m = k.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null && !m.IsAbstract && !m.ContainsGenericParameters) return m;
            }
            return null;
        }

        /// <summary>Finds an instance method by name; paramCount -1 = any (0-parameter form preferred).</summary>
        internal static MethodInfo FindMethod(Type t, string name, int paramCount)
        {
            string key = t.AssemblyQualifiedName + "|" + name + "|" + paramCount;
            if (s_Methods.TryGetValue(key, out var found)) return found;
            MethodInfo best = null;
            for (Type k = t; k != null && best == null; k = k.BaseType)
            {
                foreach (var m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.ContainsGenericParameters) continue;
                    int n = m.GetParameters().Length;
                    if (n > 1) continue;
                    if (paramCount >= 0 && n != paramCount) continue;
                    if (best == null || n < best.GetParameters().Length) best = m;
                }
            }
            s_Methods[key] = best;
            return best;
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls a 0-parameter instance method by name if the type has one (ScriptableObject Awake/OnEnable).</summary>
        internal static void CallOptional(object target, string name)
        {
            for (Type k = target.GetType(); k != null && k != typeof(Object); k = k.BaseType)
            {
                var m = k.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(target, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                return;
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            var go = c.m_GameObject;
            if (!go.m_InScene || !(c is MonoBehaviour mb)) return;
            s_Behaviours.Add(mb);
            if (!go.activeInHierarchy) return;
            mb.m_Awoken = true;
            Call(mb, GetLifeCycle(mb.GetType()).Awake);
            if (mb.m_Enabled && !mb.m_Destroyed && go.activeInHierarchy) Call(mb, GetLifeCycle(mb.GetType()).OnEnable);
        }

        internal static void OnEnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour mb) || !mb.m_Awoken || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            var lc = GetLifeCycle(mb.GetType());
            Call(mb, enabled ? lc.OnEnable : lc.OnDisable);
        }

        /// <summary>go's activeInHierarchy changed to nowActive: Awake/OnEnable or OnDisable (and stop coroutines) down the tree.</summary>
        internal static void PropagateActive(GameObject go, bool nowActive)
        {
            if (!go.m_InScene || go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                if (go.activeInHierarchy != nowActive) return;
                var lc = GetLifeCycle(mb.GetType());
                if (nowActive)
                {
                    if (!mb.m_Awoken)
                    {
                        mb.m_Awoken = true;
                        Call(mb, lc.Awake);
                    }
                    if (mb.m_Enabled && !mb.m_Destroyed && go.activeInHierarchy) Call(mb, lc.OnEnable);
                }
                else
                {
                    if (mb.m_Awoken && mb.m_Enabled) Call(mb, lc.OnDisable);
                    StopCoroutines(mb, x => true);
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf && ReferenceEquals(child.m_Parent, go.m_Transform)) PropagateActive(child.m_GameObject, nowActive);
            }
        }

        private static bool Runnable(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
        }

        // ---------------- frame ----------------
        internal static void RunFrame()
        {
            s_Phase = 0;
            var list = s_Behaviours.ToArray();
            foreach (var mb in list)
            {
                if (mb.m_Started || !Runnable(mb)) continue;
                mb.m_Started = true;
                var r = Call(mb, GetLifeCycle(mb.GetType()).Start);
                if (r is IEnumerator e && Runnable(mb)) StartCoroutine(mb, e, null);
            }
            s_Phase = 1;
            foreach (var mb in list)
            {
                var m = GetLifeCycle(mb.GetType()).FixedUpdate;
                if (m != null && mb.m_Started && Runnable(mb)) Call(mb, m);
            }
            RunCoroutines(1);
            s_Phase = 0;
            foreach (var mb in list)
            {
                var m = GetLifeCycle(mb.GetType()).Update;
                if (m != null && mb.m_Started && Runnable(mb)) Call(mb, m);
            }
            RunInvokes();
            s_Phase = 2;
            RunCoroutines(2);
            s_Phase = 0;
        }

        internal static void RunLateAndEnd()
        {
            s_Phase = 0;
            foreach (var mb in s_Behaviours.ToArray())
            {
                var m = GetLifeCycle(mb.GetType()).LateUpdate;
                if (m != null && mb.m_Started && Runnable(mb)) Call(mb, m);
            }
            s_Phase = 3;
            RunCoroutines(3);
            ProcessDestroyQueue();
            if (s_PendingScene != null) LoadSceneNow();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Invokes.RemoveAll(i => i.Cancelled);
            s_Phase = 0;
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in s_Coroutines) if (c.m_Owner == owner && !c.m_Done && match(c)) c.m_Done = true;
        }

        private static void Step(Coroutine c)
        {
            while (!c.m_Done && c.m_Stack.Count > 0)
            {
                var e = c.m_Stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    c.m_Done = true;
                    break;
                }
                if (c.m_Done) break;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                object cur = e.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction))
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                c.m_Wait = cur;
                c.m_YieldStamp = Time.frameCount * 4 + s_Phase;
                if (cur is WaitForSeconds w) c.m_ResumeTime = Time.time + w.m_Seconds;
                return;
            }
            c.m_Done = true;
        }

        private static void RunCoroutines(int phase)
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                var owner = c.m_Owner;
                if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
                {
                    c.m_Done = true;
                    continue;
                }
                if (!Ready(c, phase)) continue;
                Step(c);
            }
        }

        private static bool Ready(Coroutine c, int phase)
        {
            int now = Time.frameCount * 4 + phase;
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return phase == 3 && c.m_YieldStamp < now;
            if (w is WaitForFixedUpdate) return phase == 1 && c.m_YieldStamp < now;
            if (phase != 2 || c.m_YieldStamp / 4 >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= c.m_ResumeTime - 1e-5f;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is Coroutine other) return other.m_Done;
            return true;
        }

        // ---------------- invoke ----------------
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = mb, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (var i in s_Invokes) if (i.Owner == mb && (method == null || i.Method == method)) i.Cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            foreach (var i in s_Invokes) if (!i.Cancelled && i.Owner == mb && (method == null || i.Method == method)) return true;
            return false;
        }

        private static void RunInvokes()
        {
            foreach (var i in s_Invokes.ToArray())
            {
                if (i.Cancelled) continue;
                if (i.Owner.m_Destroyed) { i.Cancelled = true; continue; }
                if (Time.time < i.Time - 1e-5f || !i.Owner.m_GameObject.activeInHierarchy) continue;
                if (i.Repeat > 0f) i.Time += i.Repeat;
                else i.Cancelled = true;
                var m = FindMethod(i.Owner.GetType(), i.Method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
                else Call(i.Owner, m);
            }
        }

        // ---------------- messages ----------------
        internal static bool SendMessageTo(GameObject go, string method, object value)
        {
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                var m = FindMethod(mb.GetType(), method, value != null ? 1 : -1) ?? FindMethod(mb.GetType(), method, -1);
                if (m == null) continue;
                any = true;
                Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            return any;
        }

        // ---------------- destruction ----------------
        internal static void QueueDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, t)));
        }

        private static void ProcessDestroyQueue()
        {
            if (s_DestroyQueue.Count == 0) return;
            var due = new List<Object>();
            for (int i = 0; i < s_DestroyQueue.Count; i++)
            {
                if (s_DestroyQueue[i].Value <= Time.time + 1e-5f)
                {
                    due.Add(s_DestroyQueue[i].Key);
                    s_DestroyQueue.RemoveAt(i--);
                }
            }
            foreach (var o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) DisableTree(go);
                DestroyTree(go);
                var t = go.m_Transform;
                t.m_Parent?.m_Children.Remove(t);
                t.m_Parent = null;
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.m_Awoken)
                {
                    var lc = GetLifeCycle(mb.GetType());
                    if (mb.m_Enabled && mb.m_GameObject.activeInHierarchy) Call(mb, lc.OnDisable);
                    Call(mb, lc.OnDestroy);
                    StopCoroutines(mb, x => true);
                }
                c.m_GameObject?.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DisableTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled) Call(mb, GetLifeCycle(mb.GetType()).OnDisable);
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf && !child.m_GameObject.m_Destroyed) DisableTree(child.m_GameObject);
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken)
                {
                    Call(mb, GetLifeCycle(mb.GetType()).OnDestroy);
                    StopCoroutines(mb, x => true);
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            foreach (var c in go.m_Components) c.m_Destroyed = true;
            go.m_Destroyed = true;
            if (go.m_InScene) s_Objects.Remove(go);
        }

        // ---------------- scenes ----------------
        private static void LoadSceneNow()
        {
            string name = s_PendingScene;
            var op = s_PendingOp;
            s_PendingScene = null;
            s_PendingOp = null;
            foreach (var root in Roots())
                if (!root.m_DontDestroy && !root.m_Destroyed) DestroyNow(root);
            Application.s_LoadedLevelName = name;
            Application.s_LoadedLevel++;
            Time.s_LevelLoadTime = Time.time;
            if (EngineHost.SceneBuilder == null) Debug.LogWarning("LoadLevel(" + name + "): no EngineHost.SceneBuilder registered");
            else
            {
                try { EngineHost.SceneBuilder(name); }
                catch (Exception e) { Debug.LogException(e); }
            }
            op?.SetDone();
        }

        // ---------------- instantiate ----------------
        internal static void ResetIdentity(Object o)
        {
            o.m_InstanceID = Object.s_NextId++;
            o.m_Destroyed = false;
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null) return original.CloneObject();

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(src, map, pairs);
            clone.name = src.name + "(Clone)";
            var ct = clone.m_Transform;
            if (parent != null)
            {
                Vector3 wp = src.m_Transform.position, ws = src.m_Transform.lossyScale;
                Quaternion wr = src.m_Transform.rotation;
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
                if (worldSpace)
                {
                    ct.position = wp;
                    ct.rotation = wr;
                    Vector3 ps = parent.lossyScale;
                    ct.m_LocalScale = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
                }
            }
            if (position.HasValue) ct.position = position.Value;
            if (rotation.HasValue) ct.rotation = rotation.Value;

            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            foreach (var p in pairs) if (p.Value is MonoBehaviour mb) s_Behaviours.Add(mb);
            if (clone.activeInHierarchy) PropagateActive(clone, true);
            return map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, true);
            go.tag = src.tag;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            go.hideFlags = src.hideFlags;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            var st = src.m_Transform;
            var dt = go.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            map[st] = dt;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (var child in st.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                var cc = CloneTree(child.m_GameObject, map, pairs);
                cc.m_Transform.m_Parent = dt;
                dt.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        private static readonly Type[] s_BaseTypes = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object) };

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            for (Type k = src.GetType(); k != null && Array.IndexOf(s_BaseTypes, k) < 0; k = k.BaseType)
            {
                foreach (var f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var r) ? r : o;
            if (value is Array arr)
            {
                var copy = (Array)arr.Clone();
                if (!arr.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var re)) copy.SetValue(re, i);
                return copy;
            }
            var t = value.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)value;
                var copy = (IList)Activator.CreateInstance(t, src.Count);
                foreach (var item in src) copy.Add(item is Object e && map.TryGetValue(e, out var re) ? re : item);
                return copy;
            }
            return value;
        }
    }
}
