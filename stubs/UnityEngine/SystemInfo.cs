// Stand-in for UnityEngine.SystemInfo (Unity engine): the device's id and name, settable by the host or a test.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = System.Environment.MachineName;
        public static string deviceName { get; set; } = System.Environment.MachineName;
    }
}
