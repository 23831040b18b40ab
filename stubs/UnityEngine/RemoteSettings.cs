// Stand-in for UnityEngine.RemoteSettings (Unity's remote settings service): no service is reachable,
// so every key reads as the default the game passes until the host or a test delivers remote values
// (Deliver), which arrive on a later frame with the Updated event, as a fetch's answer does.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }

        public static bool GetBool(string key, bool defaultValue) { return values.TryGetValue(key, out object v) ? (bool)v : defaultValue; }

        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }

        public static void Deliver(IDictionary<string, object> remote)
        {
            EngineLoop.Post(() =>
            {
                foreach (KeyValuePair<string, object> pair in remote) values[pair.Key] = pair.Value;
                Updated?.Invoke();
            });
        }

        internal static void Reset()
        {
            values.Clear();
            Updated = null;
        }
    }
}
