// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with the life cycle as Unity runs it
// (Awake and OnEnable on activation, Start before the first Update, OnDisable, OnDestroy),
// coroutines and Invoke, and the yield instructions. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Drives a component's life cycle and its timed work. UpdateLifeCycle runs whenever activity
    /// or the enabled flag changes: the first time the component is live it runs Awake and
    /// registers with EngineLoop, then it pairs OnEnable with OnDisable, and it stops every
    /// coroutine when the component is no longer live. Dispose ends with OnDestroy and unregisters.
    /// StartCoroutine wraps the routine in a Coroutine, runs it to its first yield at once and
    /// keeps it in coroutines. IsReady tells, for each phase of the frame, when its wait is over,
    /// and Advance resumes it. Invoke and InvokeRepeating queue calls by method name, which
    /// RunInvokes makes once Time.time reaches them.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool enableCalled;
        [NonSerialized] internal bool disposed;
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        [NonSerialized] internal readonly List<InvokeCall> invokes = new List<InvokeCall>();

        public bool useGUILayout = true;

        /// <summary>Runs Awake, OnEnable or OnDisable as the object's activity and enabled flag now ask.</summary>
        internal void UpdateLifeCycle(bool live)
        {
            if (disposed) return;
            if (live && !awoken)
            {
                awoken = true;
                EngineLoop.Register(this);
                Messages.Call(this, "Awake", null, true);
                if (destroyed || !gameObject.IsLive) return;
            }
            bool shouldBeEnabled = live && enabled;
            if (shouldBeEnabled && !enableCalled)
            {
                enableCalled = true;
                Messages.Call(this, "OnEnable", null, true);
            }
            else if (!shouldBeEnabled && enableCalled)
            {
                enableCalled = false;
                Messages.Call(this, "OnDisable", null, true);
            }
            if (!live) StopAllCoroutines();
        }

        internal void Dispose()
        {
            if (disposed) return;
            if (enableCalled)
            {
                enableCalled = false;
                Messages.Call(this, "OnDisable", null, true);
            }
            disposed = true;
            if (awoken) Messages.Call(this, "OnDestroy", null, true);
            StopAllCoroutines();
            invokes.Clear();
            EngineLoop.Unregister(this);
        }

        #region Coroutines

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            foreach (var m in Messages.Find(GetType(), methodName))
            {
                object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
                if (r is IEnumerator e)
                {
                    Coroutine c = StartCoroutine(e);
                    c.methodName = methodName;
                    return c;
                }
            }
            return null;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.Runs(routine)) c.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Stop();
        }

        #endregion

        #region Invoke

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new InvokeCall { methodName = methodName, at = Time.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeCall { methodName = methodName, at = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.methodName == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes.Exists(i => i.methodName == methodName); }

        /// <summary>Calls the invokes that are due.</summary>
        internal void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (disposed || !gameObject.IsLive) return;
                if (!invokes.Contains(call) || Time.time < call.at) continue;
                if (call.repeat >= 0) call.at += Math.Max(call.repeat, 0.0001f);
                else invokes.Remove(call);
                Messages.Call(this, call.methodName, null, true);
            }
        }

        internal class InvokeCall
        {
            public string methodName;
            public float at;
            public float repeat;
        }

        #endregion

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float until;

        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return predicate(); } }
    }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingFor;
        private float resumeAt;
        internal string methodName;

        internal bool IsDone { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }

        internal void Stop()
        {
            IsDone = true;
            stack.Clear();
            owner.coroutines.Remove(this);
        }

        /// <summary>True when what it waits for has come about in this phase of the frame.</summary>
        internal bool IsReady(EngineLoop.Phase phase)
        {
            if (IsDone) return false;
            switch (waitingFor)
            {
                case null: return phase == EngineLoop.Phase.Update;
                case WaitForEndOfFrame _: return phase == EngineLoop.Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == EngineLoop.Phase.Fixed;
                case WaitForSeconds _: return phase == EngineLoop.Phase.Update && Time.time >= resumeAt;
                case Coroutine c: return phase == EngineLoop.Phase.Update && c.IsDone;
                case AsyncOperation op: return phase == EngineLoop.Phase.Update && op.isDone;
                case CustomYieldInstruction y: return phase == EngineLoop.Phase.Update && !y.keepWaiting;
                default: return phase == EngineLoop.Phase.Update;
            }
        }

        /// <summary>Runs the routine up to its next yield.</summary>
        internal void Advance()
        {
            while (!IsDone && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (IsDone) return;
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = current;
                if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            if (!IsDone) Stop();
        }
    }
}
