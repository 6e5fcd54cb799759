// Stand-in for the Unity engine: UnityEvent with persistent (scene-wired) and run-time listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        sealed class PersistentCall
        {
            public Object target;
            public string method;
            public object argument;
            public bool hasArgument;
        }

        readonly List<PersistentCall> persistent = new List<PersistentCall>();

        public void AddPersistentListener(Object target, string methodName) =>
            persistent.Add(new PersistentCall { target = target, method = methodName });

        public void AddPersistentListener(Object target, string methodName, object argument) =>
            persistent.Add(new PersistentCall { target = target, method = methodName, argument = argument, hasArgument = true });

        // Persistent calls first (destroyed targets skipped), with their own argument or the event's one.
        protected void InvokePersistent(object dynamicArg, Type dynamicType)
        {
            foreach (PersistentCall c in persistent.ToArray())
            {
                if (c.target == null) continue;
                Type argType = c.hasArgument ? c.argument?.GetType() : dynamicType;
                MethodInfo m = Reflect.Method(c.target.GetType(), c.method, argType, typeof(object));
                if (m == null) Debug.LogError("Missing method " + c.method + " on " + c.target.name);
                else Host.Call(c.target, m, c.hasArgument ? c.argument : dynamicArg);
            }
        }

        /// <summary>
        /// Unlike Unity, where an exception from a listener leaves UnityEvent.Invoke and the
        /// listeners after it are not called, this stub catches it, records it through Host.Report
        /// and goes on with the next listener.
        /// </summary>
        protected static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Host.Report(e);
            }
        }

        // A copy for Instantiate: persistent calls rebound to the copied objects, run-time listeners dropped.
        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall c in persistent)
            {
                copy.persistent.Add(new PersistentCall
                {
                    target = c.target is not null && map.TryGetValue(c.target, out Object t) ? t : c.target,
                    method = c.method,
                    argument = c.argument is Object a && map.TryGetValue(a, out Object b) ? b : c.argument,
                    hasArgument = c.hasArgument
                });
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.RemoveAll(c => c.Equals(call));
        public void RemoveAllListeners() => calls.Clear();

        public void Invoke()
        {
            InvokePersistent(null, null);
            foreach (UnityAction call in calls.ToArray()) Guard(() => call());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, typeof(T0));
            foreach (UnityAction<T0> call in calls.ToArray()) Guard(() => call(arg0));
        }
    }
}
