// Part of the Unity engine stand-in: what a prefab would supply. When a component is added, each
// null serialized reference gets a blank stand-in (a child GameObject carrying the component, or a
// blank asset), and null strings, arrays and lists become empty, as Unity's deserializer leaves them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 5;
        static readonly List<Type> chain = new List<Type>();

        internal static void Fill(Component c)
        {
            if (!(c is MonoBehaviour) || chain.Count >= MaxDepth || chain.Contains(c.GetType())) return;
            chain.Add(c.GetType());
            try
            {
                FillObject(c, c.GetType(), c.transform, 0);
            }
            finally
            {
                chain.RemoveAt(chain.Count - 1);
            }
        }

        internal static void FillCollections(object target)
        {
            foreach (FieldInfo f in Object.SerializedFields(target.GetType(), typeof(Object)))
                if (f.GetValue(target) == null && Collection(f.FieldType) is object empty) f.SetValue(target, empty);
        }

        static void FillObject(object target, Type type, Transform owner, int nesting)
        {
            foreach (FieldInfo f in Object.SerializedFields(type, typeof(Component)))
            {
                object value = f.GetValue(target);
                if (value is Object o ? o : value != null) continue;
                object blank = Blank(f.FieldType, f.Name, owner, nesting);
                if (blank != null) f.SetValue(target, blank);
            }
        }

        /// <summary>
        /// Unity leaves a null reference to a GameObject, component or asset as null; here such a
        /// field gets a new child GameObject named after the field, parented under the component's
        /// transform, or a new asset of that type.
        /// </summary>
        static object Blank(Type type, string name, Transform owner, int nesting)
        {
            object empty = Collection(type);
            if (empty != null) return empty;
            if (type == typeof(string)) return "";
            if (type == typeof(GameObject)) return Child(name, owner);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || chain.Contains(type) || chain.Count >= MaxDepth) return null;
                GameObject go = Child(name, owner);
                return go.AddComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
                var asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            if (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false)
                && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && nesting < MaxDepth)
            {
                object instance = Activator.CreateInstance(type);
                FillObject(instance, type, owner, nesting + 1);
                return instance;
            }
            return null;
        }

        static object Collection(Type type)
        {
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            return null;
        }

        static GameObject Child(string name, Transform owner)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner, false);
            return go;
        }
    }
}
