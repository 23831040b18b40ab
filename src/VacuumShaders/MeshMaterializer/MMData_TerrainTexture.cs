namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Bakes the terrain's splat textures, weighted by its alphamaps, into the vertex colours.
    /// </summary>
    public class MMData_TerrainTexture : MMData
    {
        public enum ALPHA { TextureAlpha, TextureAlphaInvert, One, Zero }

        //*** Same numbering as the other sampling enums: 0 per corner, 1 centre, 2 corner average, 3 both
        public enum SAMPLING_TYPE { Smooth, FlatHard, FlatSmooth, FlatSmoother }

        public ALPHA alpha = ALPHA.One;
        public SAMPLING_TYPE samplingType = SAMPLING_TYPE.Smooth;

        public MMData_TerrainTexture()
        {
            isEnabled = true;
        }

        public MMData_TerrainTexture(MMData_TerrainTexture _data)
        {
            isEnabled = _data.isEnabled;
            alpha = _data.alpha;
            samplingType = _data.samplingType;
        }
    }
}
