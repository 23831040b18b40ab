// Stand-in for UnityEngine.RenderSettings (Unity engine): the scene's ambient light colours, with
// Unity's defaults.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }

        static RenderSettings() { Reset(); }

        internal static void Reset()
        {
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f);
            ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f);
            ambientGroundColor = new Color(0.047f, 0.043f, 0.035f);
        }
    }
}
