// Stand-in for Fabric's Crashlytics crash reporting: a custom exception report goes to the log.
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void RecordCustomException(string name, string reason, string stackTraceString)
        {
            Debug.LogWarning("Crashlytics: " + name + ": " + reason);
        }
    }
}
