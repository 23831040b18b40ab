// Stand-in for UnityEngine.Application (Unity engine): the platform facts the game reads, a data
// folder that the host or a test chooses, and the log event.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { English = 10, Spanish = 34, Unknown = 42 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Defaults to a folder under the system temp folder, where Unity fixes the path per
        /// platform and product.
        /// </summary>
        static string dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");

        /// <summary>Settable here: the host or a test chooses the folder.</summary>
        public static string persistentDataPath
        {
            get { return dataPath; }
            set { dataPath = value; }
        }

        public static string temporaryCachePath { get { return System.IO.Path.Combine(dataPath, "cache"); } }
        public static string version = "1.0.0";
        public static string identifier = "com.game.app";
        public static string productName = "Game";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static bool isPlaying = true;

        /// <summary>Recorded, not followed: there is no browser here.</summary>
        public static string lastOpenedURL;

        public static void OpenURL(string url) { lastOpenedURL = url; }

        /// <summary>
        /// Only writes a log line; Unity's Quit ends the player, though the editor ignores it.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }

        internal static void Report(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
