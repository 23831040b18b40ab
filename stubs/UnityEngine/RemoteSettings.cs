// Stand-in for UnityEngine.RemoteSettings (Unity's remote settings service): no service is reachable,
// so every key reads as the default the game passes.
namespace UnityEngine
{
    public static class RemoteSettings
    {
        public static string GetString(string key, string defaultValue) { return defaultValue; }

        public static bool GetBool(string key, bool defaultValue) { return defaultValue; }

        public static int GetInt(string key, int defaultValue) { return defaultValue; }
    }
}
