// Stand-in for the Unity engine: coroutines and the yield instructions the game waits on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Resumes the coroutine once <c>seconds</c> of scaled time have passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Resumes the coroutine once <c>time</c> seconds of unscaled time have passed.</summary>
    public class WaitForSecondsRealtime
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) => waitTime = time;
    }

    /// <summary>A background operation (a scene load, a web request); a coroutine yielding it resumes when it is done.</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>A scene load waits (at progress 0.9) while this is false.</summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>
    /// A running coroutine: its first step runs in StartCoroutine, later steps in the frame's coroutine
    /// pass once what it yielded is over (null or a number: the next frame). It stops when its object is
    /// destroyed or deactivated.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> running = new();

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string method;
        readonly Stack<IEnumerator> stack = new();
        internal bool done;
        object waitingOn;
        int resumeFrame;
        double resumeTime;

        Coroutine(MonoBehaviour owner, IEnumerator root, string method)
        {
            this.owner = owner;
            this.root = root;
            this.method = method;
            stack.Push(root);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.live || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine, method);
            running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal void Stop() => done = true;

        internal static void StopWhere(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running)
                if (match(c)) c.done = true;
        }

        /// <summary>The frame's coroutine pass.</summary>
        internal static void RunAll()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.Ready()) c.Step();
            running.RemoveAll(c => c.done);
        }

        bool Ready() => Time.frameCount >= resumeFrame && waitingOn switch
        {
            WaitForSeconds => Time.timeD >= resumeTime,
            WaitForSecondsRealtime => Time.realtimeD >= resumeTime,
            AsyncOperation operation => operation.isDone,
            Coroutine inner => inner.done,
            _ => true,
        };

        void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = top.Current;
                resumeFrame = Time.frameCount + 1;
                resumeTime = waitingOn switch
                {
                    WaitForSeconds w => Time.timeD + w.seconds,
                    WaitForSecondsRealtime r => Time.realtimeD + r.waitTime,
                    _ => 0,
                };
                return;
            }
        }
    }
}
