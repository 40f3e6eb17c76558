// Stand-in for the Unity engine: the host part. Unity's player runs the frames; here the host (the example
// program, or a test) calls Frames.Run or Frames.RunUntil, and each frame runs Update, Invoke timers,
// coroutines, LateUpdate and end-of-frame coroutines, as the player does.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Frames
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        private static readonly List<Timer> timers = new List<Timer>();
        internal static readonly Stopwatch clock = Stopwatch.StartNew();

        // Real time a frame lasts at the least, in milliseconds.
        public static int FrameMilliseconds = 10;

        internal sealed class Timer
        {
            internal float at, repeat;
            internal Action action;
            internal string name;
            internal bool cancelled;
            public void Cancel() { cancelled = true; }
        }

        internal static Timer After(float seconds, Action action, float repeat = -1f)
        {
            Timer t = new Timer { at = Time.time + Math.Max(0f, seconds), repeat = repeat, action = action };
            timers.Add(t);
            return t;
        }

        // Runs one frame.
        public static void Step()
        {
            long start = clock.ElapsedMilliseconds;
            Time.BeginFrame();
            foreach (MonoBehaviour mb in live.ToArray()) mb.Tick("Update");
            foreach (Timer t in timers.ToArray())
            {
                if (t.cancelled) { timers.Remove(t); continue; }
                if (Time.time < t.at) continue;
                if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
                try { t.action(); } catch (Exception e) { Debug.LogException(e); }
            }
            RunCoroutines(false);
            foreach (MonoBehaviour mb in live.ToArray()) if (mb.Started) mb.Tick("LateUpdate");
            RunCoroutines(true);
            int rest = FrameMilliseconds - (int)(clock.ElapsedMilliseconds - start);
            if (rest > 0) Thread.Sleep(rest);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in live.ToArray())
                foreach (Coroutine c in mb.routines.ToArray())
                    if (c.Ready(endOfFrame)) c.Step();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        // Whether a coroutine still waits on a web request: its answer has not been taken in yet.
        public static bool Downloading { get { return live.Any(mb => mb.routines.Any(c => c.WaitsOnWeb)); } }

        // Runs frames until the condition holds or the seconds pass; tells whether it held.
        public static bool RunUntil(Func<bool> condition, float seconds = 10f)
        {
            long end = clock.ElapsedMilliseconds + (long)(seconds * 1000);
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > end) return false;
                Step();
            }
            return true;
        }

        // Ends the scene: every object is destroyed and every timer dropped.
        public static void Clear()
        {
            foreach (GameObject go in GameObject.all.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
            timers.Clear();
            live.Clear();
        }
    }
}
