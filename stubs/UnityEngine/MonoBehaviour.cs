// Stand-in for UnityEngine.MonoBehaviour (Unity engine): scripts with coroutines and invokes,
// advanced by EngineLoop.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            EngineLoop.coroutines.Add(co);
            co.Step(EngineLoop.Phase.Immediate);
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(methodName, value);
            // When no method has that name and parameter count, m is null and Invoke throws a
            // NullReferenceException here; Unity instead logs an error that the coroutine could
            // not be started.
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in EngineLoop.coroutines.ToArray())
                if (co.owner == this && co.Root == routine) co.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in EngineLoop.coroutines.ToArray())
                if (co.owner == this && co.Root.GetType().Name.StartsWith("<" + methodName + ">")) co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineLoop.coroutines.ToArray())
                if (co.owner == this) co.Stop();
        }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == this); }

        public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public bool IsInvoking(string methodName) { return EngineLoop.invokes.Exists(i => i.owner == this && i.method == methodName); }

        public bool IsInvoking() { return EngineLoop.invokes.Exists(i => i.owner == this); }

        public static void print(object message) { Debug.Log(message); }

        MethodInfo FindMethod(string methodName, object value)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1)) return m;
            return null;
        }

        internal void CallByName(string methodName, object value)
        {
            MethodInfo m = FindMethod(methodName, value) ?? FindMethod(methodName, null);
            if (m == null) return;
            try
            {
                object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
