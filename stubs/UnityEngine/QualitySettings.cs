// Stand-in for UnityEngine.QualitySettings and ColorSpace (Unity engine): the project's colour space,
// which the host or a test chooses (Unity reads it from the player settings).
namespace UnityEngine
{
    public enum ColorSpace { Uninitialized = -1, Gamma = 0, Linear = 1 }

    public static class QualitySettings
    {
        public static ColorSpace activeColorSpace { get; set; } = ColorSpace.Gamma;
    }
}
