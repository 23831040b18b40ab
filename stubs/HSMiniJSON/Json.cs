// Stands in for HSMiniJSON, the small JSON library bundled with the analytics SDK (writing hands on to
// Newtonsoft.Json).
using Newtonsoft.Json;

namespace HSMiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
