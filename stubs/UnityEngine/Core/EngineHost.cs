// Stand-in for the Unity engine: Time, and the entry point through which a host program plays the
// engine's part (registers scene builders, runs frames, delivers taps, drags and app pauses).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The clock advances only by frames: time (scaled), and the real-time clock that WaitForSecondsRealtime
    /// reads, which is unscaled frame time plus the real time the application spent paused in the background.
    /// </summary>
    public static class Time
    {
        internal static double timeD, realtimeD;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)timeD;
        /// <summary>Real seconds since the start: unscaled frame time plus time in the background.</summary>
        public static float realtimeSinceStartup => (float)realtimeD;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void Advance(float unscaledDelta)
        {
            frameCount++;
            unscaledDeltaTime = unscaledDelta;
            deltaTime = unscaledDelta * timeScale;
            timeD += deltaTime;
            realtimeD += unscaledDelta;
        }
    }

    public static class EngineHost
    {
        internal static readonly List<(string name, Action build)> scenes = new();

        /// <summary>Order of registration is the build index (0 first).</summary>
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Loads scene 0 at once.</summary>
        public static void LoadFirstScene() => SceneManager.Load(0);

        /// <summary>Live root objects (the scene's and those kept by DontDestroyOnLoad).</summary>
        public static IEnumerable<GameObject> Roots => GameObject.liveObjects.Where(go => go.transform.parent is null).ToArray();

        /// <summary>
        /// One frame: Time, pending scene loads, Start, 2D triggers (the physics step comes after Start and
        /// before Update, as in the engine), Update, coroutines, invokes, tweens, animators, LateUpdate,
        /// destroys that are due.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            // On the device a frame takes its real time, in which a web request gets its answer.
            if (Networking.UnityWebRequest.inFlight > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(deltaTime));
            Time.Advance(deltaTime);
            SceneManager.RunPendingLoads();
            foreach (MonoBehaviour mb in Scripts())
                if (mb.isOn && !mb.started)
                {
                    mb.started = true;
                    if (mb.TryCall("Start", null, out object routine) && routine is System.Collections.IEnumerator e) mb.StartCoroutine(e);
                }
            Collider2D.CheckTriggers();
            foreach (MonoBehaviour mb in Scripts())
                if (mb.isOn && mb.started) mb.CallMessage("Update");
            Coroutine.RunAll();
            MonoBehaviour.RunInvokes();
            DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (Behaviour b in Behaviour.awake.ToArray())
                if (b is Animator animator && animator.isOn) animator.Advance(Time.deltaTime);
            foreach (MonoBehaviour mb in Scripts())
                if (mb.isOn && mb.started) mb.CallMessage("LateUpdate");
            Object.RunPendingDestroys();
        }

        static IEnumerable<MonoBehaviour> Scripts() => Behaviour.awake.OfType<MonoBehaviour>().ToArray();

        /// <summary>A tap on the object: pointer down, up and click, as the event system delivers them.</summary>
        public static void Tap(GameObject go) => EventSystems.Pointer.Tap(go);

        /// <summary>A drag from one object, dropped on another.</summary>
        public static void Drag(GameObject from, GameObject to) => EventSystems.Pointer.Drag(from, to);

        static readonly Stopwatch background = new();

        /// <summary>OnApplicationPause(paused) on every awoken MonoBehaviour of an active object.</summary>
        public static void ApplicationPause(bool paused)
        {
            if (paused) background.Restart();
            else
            {
                background.Stop();
                Time.realtimeD += background.Elapsed.TotalSeconds;
            }
            foreach (MonoBehaviour mb in Scripts())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) mb.CallMessage("OnApplicationPause", paused);
            // The engine calls these at the start of a frame, whose end carries out their destroys.
            Object.RunPendingDestroys();
        }
    }
}
