namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Bakes the scene's ambient light (RenderSettings sky, equator and ground colours) as seen
    /// along each vertex's world normal.
    /// </summary>
    public class MMData_IndirectLighting : MMData
    {
        public enum SAMPLING_TYPE { Smooth, Flat }

        public SAMPLING_TYPE samplingType = SAMPLING_TYPE.Smooth;

        public MMData_IndirectLighting()
        {
        }

        public MMData_IndirectLighting(MMData_IndirectLighting _data)
        {
            isEnabled = _data.isEnabled;
            samplingType = _data.samplingType;
        }
    }
}
