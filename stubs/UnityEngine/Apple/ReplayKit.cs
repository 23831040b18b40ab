// Stand-in for UnityEngine.Apple.ReplayKit (Unity engine), the device's screen recorder. Nothing is
// recorded; the recorder holds its state, and the host or a test says whether the device has one.
namespace UnityEngine.Apple.ReplayKit
{
    public static class ReplayKit
    {
        public static bool APIAvailable { get; set; }
        public static bool isRecording { get; private set; }
        public static bool recordingAvailable { get; private set; }

        public static bool StartRecording()
        {
            if (!APIAvailable || isRecording) return false;
            isRecording = true;
            return true;
        }

        public static bool StopRecording()
        {
            if (!isRecording) return false;
            isRecording = false;
            recordingAvailable = true;
            return true;
        }

        public static bool Discard()
        {
            bool had = recordingAvailable;
            recordingAvailable = false;
            return had;
        }

        internal static void Reset()
        {
            APIAvailable = isRecording = recordingAvailable = false;
        }
    }
}
