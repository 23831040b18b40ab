// Stand-in for UnityEngine.Resources (Unity engine): loads the data assets shipped under
// Resources/ (copied beside the program). A ScriptableObject is a .json
// file of its serialized fields (an asset of a subclass names it in "m_Script"), a TextAsset any file, a
// prefab a .prefab file (JSON: each component's type name with its serialized fields; another file asked
// for as a prefab is a blank object); art that is not shipped is a blank asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The folder of shipped assets; the host or a test may point it elsewhere.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out Object cached) && cached) return cached;
            string file = FindFile(path);
            Object asset = null;
            if (file != null && file.EndsWith(".prefab") && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject prefab = GameObject.Prefab(Path.GetFileName(path), File.ReadAllText(file));
                asset = typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            else if (file != null && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string json = File.ReadAllText(file);
                ScriptableObject so = ScriptableObject.CreateInstance(AssetType(json, type));
                JsonUtility.FromJsonOverwrite(json, so);
                asset = so;
            }
            else if (file != null && (type == typeof(TextAsset) || type == typeof(Object)))
            {
                asset = new TextAsset(File.ReadAllBytes(file));
            }
            else if (file != null && type == typeof(GameObject))
            {
                // A prefab is not written: a shipped placeholder file stands for it, loaded as a blank,
                // inactive object.
                GameObject prefab = new GameObject();
                prefab.SetActive(false);
                asset = prefab;
            }
            else if (file == null && !typeof(ScriptableObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)
                && type != typeof(GameObject) && type != typeof(TextAsset) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                asset = (Object)Activator.CreateInstance(type);
            }
            if (asset == null) return null;
            asset.name = Path.GetFileName(path);
            loaded[(path, type)] = asset;
            return asset;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest { asset = Load(path), isDone = true };
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).Where(a => a != null).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        public static void UnloadAsset(Object asset) { }

        /// <summary>An asset of a subclass of the type asked for names its class in "m_Script", as Unity's asset files do.</summary>
        static Type AssetType(string json, Type type)
        {
            string script = (string)Newtonsoft.Json.Linq.JObject.Parse(json)["m_Script"];
            Type named = script == null ? null : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
            return named != null && type.IsAssignableFrom(named) ? named : type;
        }

        static string FindFile(string path)
        {
            string folder = Path.GetDirectoryName(Path.Combine(root, path));
            if (!Directory.Exists(folder)) return null;
            string name = Path.GetFileName(path);
            return Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
        }

        internal static void Reset() { loaded.Clear(); }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
