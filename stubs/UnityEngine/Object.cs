// Stand-in for UnityEngine.Object (Unity engine): identity, names, destroy at the end of the frame,
// instantiate as a clone, and the "destroyed object equals null" rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int instanceId = ++nextId;
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return objectName ?? (this is Component c && c.gameObject != null ? c.gameObject.name : ""); }
            // Setting a component's name here gives only that component its own name and leaves
            // its GameObject's name unchanged; in Unity a component and its GameObject share one
            // name, so the GameObject is renamed.
            set { objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }

        public override int GetHashCode() { return instanceId; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            EngineLoop.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!obj) return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // When target is a child, its root is marked here; Unity applies this only to root
            // objects and logs a warning for a child.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            T clone = (T)Clone(original, parent);
            return clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Clone(original, null);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }

        public static Object Instantiate(Object original) { return Clone(original, null); }

        static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go) return GameObject.CloneHierarchy(go, parent);
            if (original is Component c) return GameObject.CloneHierarchy(c.gameObject, parent).GetComponent(c.GetType());
            Object copy = original.CopyFields();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>A new object of the same type whose serialized state is a copy of this one's.</summary>
        internal Object CopyFields()
        {
            // MemberwiseClone copies every field and shares arrays, lists and nested objects with
            // the original; Unity's Instantiate copies only serialized fields and gives the clone
            // its own copies of them.
            Object copy = (Object)MemberwiseClone();
            // Handlers added at run time (C# events) are not serialized, so a copy starts without them.
            for (Type t = GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, null);
            copy.instanceId = ++nextId;
            copy.destroyed = false;
            copy.OnCopied();
            return copy;
        }

        internal virtual void OnCopied() { }

        /// <summary>Fields that Unity serializes: public or [SerializeField], not static, not [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
        {
            for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly)
                        yield return f;
        }
    }
}
