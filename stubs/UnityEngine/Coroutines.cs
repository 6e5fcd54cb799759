// Stand-in for the Unity engine: coroutines, yield instructions and Invoke timers, stepped by Host.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        readonly float waitTime;
        double until = -1;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        internal bool keepWaiting
        {
            get
            {
                // Real time here is the frame count times 0.02 s, not the wall clock that Unity's
                // WaitForSecondsRealtime reads.
                if (until < 0) until = Time.ut + waitTime;
                bool wait = Time.ut + 1e-6 < until;
                if (!wait) until = -1;
                return wait;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Realtime, Routine, Operation, EndOfFrame, Fixed }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Wait wait;
        internal object waitOn;
        internal double until;
        internal int frame;

        internal Coroutine()
        {
        }
    }

    internal static class Scheduler
    {
        sealed class Call
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
        }

        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Call> invokes = new List<Call>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Host.Report(e);
                more = false;
            }
            if (co.done) return;
            if (!more)
            {
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            co.frame = Time.frameCount;
            co.waitOn = y;
            switch (y)
            {
                case WaitForSeconds w:
                    co.wait = Coroutine.Wait.Seconds;
                    co.until = Time.t + w.seconds;
                    break;
                case WaitForEndOfFrame:
                    co.wait = Coroutine.Wait.EndOfFrame;
                    break;
                case WaitForFixedUpdate:
                    co.wait = Coroutine.Wait.Fixed;
                    break;
                case Coroutine:
                    co.wait = Coroutine.Wait.Routine;
                    break;
                case AsyncOperation:
                    co.wait = Coroutine.Wait.Operation;
                    break;
                case WaitForSecondsRealtime r:
                    co.wait = Coroutine.Wait.Realtime;
                    co.until = r.keepWaiting ? 1 : 0;
                    break;
                case IEnumerator nested:
                    co.wait = Coroutine.Wait.Routine;
                    co.waitOn = Start(co.owner, nested);
                    break;
                default:
                    co.wait = Coroutine.Wait.Frame;
                    break;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame >= Time.frameCount) return false;
            switch (co.wait)
            {
                case Coroutine.Wait.Frame: return true;
                case Coroutine.Wait.Seconds: return Time.t + 1e-6 >= co.until;
                case Coroutine.Wait.Realtime: return co.until == 0 || !((WaitForSecondsRealtime)co.waitOn).keepWaiting;
                case Coroutine.Wait.Routine: return ((Coroutine)co.waitOn).done;
                case Coroutine.Wait.Operation: return ((AsyncOperation)co.waitOn).isDone;
                default: return false;
            }
        }

        static void Resume(Func<Coroutine, bool> kind, bool checkReady)
        {
            foreach (Coroutine co in running.Where(kind).ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) Finish(co);
                else if (kind(co) && (!checkReady || Ready(co))) Step(co);
            }
        }

        internal static void ResumeFixed() => Resume(c => c.wait == Coroutine.Wait.Fixed, false);
        internal static void ResumeFrame() => Resume(c => c.wait < Coroutine.Wait.EndOfFrame, true);
        internal static void ResumeEndOfFrame() => Resume(c => c.wait == Coroutine.Wait.EndOfFrame, false);

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.Where(c => ReferenceEquals(c.owner, owner)).ToArray()) Finish(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay) =>
            invokes.Add(new Call { owner = owner, name = name, due = Time.t + delay });

        internal static void RunInvokes()
        {
            foreach (Call c in invokes.Where(c => Time.t + 1e-6 >= c.due).OrderBy(c => c.due).ToArray())
            {
                if (!invokes.Remove(c) || c.owner.destroyed) continue;
                MethodInfo m = Reflect.Method(c.owner.GetType(), c.name, null, typeof(MonoBehaviour));
                if (m == null) Debug.LogError("Trying to Invoke method: " + c.owner.GetType().Name + "." + c.name + " couldn't be called.");
                else Host.Call(c.owner, m, null);
            }
        }

        internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(c => ReferenceEquals(c.owner, owner));

        internal static void Clear()
        {
            foreach (Coroutine co in running) co.done = true;
            running.Clear();
            invokes.Clear();
        }
    }
}
