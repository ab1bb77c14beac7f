// Stand-in for the Unity engine (UnityEngine), host side: the scene's objects, the messages sent to
// MonoBehaviours, the frame runner in Unity's phase order, coroutines and deferred destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        // Inside a scene's build action nothing wakes; the load wakes the scene afterwards.
        internal static bool Loading;
        internal static bool InFrame;
        internal static bool InFixedStep;
        internal static int FrameCount;
        internal static float Delta;
        internal static float UnscaledDelta;
        internal static double ScaledTime;
        internal static double RealTime;
        internal static double LevelTime;

        static double fixedTime;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Runs one frame of dt unscaled seconds.
        /// </summary>
        public static void Frame(float dt)
        {
            InFrame = true;
            try
            {
                FrameCount++;
                UnscaledDelta = dt;
                // Unity caps each frame's delta at Time.maximumDeltaTime, a third of a second by
                // default, which also bounds the fixed steps; here dt goes through whole, so
                // Frame(1f) with the default 0.02 step runs fifty FixedUpdates.
                Delta = dt * Time.timeScale;
                RealTime += dt;
                ScaledTime += Delta;
                LevelTime += Delta;

                RunStarts();
                while (fixedTime + Time.fixedDeltaTime <= ScaledTime + 1e-6)
                {
                    fixedTime += Time.fixedDeltaTime;
                    InFixedStep = true;
                    Broadcast("FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                    InFixedStep = false;
                }
                RunStarts();
                Broadcast("Update");
                ResumeCoroutines();
                Broadcast("LateUpdate");
                DestroyDue();
            }
            finally
            {
                InFrame = false;
                InFixedStep = false;
            }
            SceneManager.LoadPending();
        }

        /// <summary>
        /// Runs the given seconds at 60 frames a second.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60f); i > 0; i--)
            {
                Frame(1f / 60f);
            }
        }

        /// <summary>
        /// The components of type T on the active objects of the scene, in hierarchy order.
        /// </summary>
        internal static List<T> Collect<T>()
        {
            var found = new List<T>();
            foreach (var root in Roots.ToArray())
            {
                Collect(root, found);
            }
            return found;
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeSelf)
            {
                return;
            }
            foreach (var component in go.components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (var child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var behaviour in Collect<MonoBehaviour>())
                {
                    if (!behaviour.started && behaviour.live)
                    {
                        behaviour.started = true;
                        any = true;
                        Send(behaviour, "Start");
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var behaviour in Collect<MonoBehaviour>())
            {
                if (behaviour.started && behaviour.live)
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>
        /// Calls the named message method, at any access level, if the target's type has one.
        /// </summary>
        internal static void Send(object target, string message, object argument = null)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (var candidate in t.GetMethods(flags))
                    {
                        if (candidate.Name == message && candidate.GetParameters().Length == (argument == null ? 0 : 1))
                        {
                            method = candidate;
                        }
                    }
                }
                methods[(type, message)] = method;
            }
            // The return value is dropped, so an IEnumerator Start never runs its body here,
            // whereas Unity runs such a Start as a coroutine.
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        /// <summary>
        /// Awake once, then OnEnable when enabled and active.
        /// </summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (Loading || behaviour.destroyed)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                SetLive(behaviour, true);
            }
        }

        internal static void SetLive(MonoBehaviour behaviour, bool live)
        {
            if (behaviour.live != live && !behaviour.destroyed)
            {
                behaviour.live = live;
                Send(behaviour, live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now)
            {
                Activate(go);
            }
            else if (was && !now)
            {
                Deactivate(go);
            }
        }

        /// <summary>
        /// Wakes a hierarchy that became active: its components in order, then its children.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (component is MonoBehaviour behaviour)
                {
                    Wake(behaviour);
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    StopCoroutines(behaviour);
                    SetLive(behaviour, false);
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, t > 0f ? ScaledTime + t : double.MinValue));
        }

        static void DestroyDue()
        {
            foreach (var entry in doomed.ToArray())
            {
                if (entry.Value <= ScaledTime + 1e-6)
                {
                    doomed.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var component in go.components.ToArray())
                {
                    DestroyNow(component);
                }
                foreach (var child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                var parent = go.transform.parent;
                if (parent == null)
                {
                    Roots.Remove(go);
                }
                else
                {
                    parent.children.Remove(go.transform);
                }
            }
            else if (obj is MonoBehaviour behaviour)
            {
                StopCoroutines(behaviour);
                SetLive(behaviour, false);
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            if (obj is Component component2 && !(obj is Transform))
            {
                component2.gameObject.components.Remove(component2);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Destroys every object of the scene at once, as a scene load does, and restarts the
        /// level's clock.
        /// </summary>
        internal static void Unload()
        {
            // Every root goes, whereas Unity keeps objects marked with DontDestroyOnLoad across a
            // scene load.
            foreach (var root in Roots.ToArray())
            {
                DestroyNow(root);
            }
            doomed.Clear();
            LevelTime = 0;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (Step(coroutine))
            {
                routines.Add(coroutine);
            }
            return coroutine;
        }

        static bool Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                return false;
            }
            coroutine.frame = FrameCount;
            var wait = coroutine.routine.Current;
            coroutine.realtime = wait is WaitForSecondsRealtime;
            // Any other yielded value waits one frame, a yielded Coroutine or nested IEnumerator
            // included, where Unity waits until that inner routine finishes.
            coroutine.until = wait is WaitForSeconds scaled ? ScaledTime + scaled.seconds
                : wait is WaitForSecondsRealtime real ? RealTime + real.seconds
                : double.MinValue;
            return true;
        }

        static void ResumeCoroutines()
        {
            foreach (var coroutine in routines.ToArray())
            {
                if (!coroutine.done && FrameCount > coroutine.frame
                    && coroutine.until <= (coroutine.realtime ? RealTime : ScaledTime) + 1e-6)
                {
                    Step(coroutine);
                }
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var coroutine in routines)
            {
                if (coroutine.owner == (object)owner)
                {
                    coroutine.done = true;
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int frame;
        internal double until;
        internal bool realtime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime
        {
            get { return Engine.InFixedStep ? fixedDeltaTime : Engine.Delta; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.UnscaledDelta; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)Engine.LevelTime; }
        }
    }
}
