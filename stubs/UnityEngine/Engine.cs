// Stand-in for the Unity player's own loop (no such class in Unity): the host and the tests drive
// frames of a fixed length through it. It runs the life cycle (Awake, OnEnable, Start, FixedUpdate and
// physics on a fixed step, Update, LateUpdate, OnDisable, OnDestroy), coroutines, deferred destroys
// and scene loads. Message methods are found by name, private ones too; the most derived wins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Length of one frame (scaled by Time.timeScale).</summary>
        public static float FrameSeconds = 1f / 30f;

        /// <summary>The host's scene table: builds scene N's root objects.</summary>
        public static Action<int> SceneBuilder;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(int index, bool single)> pendingLoads = new List<(int, bool)>();
        internal static int activeScene = -1;
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static float fixedAccumulator;

        #region Frames
        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
                Frame();
        }

        /// <summary>As many frames as that many seconds take.</summary>
        public static void RunSeconds(float seconds) => RunFrames((int)Math.Ceiling(seconds / FrameSeconds - 0.001f));

        static void Frame()
        {
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var load in loads)
                LoadScene(load.index, load.single);
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameSeconds;
            // Each frame adds exactly FrameSeconds to real time, so realtimeSinceStartup and
            // unscaledDeltaTime follow the simulated frames, unlike Unity, where they follow the
            // wall clock.
            Time.realtimeSinceStartup += FrameSeconds;
            float delta = FrameSeconds * Time.timeScale;
            fixedAccumulator += delta;
            Time.deltaTime = delta;
            Time.time = Time.fixedTime + fixedAccumulator;

            foreach (Component c in Live())
                if (!c.started && c.onEnabled && !c.destroyed && !Doomed(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }

            Time.deltaTime = Time.fixedDeltaTime;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.time = Time.fixedTime;
                Pass("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = delta;
            Time.time = Time.fixedTime + fixedAccumulator;
            Pass("Update");
            RunCoroutines(false);
            Pass("LateUpdate");
            RunCoroutines(true);

            for (int i = 0; i < toDestroy.Count; i++)
                DestroyNow(toDestroy[i]);
            toDestroy.Clear();
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(co => co.done);
        }

        static List<Component> Live()
        {
            var all = new List<Component>();
            foreach (GameObject g in objects)
                if (!g.destroyed && g.activeInHierarchy)
                    all.AddRange(g.components);
            return all;
        }

        /// <summary>The message to every started, active and enabled component.</summary>
        static void Pass(string message)
        {
            foreach (Component c in Live())
                if (c.started && c.onEnabled && !c.destroyed)
                    Send(c, message);
        }
        #endregion

        #region Coroutines
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner == null || (co.wait is WaitForEndOfFrame) != endOfFrame || co.steppedFrame == Time.frameCount && !endOfFrame)
                    continue;
                bool ready = co.wait switch
                {
                    WaitForSeconds _ => Time.time >= co.resumeAt,
                    WaitForSecondsRealtime _ => Time.realtimeSinceStartup >= co.resumeAt,
                    Coroutine other => other.done,
                    _ => true
                };
                if (ready)
                    Step(co);
            }
        }

        /// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs nested at once.</summary>
        internal static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (co.done)
                    return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = y;
                if (y is WaitForSeconds ws)
                    co.resumeAt = Time.time + ws.seconds;
                else if (y is WaitForSecondsRealtime wr)
                    co.resumeAt = Time.realtimeSinceStartup + wr.seconds;
                return;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner)
                    co.done = true;
        }
        #endregion

        #region Life cycle
        /// <summary>Awake the first time, then OnEnable when active and enabled.</summary>
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy)
                return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (!c.onEnabled && (!(c is Behaviour b) || b.enabledValue) && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.onEnabled = true;
                Send(c, "OnEnable");
            }
        }

        internal static void Sleep(Component c)
        {
            if (!c.onEnabled)
                return;
            c.onEnabled = false;
            Send(c, "OnDisable");
        }

        /// <summary>The objects under g (g included) that follow its active state, or all of them.</summary>
        static List<GameObject> Subtree(GameObject g, bool activeOnly = true)
        {
            var list = new List<GameObject>();
            void Add(GameObject o)
            {
                list.Add(o);
                foreach (Transform t in o.transform.children)
                    if (!activeOnly || t.gameObject.active)
                        Add(t.gameObject);
            }
            Add(g);
            return list;
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            foreach (GameObject o in Subtree(g))
                foreach (Component c in o.components.ToArray())
                {
                    if (nowActive)
                        Wake(c);
                    else
                    {
                        Sleep(c);
                        if (c is MonoBehaviour mb)
                            StopCoroutines(mb);
                    }
                }
        }

        /// <summary>Puts built hierarchies (a clone, a view's scene roots) into the scene, then runs their life cycle.</summary>
        internal static void MakeLive(params GameObject[] roots)
        {
            foreach (GameObject root in roots)
                foreach (GameObject o in Subtree(root, false))
                {
                    o.asset = false;
                    objects.Add(o);
                }
            foreach (GameObject root in roots)
                if (root.activeInHierarchy)
                    ActiveChanged(root, true);
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (obj == null)
                return;
            if (now)
                DestroyNow(obj);
            else if (!obj.doomed)
            {
                obj.doomed = true;
                toDestroy.Add(obj);
            }
        }

        /// <summary>True when c or an object above it waits to be destroyed (Start then never runs).</summary>
        static bool Doomed(Component c)
        {
            if (c.doomed)
                return true;
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.gameObject.doomed)
                    return true;
            return false;
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy)
                    ActiveChanged(g, false);
                List<GameObject> all = Subtree(g, false);
                foreach (GameObject o in all)
                    foreach (Component c in o.components.ToArray())
                        if (c.awoken && !c.destroyed)
                            Send(c, "OnDestroy");
                foreach (GameObject o in all)
                {
                    o.destroyed = true;
                    foreach (Component c in o.components)
                        Forget(c);
                }
                g.transform.Link(null);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            else if (obj is Component c)
            {
                Sleep(c);
                if (c.awoken)
                    Send(c, "OnDestroy");
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
                StopCoroutines(mb);
        }
        #endregion

        #region Messages
        /// <summary>Calls the named method of c (no argument, or one that takes value); false when c has none.
        /// An exception inside is logged and swallowed, as Unity does.</summary>
        internal static bool Send(Component c, string name, object value = null, bool hasValue = false)
        {
            Type argType = !hasValue ? typeof(void) : value?.GetType();
            MethodInfo m = FindMethod(c.GetType(), name, argType);
            if (m == null)
                return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine && c is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        static MethodInfo FindMethod(Type type, string name, Type argType)
        {
            if (methods.TryGetValue((type, name, argType), out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                        none = m;
                    else if (ps.Length == 1 && argType != typeof(void) && (argType == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType)))
                        found = m;
                }
                found ??= none;
            }
            methods[(type, name, argType)] = found;
            return found;
        }
        #endregion

        #region Scenes, reset, quit
        static void LoadScene(int index, bool single)
        {
            if (single)
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent == null && !g.keep)
                        DestroyNow(g);
                objects.RemoveAll(g => g.destroyed);
                activeScene = index;
            }
            if (SceneBuilder == null)
                Debug.LogError("No scene table (Engine.SceneBuilder) to build scene " + index);
            else
                SceneBuilder(index);
        }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too), sets time back to 0 and timeScale to 1,
        /// re-reads PlayerPrefs from its file and clears the loaded prefabs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null)
                    DestroyNow(g);
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            pendingLoads.Clear();
            methods.Clear();
            activeScene = -1;
            fixedAccumulator = 0f;
            Time.deltaTime = Time.time = Time.unscaledDeltaTime = Time.realtimeSinceStartup = Time.fixedTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            PlayerPrefs.Reload();
            ViewReader.ClearCache();
        }

        /// <summary>OnApplicationQuit to every object, then PlayerPrefs.Save().</summary>
        public static void Quit()
        {
            // Only OnApplicationQuit is sent and every object stays alive, unlike quitting in
            // Unity, where objects then also get OnDisable and OnDestroy.
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed)
                    foreach (Component c in g.components.ToArray())
                        Send(c, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
        #endregion
    }
}
