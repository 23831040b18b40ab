// Stand-in for UnityEngine.Terrain, TerrainData and SplatPrototype (Unity engine): a height field and
// splat alphamaps held in memory; nothing is drawn.
namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

        /// <summary>Height at a world position, relative to the terrain; outside it, at the nearest edge.</summary>
        public float SampleHeight(Vector3 worldPosition)
        {
            Vector3 local = worldPosition - transform.position;
            return terrainData.GetInterpolatedHeight(local.x / terrainData.size.x, local.z / terrainData.size.z);
        }
    }

    public class SplatPrototype
    {
        public Texture2D texture;
        public Vector2 tileSize = new Vector2(15f, 15f);
        public Vector2 tileOffset = Vector2.zero;
    }

    /// <summary>Heights are 0..1 of size.y, indexed [y, x]; alphamaps hold one weight per splat layer, indexed [y, x, layer].</summary>
    public class TerrainData : Object
    {
        float[,] heights = new float[33, 33];
        float[,,] alphamaps = new float[16, 16, 0];
        SplatPrototype[] prototypes = new SplatPrototype[0];

        public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);

        public int heightmapResolution { get { return heights.GetLength(0); } set { heights = new float[value, value]; } }

        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            for (int y = 0; y < values.GetLength(0); y++)
                for (int x = 0; x < values.GetLength(1); x++)
                    heights[yBase + y, xBase + x] = values[y, x];
        }

        /// <summary>Bilinear height at normalised coordinates (clamped to the terrain), in world units.</summary>
        public float GetInterpolatedHeight(float x, float y)
        {
            int last = heights.GetLength(0) - 1;
            float fx = Mathf.Clamp01(x) * last, fy = Mathf.Clamp01(y) * last;
            int x0 = Mathf.Min((int)fx, last - 1), y0 = Mathf.Min((int)fy, last - 1);
            float bottom = Mathf.Lerp(heights[y0, x0], heights[y0, x0 + 1], fx - x0);
            float top = Mathf.Lerp(heights[y0 + 1, x0], heights[y0 + 1, x0 + 1], fx - x0);
            return Mathf.Lerp(bottom, top, fy - y0) * size.y;
        }

        /// <summary>Setting it clears the alphamaps to the first layer.</summary>
        public int alphamapResolution { get { return alphamaps.GetLength(0); } set { ResetAlphamaps(value, alphamapLayers); } }
        public int alphamapWidth { get { return alphamaps.GetLength(1); } }
        public int alphamapHeight { get { return alphamaps.GetLength(0); } }
        public int alphamapLayers { get { return alphamaps.GetLength(2); } }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            var map = new float[height, width, alphamapLayers];
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    for (int l = 0; l < alphamapLayers; l++)
                        map[j, i, l] = alphamaps[y + j, x + i, l];
            return map;
        }

        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            for (int j = 0; j < map.GetLength(0); j++)
                for (int i = 0; i < map.GetLength(1); i++)
                    for (int l = 0; l < map.GetLength(2); l++)
                        alphamaps[y + j, x + i, l] = map[j, i, l];
        }

        /// <summary>One alphamap layer per prototype; setting them clears the alphamaps to the first layer.</summary>
        public SplatPrototype[] splatPrototypes
        {
            get { return (SplatPrototype[])prototypes.Clone(); }
            set { prototypes = (SplatPrototype[])value.Clone(); ResetAlphamaps(alphamapResolution, prototypes.Length); }
        }

        void ResetAlphamaps(int resolution, int layers)
        {
            alphamaps = new float[resolution, resolution, layers];
            for (int y = 0; y < resolution && layers > 0; y++)
                for (int x = 0; x < resolution; x++)
                    alphamaps[y, x, 0] = 1f;
        }
    }
}
