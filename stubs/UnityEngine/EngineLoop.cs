// Stand-in for the Unity player loop (Unity engine): the frame loop (Start, Update, coroutines, LateUpdate,
// end-of-frame destroys and scene loads), the scene's object registry and the script messages found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;

        // Set by Application.Quit; Run stops when it is set.
        public static bool QuitRequested;

        // Exceptions thrown by scripts during frames (Unity logs them and goes on; so does this loop).
        public static readonly List<Exception> Errors = new List<Exception>();

        // One frame.
        public static void Step()
        {
            Input.NextFrame();
            Time.BeginFrame();

            foreach (Component c in World.Components.ToArray())
            {
                if (c.m_destroyed || c.m_started || !c.m_enabledNow) continue;
                c.m_started = true;
                MethodInfo start = Messages.Of(c.GetType()).Start;
                if (start == null) continue;
                object result = World.Call(c, start, null);
                if (result is IEnumerator routine && c is MonoBehaviour mb && !mb.m_destroyed) mb.StartCoroutine(routine);
            }
            World.RunEach(m => m.Update);
            Coroutines.Tick();
            World.RunEach(m => m.LateUpdate);
            World.EndOfFrame();

            Time.EndFrame();
        }

        // As many frames as the given seconds of (unscaled) frame time take; stops early once Application.Quit is called.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        // Destroys every object and clears coroutines, time, input, settings read from the environment (for tests).
        public static void Reset()
        {
            World.Clear();
            Coroutines.Clear();
            Time.Reset();
            Input.Reset();
            Random.Reseed();
            Resources.Reset();
            PlayerPrefs.Reload();
            Screen.Reset();
            Application.lastOpenedURL = null;
            QuitRequested = false;
            Errors.Clear();
        }
    }

    // The script messages of a component type, found by reflection at any access level along the base classes.
    internal sealed class Messages
    {
        /// <summary>
        /// Only these five messages are ever looked up and called; Unity also sends OnEnable,
        /// OnDisable, FixedUpdate and other messages, which this loop never calls.
        /// </summary>
        public MethodInfo Awake, Start, Update, LateUpdate, OnDestroy;

        static readonly Dictionary<Type, Messages> s_byType = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string), MethodInfo> s_byName = new Dictionary<(Type, string), MethodInfo>();

        internal static Messages Of(Type type)
        {
            if (!s_byType.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = FindNoArgs(type, "Awake"),
                    Start = FindNoArgs(type, "Start"),
                    Update = FindNoArgs(type, "Update"),
                    LateUpdate = FindNoArgs(type, "LateUpdate"),
                    OnDestroy = FindNoArgs(type, "OnDestroy"),
                };
                s_byType[type] = m;
            }
            return m;
        }

        static MethodInfo FindNoArgs(Type type, string name)
        {
            MethodInfo m = Find(type, name);
            return m != null && m.GetParameters().Length == 0 ? m : null;
        }

        // The most derived instance method of that name taking 0 or 1 argument.
        internal static MethodInfo Find(Type type, string name)
        {
            if (s_byName.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                MethodInfo noArgs = null, oneArg = null;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0) noArgs = m;
                    else if (n == 1) oneArg = m;
                }
                found = noArgs ?? oneArg;
            }
            s_byName[(type, name)] = found;
            return found;
        }
    }

    // The scene: live objects and components, the life cycle calls, destroys and scene loads.
    internal static class World
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        static readonly List<(Object obj, float time)> s_pendingDestroy = new List<(Object, float)>();
        static bool s_sceneLoadPending;

        internal static void Register(GameObject go) => Objects.Add(go);

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            EngineLoop.Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static object Call(Component c, MethodInfo method, object[] args)
        {
            try { return method.Invoke(c, args); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static void RunEach(Func<Messages, MethodInfo> pick)
        {
            foreach (Component c in Components.ToArray())
            {
                if (c.m_destroyed || !c.m_started || !c.m_enabledNow) continue;
                MethodInfo m = pick(Messages.Of(c.GetType()));
                if (m != null) Call(c, m, null);
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(req.m_type) == null) AddComponent(go, req.m_type);

            var c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (!go.m_isAsset && go.activeInHierarchy) AwakeAndEnable(c);
            return c;
        }

        // Adds a component to a GameObject without any life cycle call.
        internal static void Attach(GameObject go, Component c)
        {
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (!go.m_isAsset) Components.Add(c);
        }

        internal static void AwakeAndEnable(Component c)
        {
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                MethodInfo awake = Messages.Of(c.GetType()).Awake;
                if (awake != null) Call(c, awake, null);
            }
            if (!c.m_destroyed && c.m_gameObject.activeInHierarchy && (!(c is Behaviour b) || b.m_enabled)) c.m_enabledNow = true;
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.m_gameObject.activeInHierarchy) return;
            if (b.m_enabled) AwakeAndEnable(b);
            else b.m_enabledNow = false;
        }

        // Applies a change (SetActive, SetParent) and runs Awake on the objects it activated for the first time;
        // deactivated objects stop their updates and lose their coroutines.
        internal static void ChangeActivation(GameObject go, Action change)
        {
            var tree = new List<GameObject>();
            go.CollectTree(tree);
            var before = new bool[tree.Count];
            for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject g = tree[i];
                if (g.m_destroyed || g.activeInHierarchy == before[i]) continue;
                if (!before[i])
                {
                    foreach (Component c in g.m_components.ToArray())
                        if (!c.m_destroyed && g.activeInHierarchy) AwakeAndEnable(c);
                }
                else
                {
                    foreach (Component c in g.m_components) c.m_enabledNow = false;
                    Coroutines.StopAllOn(g);
                }
            }
        }

        // SendMessage on one object: every component with a method of that name (0 or 1 argument, any access).
        internal static bool Send(GameObject go, string methodName, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_destroyed) continue;
                MethodInfo m = Messages.Find(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            return received;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_pendingDestroy.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    var tree = new List<GameObject>();
                    go.CollectTree(tree);
                    foreach (GameObject g in tree)
                        foreach (Component c in g.m_components.ToArray()) CallOnDestroy(c);
                    foreach (GameObject g in tree)
                    {
                        Coroutines.StopAllOn(g);
                        foreach (Component c in g.m_components) c.m_destroyed = true;
                        g.m_destroyed = true;
                    }
                    go.m_transform.m_parent?.m_children.Remove(go.m_transform);
                    break;
                case Component c:
                    CallOnDestroy(c);
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                    c.m_destroyed = true;
                    c.m_gameObject.m_components.Remove(c);
                    break;
            }
        }

        static void CallOnDestroy(Component c)
        {
            if (!c.m_awoken) return;
            MethodInfo onDestroy = Messages.Of(c.GetType()).OnDestroy;
            if (onDestroy != null) Call(c, onDestroy, null);
        }

        /// <summary>
        /// This only marks the load: at frame end the old roots are destroyed, but no objects of a
        /// new scene are created, whereas Unity builds the loaded scene's contents.
        /// </summary>
        internal static void LoadScene() => s_sceneLoadPending = true;

        // End of frame: due destroys, then a pending scene load destroys every root not kept by DontDestroyOnLoad.
        internal static void EndOfFrame()
        {
            DestroyDue();
            if (s_sceneLoadPending)
            {
                s_sceneLoadPending = false;
                foreach (GameObject go in Objects.ToArray())
                    if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
                DestroyDue();
            }
            Objects.RemoveAll(go => go.m_destroyed);
            Components.RemoveAll(c => c.m_destroyed);
        }

        static void DestroyDue()
        {
            while (true)
            {
                var due = s_pendingDestroy.FindAll(p => p.time <= Time.time);
                if (due.Count == 0) return;
                s_pendingDestroy.RemoveAll(p => p.time <= Time.time);
                foreach (var p in due) DestroyNow(p.obj);
            }
        }

        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null) DestroyNow(go);
            Objects.Clear();
            Components.Clear();
            s_pendingDestroy.Clear();
            s_sceneLoadPending = false;
        }
    }
}
