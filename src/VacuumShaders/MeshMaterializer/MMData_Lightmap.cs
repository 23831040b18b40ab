namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Bakes the renderer's (or terrain's) lightmap from LightmapSettings into the colours, read
    /// with uv2, or with uv when uv2 is missing and readLightmapUsingUV1 is set.
    /// </summary>
    public class MMData_Lightmap : MMData
    {
        public enum SAMPLING_TYPE { Smooth, FlatHard, FlatSmooth, FlatSmoother }

        public bool readLightmapUsingUV1;
        public SAMPLING_TYPE samplingType = SAMPLING_TYPE.Smooth;

        public MMData_Lightmap()
        {
        }

        public MMData_Lightmap(MMData_Lightmap _data)
        {
            isEnabled = _data.isEnabled;
            readLightmapUsingUV1 = _data.readLightmapUsingUV1;
            samplingType = _data.samplingType;
        }
    }
}
