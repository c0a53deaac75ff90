// Stand-in for the Unity engine: EngineLoop is NOT a Unity class. It is the host's frame loop that
// Unity runs internally; the start and the tests drive the game through it. Time is Unity's.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Not Unity's: runs frames as the engine does. Each frame: the pending scene load, Start, FixedUpdate
    /// and the 2D trigger messages, Update, due Invokes and coroutines, animators and tweens, LateUpdate,
    /// end-of-frame coroutines, then the destruction of what was destroyed during the frame. What a
    /// callback throws is logged and the frame goes on, as in Unity.
    /// </summary>
    public static class EngineLoop
    {
        internal enum Phase
        {
            Fixed,
            Update,
            EndOfFrame
        }

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<(Object target, float at)> pendingDestroys = new List<(Object, float)>();

        /// <summary>Frame work of the other stand-ins (animators, tweens), run after the coroutines.</summary>
        public static event Action<float> FrameUpdate;

        /// <summary>The frame time Run uses: 30 frames a second.</summary>
        public const float FrameTime = 1f / 30f;

        internal static void Register(MonoBehaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }
        internal static void Unregister(MonoBehaviour b) { behaviours.Remove(b); }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            pendingDestroys.Add((target, Time.time + delay));
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            SceneManager.ProcessPendingLoad();

            foreach (MonoBehaviour b in Live())
            {
                if (b.started || !b.isActiveAndEnabled || b.disposed) continue;
                b.started = true;
                Messages.Call(b, "Start", null, true);
            }

            foreach (MonoBehaviour b in Started()) Messages.Call(b, "FixedUpdate", null, true);
            Physics2D.Simulate();
            RunCoroutines(Phase.Fixed);

            foreach (MonoBehaviour b in Started()) Messages.Call(b, "Update", null, true);
            foreach (MonoBehaviour b in Live()) b.RunInvokes();
            RunCoroutines(Phase.Update);
            if (FrameUpdate != null) foreach (Action<float> update in FrameUpdate.GetInvocationList()) Guard(() => update(Time.deltaTime));

            foreach (MonoBehaviour b in Started()) Messages.Call(b, "LateUpdate", null, true);
            RunCoroutines(Phase.EndOfFrame);

            foreach (var d in pendingDestroys.ToArray())
            {
                if (d.at > Time.time) continue;
                pendingDestroys.Remove(d);
                Object.DestroyNow(d.target);
            }
        }

        /// <summary>Runs a callback of the frame; what it throws is logged and the frame goes on, as Unity does.</summary>
        internal static void Guard(Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Runs frames of FrameTime for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Step(FrameTime);
        }

        /// <summary>Not Unity's: sends an application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) to every live script.</summary>
        public static void SendApplicationMessage(string message, object value)
        {
            foreach (MonoBehaviour b in Live()) Messages.Call(b, message, value, true);
        }

        /// <summary>Not Unity's: forgets every object, scene and timer, as a fresh start of the program (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.SceneObjects.ToArray()) if (go.transform.parent == null) go.DestroyTree();
            GameObject.SceneObjects.Clear();
            behaviours.Clear();
            pendingDestroys.Clear();
            Time.Reset();
            SceneManager.Reset();
            Input.Reset();
            Physics2D.Reset();
            AssetLoader.Clear();
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.disposed && b.gameObject.IsLive) yield return b;
            }
        }

        private static IEnumerable<MonoBehaviour> Started()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && !b.disposed && b.enabled && b.gameObject.IsLive) yield return b;
            }
        }

        private static void RunCoroutines(Phase phase)
        {
            foreach (MonoBehaviour b in Live())
            {
                foreach (Coroutine c in b.coroutines.ToArray())
                {
                    if (c.IsReady(phase)) c.Advance();
                }
            }
        }
    }

    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get { return time; } }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static float smoothDeltaTime { get { return deltaTime; } }

        private static float levelLoadTime;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            fixedDeltaTime = deltaTime;
            time += deltaTime;
            unscaledTime += dt;
            frameCount++;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = levelLoadTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
