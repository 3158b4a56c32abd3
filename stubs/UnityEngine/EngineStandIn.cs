// Stand-in for the Unity engine's player loop: the live objects, the engine messages (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy; OnApplicationPause and OnApplicationQuit as the host sends them),
// coroutines, scene loading from a table the host gives, and the placeholders that stand in for prefabs and
// scene objects the repository does not hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineStandIn
    {
        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        internal static readonly List<Object> sPendingDestroy = new List<Object>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> sMessages = new Dictionary<string, MethodInfo>();
        private static readonly Dictionary<string, GameObject> sAssets = new Dictionary<string, GameObject>();
        internal static bool sBuildingAsset;
        private static int sDeferAwake;
        private static readonly List<Component> sDeferred = new List<Component>();
        private static object sPendingLevel;

        /// <summary>The scenes of the build, by build index: a name and what builds its objects.</summary>
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        public static string LoadedLevelName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        /// <summary>Actions the stand-ins (network callbacks, file fetches) hand to the frame loop from other threads.</summary>
        private static readonly Queue<Action> sMainThread = new Queue<Action>();

        public static void Post(Action action) { lock (sMainThread) sMainThread.Enqueue(action); }

        internal static List<GameObject> LiveObjects() { return sObjects.Where(g => !g.mDestroyed).ToList(); }

        public static IEnumerable<GameObject> Roots() { return LiveObjects().Where(g => g.transform.parent == null); }

        /// <summary>Forgets every object and pending load, for a fresh world.</summary>
        public static void Reset()
        {
            foreach (var go in sObjects.ToArray()) DestroyNow(go);
            sObjects.Clear(); sPendingDestroy.Clear(); sCoroutines.Clear(); sPendingLevel = null; QuitRequested = false;
            lock (sMainThread) sMainThread.Clear();
        }

        #region messages

        private static MethodInfo FindMessage(Type type, string message)
        {
            string key = type.FullName + ":" + message;
            MethodInfo m;
            if (sMessages.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == message && mi.GetParameters().Length <= 1);
                if (m != null) break;
            }
            sMessages[key] = m;
            return m;
        }

        /// <summary>Calls the named engine message on the component if it declares one, private ones too.</summary>
        public static bool Send(Component c, string message, object arg = null)
        {
            var m = FindMessage(c.GetType(), message);
            if (m == null) return false;
            var ps = m.GetParameters();
            try
            {
                m.Invoke(c, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        /// <summary>Sends a message to every component of the object, as the engine's SendMessage does.</summary>
        public static void SendMessage(GameObject go, string message, object arg = null)
        {
            foreach (var c in go.mComponents.ToArray())
                if (c is MonoBehaviour && !c.mDestroyed) Send(c, message, arg);
        }

        /// <summary>Sends an application message (OnApplicationPause, OnApplicationQuit) to every active object.</summary>
        public static void SendToAll(string message, object arg = null)
        {
            foreach (var go in LiveObjects())
                if (go.activeInHierarchy) SendMessage(go, message, arg);
        }

        #endregion

        #region lifecycle

        internal static void ComponentAdded(Component c)
        {
            var go = c.gameObject;
            if (go.mIsAsset) return;
            if (sDeferAwake > 0) { sDeferred.Add(c); return; }
            if (go.activeInHierarchy) Wake(c);
        }

        private static void Wake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.mDestroyed) return;
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                Send(mb, "Awake");
            }
            if (mb.mEnabled && !mb.mOnEnableCalled && !mb.mDestroyed && mb.gameObject.activeInHierarchy)
            {
                mb.mOnEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var g in go.SelfAndChildren(!nowActive).ToArray())
                foreach (var c in g.mComponents.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    if (nowActive) Wake(mb);
                    else if (mb.mOnEnableCalled)
                    {
                        mb.mOnEnableCalled = false;
                        StopCoroutines(mb);
                        Send(mb, "OnDisable");
                    }
                }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            var mb = b as MonoBehaviour;
            if (mb == null) return;
            if (enabled) Wake(mb);
            else if (mb.mOnEnableCalled) { mb.mOnEnableCalled = false; Send(mb, "OnDisable"); }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.mDestroyed) return;
            var go = o as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.mComponents.ToArray()) DestroyNow(c);
                go.mDestroyed = true;
                if (go.transform.parent != null) go.transform.parent.mChildren.Remove(go.transform);
                sObjects.Remove(go);
                return;
            }
            var comp = o as Component;
            if (comp is MonoBehaviour mb)
            {
                if (mb.mOnEnableCalled) { mb.mOnEnableCalled = false; Send(mb, "OnDisable"); }
                if (mb.mAwoken) Send(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            if (comp != null && comp.gameObject != null && !(comp is Transform && !comp.gameObject.mDestroyed))
                comp.gameObject.mComponents.Remove(comp);
            o.mDestroyed = true;
        }

        #endregion

        #region coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { mOwner = owner };
            co.mStack.Push(routine);
            Step(co);
            if (!co.mDone) sCoroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in sCoroutines.Where(c => c.mOwner == owner)) co.mDone = true;
        }

        /// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
        private static void Step(Coroutine co)
        {
            co.mWaitFor = null; co.mEndOfFrame = false; co.mResumeTime = 0;
            while (co.mStack.Count > 0)
            {
                var top = co.mStack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); co.mDone = true; return; }
                if (!more) { co.mStack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.mStack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.mResumeTime = Time.time + w.mSeconds;
                else if (y is WaitForEndOfFrame) co.mEndOfFrame = true;
                else co.mWaitFor = y;
                return;
            }
            co.mDone = true;
        }

        private static bool Ready(Coroutine co)
        {
            if (co.mResumeTime > 0) return Time.time >= co.mResumeTime - 1e-4f;
            if (co.mWaitFor is Coroutine other) return other.mDone;
            if (co.mWaitFor is WWW www) return www.isDone;
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in sCoroutines.ToArray())
            {
                if (co.mDone || co.mEndOfFrame != endOfFrame || !Ready(co)) continue;
                if (co.mOwner.mDestroyed) { co.mDone = true; continue; }
                Step(co);
            }
            sCoroutines.RemoveAll(c => c.mDone);
        }

        #endregion

        #region frame loop

        /// <summary>One frame: game time moves on by 1 / targetFrameRate, the device shows the notifications due,
        /// then Start, Update, coroutines, LateUpdate, the frame's destroys, end-of-frame coroutines and a
        /// requested scene load.</summary>
        public static void Frame()
        {
            Time.Advance();
            AndroidJavaObject.ShowDueNotifications();
            while (true)
            {
                Action a;
                lock (sMainThread) { if (sMainThread.Count == 0) break; a = sMainThread.Dequeue(); }
                try { a(); }
                catch (Exception e) { Debug.LogError(e); }
            }
            var behaviours = ActiveBehaviours();
            foreach (var mb in behaviours)
                if (!mb.mStarted && Alive(mb)) { mb.mStarted = true; Send(mb, "Start"); }
            foreach (var mb in behaviours)
                if (Alive(mb)) Send(mb, "Update");
            RunCoroutines(false);
            foreach (var mb in ActiveBehaviours())
                if (mb.mStarted && Alive(mb)) Send(mb, "LateUpdate");
            foreach (var o in sPendingDestroy.ToArray()) DestroyNow(o);
            sPendingDestroy.Clear();
            RunCoroutines(true);
            Input.EndFrame();
            if (sPendingLevel != null)
            {
                var level = sPendingLevel;
                sPendingLevel = null;
                LoadNow(level);
            }
        }

        private static bool Alive(MonoBehaviour mb) { return !mb.mDestroyed && mb.mEnabled && mb.gameObject.activeInHierarchy; }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.mComponents)
                        if (c is MonoBehaviour mb && mb.mEnabled && !mb.mDestroyed && mb.mAwoken) list.Add(mb);
            return list;
        }

        #endregion

        #region scenes

        internal static void RequestLoad(object level) { sPendingLevel = level; }

        /// <summary>Drops every object not kept by DontDestroyOnLoad and builds the scene by index or name.</summary>
        public static void LoadNow(object level)
        {
            int index = level is int i ? i : Scenes.FindIndex(s => s.Key == (string)level);
            if (index < 0 || index >= Scenes.Count) { Debug.LogError("Scene not in the build: " + level); return; }
            foreach (var root in Roots().ToArray())
                if (!root.mKeep) DestroyNow(root);
            LoadedLevelName = Scenes[index].Key;
            Debug.Log("Loaded scene " + index + " " + LoadedLevelName);
            BuildObjects(Scenes[index].Value);
        }

        /// <summary>Builds objects as a scene file would: the builder adds components, the inspector fields it
        /// leaves empty get placeholders (unless fill is off), then every new component wakes, in order.</summary>
        public static void BuildObjects(Action build, int depth = 0, bool fill = true)
        {
            sDeferAwake++;
            int start = sDeferred.Count;
            try { build(); }
            finally { sDeferAwake--; }
            var added = sDeferred.Skip(start).ToList();
            sDeferred.RemoveRange(start, sDeferred.Count - start);
            if (fill)
                foreach (var c in added) FillFields(c, depth);
            foreach (var c in added)
                if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static GameObject NewPlaceholder(string name, Transform parent)
        {
            var go = new GameObject(name) { IsPlaceholder = true };
            if (parent != null)
            {
                go.mIsAsset = parent.gameObject.mIsAsset;
                if (go.mIsAsset) sObjects.Remove(go);
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        /// <summary>Inspector fields (public or [SerializeField]) of engine object types that nothing wired get a
        /// blank object: a child placeholder for objects and components, a blank asset for the rest.</summary>
        internal static void FillFields(Component c, int depth)
        {
            if (depth > 2 || c.gameObject == null) return;
            for (var t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    var ft = f.FieldType;
                    object value = f.GetValue(c);
                    if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    {
                        if (value == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        continue;
                    }
                    if (!typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract || (value is Object o && o)) continue;
                    if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                    {
                        var go = NewPlaceholder(f.Name, c.transform);
                        if (ft == typeof(GameObject)) f.SetValue(c, go);
                        else if (ft == typeof(Transform)) f.SetValue(c, go.transform);
                        else BuildObjects(() => f.SetValue(c, go.AddComponent(ft)), depth + 1);
                    }
                    else if (ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var asset = (Object)Activator.CreateInstance(ft);
                        asset.name = f.Name;
                        f.SetValue(c, asset);
                    }
                }
            }
        }

        /// <summary>The blank prefab standing in for an asset at a Resources path; the same one each time.</summary>
        internal static GameObject AssetPlaceholder(string path)
        {
            GameObject go;
            if (sAssets.TryGetValue(path, out go)) return go;
            sBuildingAsset = true;
            try { go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { IsPlaceholder = true }; }
            finally { sBuildingAsset = false; }
            sAssets[path] = go;
            return go;
        }

        #endregion

        #region instantiate

        /// <summary>Copies an object with its children and components, the components' field values copied and
        /// references inside the copied hierarchy pointed at the copies; the copies then wake.</summary>
        internal static Object Clone(Object original)
        {
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component comes back as the same
            // instance, not a copy, unlike Unity's Instantiate, which copies such objects too.
            if (srcGo == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            BuildObjects(() =>
            {
                copy = CopyTree(srcGo, null, map);
                foreach (var pair in map)
                {
                    if (!(pair.Key is Component src) || src is Transform) continue;
                    // Every instance field is copied here, private and non-serialized ones
                    // included, while Unity's Instantiate copies only serialized fields and leaves
                    // the others as the new instance's constructor and field initializers set
                    // them.
                    for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, MapValue(f.GetValue(src), map));
                    if (src is Behaviour b) ((Behaviour)pair.Value).mEnabled = b.mEnabled;
                }
                copy.name = srcGo.name + "(Clone)";
            }, 0, srcGo.IsPlaceholder);
            return original is GameObject ? (Object)copy : map[original];
        }

        private static object MapValue(object v, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (v is Object ov && map.TryGetValue(ov, out mapped)) return mapped;
            if (v is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            return v;
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { IsPlaceholder = src.IsPlaceholder };
            go.mActiveSelf = src.mActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            foreach (var c in src.mComponents)
                if (!(c is Transform) && !c.mDestroyed)
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.mGameObject = go;
                    go.mComponents.Add(copy);
                    map[c] = copy;
                    ComponentAdded(copy);
                }
            foreach (var child in src.transform.mChildren.ToArray()) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        #endregion
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
