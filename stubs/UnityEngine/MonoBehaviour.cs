// Stand-in for the Unity engine: MonoBehaviour with its lifecycle, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private bool awoken, started, onEnableCalled;
        internal List<Coroutine> routines = new List<Coroutine>();
        internal List<Frames.Timer> invokes = new List<Frames.Timer>();

        public bool useGUILayout = true;

        internal void WakeIfActive()
        {
            if (!gameObject.activeInHierarchy) return;
            if (!awoken)
            {
                awoken = true;
                Frames.live.Add(this);
                CallMessage("Awake");
            }
            if (enabled && !destroyed && !onEnableCalled && gameObject.activeInHierarchy)
            {
                onEnableCalled = true;
                CallMessage("OnEnable");
            }
        }

        internal void Sleep()
        {
            StopAllCoroutines();
            if (onEnableCalled)
            {
                onEnableCalled = false;
                CallMessage("OnDisable");
            }
        }

        internal void EnabledChanged()
        {
            if (enabled) WakeIfActive();
            else if (onEnableCalled)
            {
                onEnableCalled = false;
                CallMessage("OnDisable");
            }
        }

        internal override void ClonedFrom(Component original)
        {
            awoken = started = onEnableCalled = false;
            routines = new List<Coroutine>();
            invokes = new List<Frames.Timer>();
        }

        internal override void DestroyComponent()
        {
            if (destroyed) return;
            if (gameObject != null && gameObject.activeInHierarchy) Sleep();
            CancelInvoke();
            if (awoken) CallMessage("OnDestroy");
            base.DestroyComponent();
            Frames.live.Remove(this);
        }

        internal void Tick(string message)
        {
            if (destroyed || !isActiveAndEnabled) return;
            if (!started)
            {
                started = true;
                CallMessage("Start");
                if (destroyed || !isActiveAndEnabled) return;
            }
            CallMessage(message);
        }

        internal bool Started { get { return started; } }

        internal object CallMessage(string name)
        {
            MethodInfo m = Lifecycle.Find(GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            object r = Lifecycle.Call(this, m, null);
            if (r is IEnumerator e) StartCoroutine(e);
            return r;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            routines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Lifecycle.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(e);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.ToArray()) if (c.Runs(routine)) c.Stop(); }

        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }

        public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.ToArray()) if (c.methodName == methodName) c.Stop(); }

        public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Frames.Timer timer = null;
            timer = Frames.After(time, () =>
            {
                if (repeatRate <= 0 || destroyed) invokes.Remove(timer);
                if (destroyed) timer.Cancel();
                else if (gameObject.activeInHierarchy) CallMessage(methodName);
            }, repeatRate);
            timer.name = methodName;
            invokes.Add(timer);
        }

        public void CancelInvoke() { foreach (Frames.Timer t in invokes.ToArray()) t.Cancel(); invokes.Clear(); }

        public void CancelInvoke(string methodName)
        {
            foreach (Frames.Timer t in invokes.ToArray())
                if (t.name == methodName) { t.Cancel(); invokes.Remove(t); }
        }

        public bool IsInvoking() { return invokes.Count > 0; }

        public bool IsInvoking(string methodName) { return invokes.Any(t => t.name == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is only 0 or 1, following isDone, unlike Unity, which reports values in between
        /// while an operation loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private readonly IEnumerator first;
        private object waitingOn;
        private float resumeAt;
        internal string methodName;
        internal bool done;
        private int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            first = routine;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator e) { return first == e || stack.Contains(e); }

        internal bool WaitsOnWeb { get { return !done && waitingOn is WWW; } }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || (!endOfFrame && steppedFrame == Time.frameCount)) return false;
            switch (waitingOn)
            {
                case null: return !endOfFrame;
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= resumeAt;
                case WWW w: return !endOfFrame && w.isDone;
                case AsyncOperation a: return !endOfFrame && a.isDone;
                case Coroutine c: return !endOfFrame && c.done;
                // WaitForFixedUpdate lands here and resumes like yield return null on the next
                // frame, unlike Unity, which resumes it after the next physics step.
                default: return !endOfFrame;
            }
        }

        // Runs the routine up to its next yield; nested enumerators run at once, as in Unity.
        internal void Step()
        {
            waitingOn = null;
            steppedFrame = Time.frameCount;
            while (!done && stack.Count > 0)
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
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = y;
                if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
                return;
            }
            Stop();
        }
    }
}
