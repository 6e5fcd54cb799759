// Stand-in for the Unity engine: the host loop that drives scenes, lifecycle callbacks and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<string> Log = Console.WriteLine;
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroys = new List<Object>();
        static readonly List<(string name, AsyncOperation op)> loads = new List<(string, AsyncOperation)>();
        static int assetMode;
        internal static bool deferAwake;

        public static string ActiveScene { get; private set; } = "";

        public static IEnumerable<GameObject> Roots =>
            objects.Where(g => !g.destroyed && g.m_Transform.m_Parent is null).ToArray();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterPrefab(string path, Object asset) => prefabs[path] = asset;
        internal static bool TryGetPrefab(string path, out Object asset) => prefabs.TryGetValue(path, out asset);

        public static GameObject BuildAsset(Func<GameObject> build)
        {
            assetMode++;
            try
            {
                return build();
            }
            finally
            {
                assetMode--;
            }
        }

        /// <summary>
        /// The scene is built before this returns, while Unity's SceneManager.LoadScene finishes
        /// the load in the next frame.
        /// </summary>
        public static void LoadScene(string name) => LoadSceneNow(name);

        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            if (Time.timeScale > 0f)
            {
                // FixedUpdate runs exactly once per frame whenever timeScale is above zero, while
                // Unity runs it once for each whole fixed step that fits in the elapsed time,
                // which can be none or several.
                Each("FixedUpdate");
                Scheduler.ResumeFixed();
            }
            RunStarts();
            Each("Update");
            Scheduler.RunInvokes();
            Scheduler.ResumeFrame();
            Each("LateUpdate");
            Scheduler.ResumeEndOfFrame();
            RunDestroys();
            RunLoads();
            Input.EndFrame();
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--) Frame();
        }

        public static void PressKey(KeyCode key) => Input.queued.Add(key);

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            destroys.Clear();
            loads.Clear();
            Scheduler.Clear();
            SceneManager.ClearEvents();
            Errors.Clear();
            Input.Reset();
            Time.Reset();
            Resources.ClearCache();
            PlayerPrefs.Forget();
            ActiveScene = "";
            deferAwake = false;
        }

        // ---- internal: registry and lifecycle ----

        internal static void Write(string line) => Log?.Invoke(line);

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException { InnerException: not null } t) e = t.InnerException;
            Errors.Add(e);
            Write("Exception: " + e.GetType().FullName + ": " + e.Message);
        }

        internal static void Register(GameObject go)
        {
            if (assetMode > 0) go.isAsset = true;
            else objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => g.activeInHierarchy).ToArray();

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        // Calls m with no argument or with arg converted to its one parameter; exceptions are reported.
        internal static object Call(object target, MethodInfo m, object arg)
        {
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                return m.Invoke(target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        static object Convert(object v, Type p)
        {
            if (v == null) return p.IsValueType ? Activator.CreateInstance(p) : null;
            if (p.IsInstanceOfType(v)) return v;
            if (p.IsEnum) return Enum.ToObject(p, v);
            return v is IConvertible && p.IsPrimitive ? System.Convert.ChangeType(v, p, CultureInfo.InvariantCulture) : v;
        }

        internal static void CallByName(object target, string name, object arg, Type stopAt) =>
            Call(target, Reflect.Method(target.GetType(), name, arg?.GetType(), stopAt), arg);

        static void Callback(MonoBehaviour mb, string name)
        {
            MethodInfo m = Reflect.Callback(mb.GetType(), name);
            if (m == null) return;
            object r = Call(mb, m, null);
            if (r is IEnumerator routine && name == "Start" && mb.isActiveAndEnabled) mb.StartCoroutine(routine);
        }

        static void Each(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.m_Enabled && mb.m_GameObject.activeInHierarchy)
                    Callback(mb, name);
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.destroyed || mb.started || !mb.awakened || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy) continue;
                    mb.started = any = true;
                    Callback(mb, "Start");
                }
            }
        }

        // Awake (once) then OnEnable for a behaviour on an object that is active in the hierarchy.
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awakened)
            {
                mb.awakened = true;
                Callback(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.enableCalled && !mb.destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Callback(mb, "OnEnable");
            }
        }

        internal static void ComeAlive(GameObject go)
        {
            if (!go.isAsset && !deferAwake && go.activeInHierarchy) Activate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
            }
            foreach (Transform t in go.m_Transform.children.ToArray())
                if (t.m_GameObject.m_ActiveSelf && go.activeInHierarchy) Activate(t.m_GameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is not MonoBehaviour mb) continue;
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Callback(mb, "OnDisable");
                }
                Halt(mb);
            }
            foreach (Transform t in go.m_Transform.children.ToArray())
                if (t.m_GameObject.m_ActiveSelf) Deactivate(t.m_GameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.isAsset || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (now && !was) ComeAlive(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_GameObject is null || mb.m_GameObject.isAsset || !mb.awakened || mb.destroyed) return;
            if (mb.m_Enabled && !mb.enableCalled && mb.m_GameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Callback(mb, "OnEnable");
            }
            else if (!mb.m_Enabled && mb.enableCalled)
            {
                mb.enableCalled = false;
                Callback(mb, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj) => destroys.Add(obj);

        static void RunDestroys()
        {
            for (int pass = 0; pass < 10 && destroys.Count > 0; pass++)
            {
                Object[] due = destroys.ToArray();
                destroys.Clear();
                foreach (Object d in due) DestroyNow(d);
            }
        }

        static void Halt(MonoBehaviour mb)
        {
            Scheduler.Stop(mb);
            Scheduler.CancelInvoke(mb);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    if (!go.isAsset && go.activeInHierarchy) Deactivate(go);
                    go.m_Transform.m_Parent?.children.Remove(go.m_Transform);
                    go.m_Transform.m_Parent = null;
                    CallOnDestroy(go);
                    MarkDestroyed(go);
                    objects.RemoveAll(g => g.destroyed);
                    break;
                case Transform:
                    Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.enableCalled)
                        {
                            mb.enableCalled = false;
                            Callback(mb, "OnDisable");
                        }
                        Halt(mb);
                        if (mb.awakened) Callback(mb, "OnDestroy");
                    }
                    c.m_GameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    // Any other object is only flagged as destroyed, while Unity also calls
                    // OnDestroy on a ScriptableObject it destroys.
                    obj.destroyed = true;
                    break;
            }
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is not MonoBehaviour mb) continue;
                Halt(mb);
                if (mb.awakened) Callback(mb, "OnDestroy");
            }
            foreach (Transform t in go.m_Transform.children.ToArray()) CallOnDestroy(t.m_GameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform t in go.m_Transform.children) MarkDestroyed(t.m_GameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        internal static void QueueLoad(string name, AsyncOperation op) => loads.Add((name, op));

        static void RunLoads()
        {
            while (loads.Count > 0)
            {
                var (name, op) = loads[0];
                if (op != null && !op.allowSceneActivation)
                {
                    op.progress = 0.9f;
                    return;
                }
                loads.RemoveAt(0);
                try
                {
                    LoadSceneNow(name);
                }
                catch (Exception e)
                {
                    Report(e);
                }
                op?.Complete();
            }
        }

        internal static void LoadSceneNow(string name)
        {
            // An unknown scene name throws here, while Unity's LoadScene logs an error that the
            // scene cannot be loaded and carries on without loading it.
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            foreach (GameObject go in Roots)
                if (!go.keepOnLoad) DestroyNow(go);
            ActiveScene = name;
            deferAwake = true;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Report(e);
            }
            finally
            {
                deferAwake = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Wake(mb);
            }
            SceneManager.RaiseLoaded(new Scene(name));
        }
    }

    // Finds methods by name, private ones of base types included.
    internal static class Reflect
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Callback(Type type, string name)
        {
            if (callbacks.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                m = t.GetMethod(name, All, null, Type.EmptyTypes, null);
            return callbacks[(type, name)] = m;
        }

        // A method with 0 or 1 parameter; with an argument type the 1-parameter one that accepts it is preferred.
        internal static MethodInfo Method(Type type, string name, Type arg, Type stopAt)
        {
            MethodInfo zero = null, one = null;
            for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(All))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) zero ??= m;
                    else if (ps.Length == 1 && (one == null || (arg != null && ps[0].ParameterType.IsAssignableFrom(arg)
                        && !one.GetParameters()[0].ParameterType.IsAssignableFrom(arg)))) one = m;
                }
            }
            return arg != null ? one ?? zero : zero ?? one;
        }
    }
}
