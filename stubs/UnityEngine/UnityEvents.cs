// Plain stand-in for the Unity engine: UnityEvent with runtime listeners and persistent listeners (target + method name + optional argument).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public sealed class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
        public object m_Argument;   // null: no fixed argument (the event's dynamic value, if any, is passed)
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> m_Runtime = new List<Delegate>();

        public int GetPersistentEventCount() => m_PersistentCalls.Count;
        public Object GetPersistentTarget(int index) => m_PersistentCalls[index].m_Target;
        public string GetPersistentMethodName(int index) => m_PersistentCalls[index].m_MethodName;
        public object GetPersistentArgument(int index) => m_PersistentCalls[index].m_Argument;
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_Argument = argument });
        public void RemoveAllListeners() => m_Runtime.Clear();

        protected void InvokeAll(object[] args)
        {
            foreach (var c in m_PersistentCalls.ToArray())
            {
                if (!c.m_Target) continue;
                var ms = c.m_Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == c.m_MethodName).ToArray();
                object[] a = c.m_Argument != null ? new[] { c.m_Argument } : args;
                var mi = ms.FirstOrDefault(m => m.GetParameters().Length == a.Length) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
                if (mi == null) { Debug.LogError("UnityEvent: no method " + c.m_Target.GetType().Name + "." + c.m_MethodName); continue; }
                // Each listener's exception is logged and the loop moves on to the next listener,
                // unlike Unity, where an exception thrown by a listener propagates out of Invoke
                // and skips the listeners after it.
                try { mi.Invoke(c.m_Target, mi.GetParameters().Length == 0 ? null : a); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
            foreach (var d in m_Runtime.ToArray())
                try { d.DynamicInvoke(args); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Runtime.Add(call);
        public void RemoveListener(UnityAction call) => m_Runtime.Remove(call);
        public void Invoke() => InvokeAll(Array.Empty<object>());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Runtime.Add(call);
        public void RemoveListener(UnityAction<T0> call) => m_Runtime.Remove(call);
        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 });
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => m_Runtime.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => m_Runtime.Remove(call);
        public void Invoke(T0 arg0, T1 arg1) => InvokeAll(new object[] { arg0, arg1 });
    }
}
