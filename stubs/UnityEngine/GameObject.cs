// Stand-in for UnityEngine.GameObject (Unity engine): active state, components and their lifecycle,
// tags, clones, and the blank placeholders that stand in for a prefab's serialized references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool activeSelfValue = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            all.Add(this);
            foreach (Type type in components) AddComponent(type);
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) HierarchyActiveChanged(!was);
        }

        internal void HierarchyActiveChanged(bool nowActive)
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) b.ActiveChanged(nowActive);
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.HierarchyActiveChanged(nowActive);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform) && transform is RectTransform) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                components.Remove(transform);
                transform.MoveTo(t);
                transform = t;
                components.Insert(0, t);
                t.gameObject = this;
                return t;
            }
            Attach(c);
            Placeholders.Fill(c);
            if (c is Behaviour b) b.Created(activeInHierarchy);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal void Detach(Component c) { components.Remove(c); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        }

        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.CallByName(methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                GameObject root = all.FirstOrDefault(g => g.activeInHierarchy && g.transform.parent == null && g.name == parts[0]);
                Transform found = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
                return parts.Length == 1 ? root : found?.gameObject;
            }
            return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            bool wasActive = activeInHierarchy;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) b.Destroying(wasActive);
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            transform.SetParent(null);
            all.Remove(this);
        }

        /// <summary>A prefab asset from its data: outside the scene, its components (by type name, with their
        /// serialized fields) and its "children" (by name, each a prefab's data) not woken; Instantiate makes
        /// live copies.</summary>
        internal static GameObject Prefab(string name, string json)
        {
            GameObject prefab = PrefabObject(name, Newtonsoft.Json.Linq.JObject.Parse(json));
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true)) all.Remove(t.gameObject);
            return prefab;
        }

        static GameObject PrefabObject(string name, Newtonsoft.Json.Linq.JObject data)
        {
            var prefab = new GameObject(name) { activeSelfValue = false };
            Apply(prefab, data);
            prefab.activeSelfValue = true;
            return prefab;
        }

        /// <summary>A prefab's data on an object: its "children" (by name, each an object's data) first, then
        /// its components (by type name, with their serialized fields), added where missing.</summary>
        internal static void Apply(GameObject go, Newtonsoft.Json.Linq.JObject data)
        {
            if (data["children"] is Newtonsoft.Json.Linq.JObject children)
                foreach (var child in children)
                    Child(child.Key, go.transform, (Newtonsoft.Json.Linq.JObject)child.Value);
            foreach (var pair in data)
            {
                if (pair.Key == "children") continue;
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(pair.Key)).First(t => t != null);
                JsonUtility.FromJsonOverwrite(pair.Value.ToString(), go.GetComponent(type) ?? go.AddComponent(type));
            }
        }

        /// <summary>A new object below a parent, made from its data while inactive, so its components wake with their values.</summary>
        internal static GameObject Child(string name, Transform parent, Newtonsoft.Json.Linq.JObject data)
        {
            var go = new GameObject(name) { activeSelfValue = false };
            go.transform.SetParent(parent, false);
            Apply(go, data);
            go.SetActive(true);
            return go;
        }

        /// <summary>Copies a hierarchy with its components; references inside the copied hierarchy point at the copies.</summary>
        internal static GameObject CloneHierarchy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyObjects(original, map);
            root.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            if (parent != null) root.transform.SetParent(parent, false);
            WakeCopies(root);
            return root;
        }

        static GameObject CopyObjects(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelfValue = original.activeSelfValue };
            map[original] = copy;
            copy.components.Clear();
            Transform t = (Transform)original.transform.CopyFields();
            t.ResetHierarchy();
            copy.transform = t;
            copy.Attach(t);
            map[original.transform] = t;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)c.CopyFields();
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
                CopyObjects(child.gameObject, map).transform.SetParent(t, false);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType(), typeof(Component)))
                f.SetValue(c, RemapValue(f.GetValue(c), map));
        }

        static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o != null && map.TryGetValue(o, out Object mapped) ? mapped : value;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(RemapValue(item, map));
                return copy;
            }
            return value;
        }

        static void WakeCopies(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b) b.Created(go.activeInHierarchy);
            foreach (Transform child in go.transform.children.ToArray()) WakeCopies(child.gameObject);
        }
    }
}
