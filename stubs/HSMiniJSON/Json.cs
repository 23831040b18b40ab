// Stands in for HSMiniJSON, the small JSON library bundled with the analytics SDK (reading and writing
// hand on to Newtonsoft.Json; objects read as Dictionary<string, object>, arrays as List<object>).
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HSMiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>The value that the text holds, or null when it is not JSON.</summary>
        public static object Deserialize(string json)
        {
            try
            {
                return Plain(JToken.Parse(json));
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        static object Plain(JToken token)
        {
            switch (token)
            {
                case JObject o: return o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JArray a: return a.Select(Plain).ToList();
                case JValue v: return v.Value;
                default: return null;
            }
        }
    }
}
