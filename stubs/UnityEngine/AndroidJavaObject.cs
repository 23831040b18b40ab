// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity engine's Java bridge).
// There is no Java VM here: every call is recorded in AndroidJavaObject.calls, and the answers are
// plain values (an object stands for the Java object a call would return).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>One recorded call: the Java class or object it was made on, the member and the arguments.</summary>
        public class JavaCall
        {
            public string target;
            public string member;
            public object[] args;
            public override string ToString() { return target + "." + member + "(" + string.Join(", ", args) + ")"; }
        }

        public static readonly List<JavaCall> calls = new List<JavaCall>();

        public string javaName { get; }

        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
            Record("<init>", args);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Answer<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Answer<T>(methodName);
        }

        public T Get<T>(string fieldName) { return GetStatic<T>(fieldName); }

        public T GetStatic<T>(string fieldName)
        {
            Record("get:" + fieldName, new object[0]);
            return Answer<T>(fieldName);
        }

        public void Set<T>(string fieldName, T value) { Record("set:" + fieldName, new object[] { value }); }

        public void SetStatic<T>(string fieldName, T value) { Record("set:" + fieldName, new object[] { value }); }

        void Record(string member, object[] args)
        {
            calls.Add(new JavaCall { target = javaName, member = member, args = args ?? new object[0] });
        }

        /// <summary>A Java object answer stands for the result; a string answer is the member's own name.</summary>
        T Answer<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(javaName + "." + member, true);
            if (typeof(T) == typeof(string)) return (T)(object)member;
            return default(T);
        }

        AndroidJavaObject(string name, bool result) { javaName = name; }

        public void Dispose() { }

        public override string ToString() { return javaName; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}
