// Stand-in for ARFoundation's ARSession (Unity's AR package, UnityEngine.XR.ARFoundation): the
// device's AR camera session. There is no camera here: an enabled session starts and tracks from
// the next frame on; disabling it stops it.
using System;

namespace UnityEngine.XR.ARFoundation
{
    public enum ARSessionState { None, SessionInitializing, SessionTracking }

    public struct ARSessionStateChangedEventArgs
    {
        public ARSessionState state { get; set; }
    }

    public class ARSession : MonoBehaviour
    {
        public static ARSessionState state { get; private set; }
        public static event Action<ARSessionStateChangedEventArgs> stateChanged;

        void OnEnable()
        {
            SetState(ARSessionState.SessionInitializing);
            EngineLoop.Post(() => { if (isActiveAndEnabled) SetState(ARSessionState.SessionTracking); });
        }

        void OnDisable() { SetState(ARSessionState.None); }

        static void SetState(ARSessionState newState)
        {
            state = newState;
            stateChanged?.Invoke(new ARSessionStateChangedEventArgs { state = newState });
        }

        internal static void Reset()
        {
            state = ARSessionState.None;
            stateChanged = null;
        }
    }
}
