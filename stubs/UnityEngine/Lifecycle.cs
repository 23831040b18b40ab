// Part of the Unity engine stand-in: finds and calls the message methods (Awake, Start, Update...)
// that scripts declare, public or private, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            cache[(type, name)] = found;
            return found;
        }

        /// <summary>A message method of an object that is not a scene component (a ScriptableObject).</summary>
        internal static void CallPlain(Object o, string name)
        {
            MethodInfo m = null;
            for (Type t = o.GetType(); t != null && m == null && t != typeof(Object); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            try
            {
                m?.Invoke(o, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static bool Has(Behaviour b, string name) { return Find(b.GetType(), name) != null; }

        /// <summary>Calls a message method; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Call(Behaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, null);
                if (result is System.Collections.IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
