// Stand-in for ARFoundation's ARPlaneManager and ARPlane (Unity's AR package): the surfaces that
// the device's AR camera finds. The host or a test says where the device found one (AddPlane);
// a disabled manager finds none.
using System;
using System.Collections.Generic;

namespace UnityEngine.XR.ARFoundation
{
    public class ARPlane : MonoBehaviour { }

    public struct ARPlanesChangedEventArgs
    {
        public List<ARPlane> added { get; set; }
    }

    public class ARPlaneManager : MonoBehaviour
    {
        public event Action<ARPlanesChangedEventArgs> planesChanged;

        /// <summary>The device finds a plane at the given point.</summary>
        public ARPlane AddPlane(Vector3 position)
        {
            if (!isActiveAndEnabled) return null;
            var go = new GameObject("ARPlane");
            go.transform.SetParent(transform, false);
            go.transform.position = position;
            ARPlane plane = go.AddComponent<ARPlane>();
            planesChanged?.Invoke(new ARPlanesChangedEventArgs { added = new List<ARPlane> { plane } });
            return plane;
        }
    }
}
