// Stand-in for UnityEngine.LightmapSettings and LightmapData (Unity engine): the scene's lightmaps,
// which renderers and terrains point at by lightmapIndex.
namespace UnityEngine
{
    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
    }
}
