// Stand-in for UnityEngine.JsonUtility (Unity engine): hands on to Newtonsoft.Json with Unity's
// rules (public or [SerializeField] fields only, no properties). A reference to another asset is
// written in a shipped asset file as its Resources path; in a prefab's values, a reference to an object
// is the path of a scene object ("/Root/Child"), or of an object below the one being filled
// ("./Child"), or that object's own data (its components and children), filled into the blank object
// the field holds or made below the one being filled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            Converters = { new AssetPathConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type) { return JsonConvert.DeserializeObject(json, type, settings); }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            Transform outer = owner;
            if (objectToOverwrite is Component c) owner = c.transform;
            try
            {
                JsonConvert.PopulateObject(json, objectToOverwrite, settings);
            }
            finally
            {
                owner = outer;
            }
        }

        /// <summary>The object whose component is being filled: where relative paths and new objects go.</summary>
        [ThreadStatic]
        static Transform owner;

        class UnityFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                    members.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized));
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                // A nested serializable class is filled in place, as Unity does, keeping what the JSON leaves out.
                Type type = property.PropertyType;
                if (type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && !typeof(System.Collections.IEnumerable).IsAssignableFrom(type))
                    property.ObjectCreationHandling = ObjectCreationHandling.Reuse;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (contract.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface && !objectType.IsValueType)
                    contract.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                return contract;
            }
        }

        class AssetPathConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.String)
                {
                    string path = (string)reader.Value;
                    if (!path.StartsWith("/") && !path.StartsWith("./")) return Resources.Load(path, objectType);
                    Transform found = path.StartsWith("/") ? GameObject.Find(path)?.transform : owner?.Find(path.Substring(2));
                    return found == null ? null : objectType == typeof(GameObject) ? found.gameObject : (object)found.GetComponent(objectType);
                }
                bool isObject = objectType == typeof(GameObject) || typeof(Component).IsAssignableFrom(objectType);
                if (reader.TokenType != JsonToken.StartObject || !isObject || owner == null)
                {
                    reader.Skip();
                    return null;
                }
                GameObject go = existingValue is Component c && c ? c.gameObject : existingValue as GameObject;
                string field = reader.Path.Substring(reader.Path.LastIndexOf('.') + 1).Split('[')[0];
                var data = Newtonsoft.Json.Linq.JObject.Load(reader);
                if (go) GameObject.Apply(go, data);
                else go = GameObject.Child(field, owner, data);
                return objectType == typeof(GameObject) ? go : go.GetComponent(objectType) ?? go.AddComponent(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(value is Object o && o ? o.name : null);
            }
        }
    }
}
