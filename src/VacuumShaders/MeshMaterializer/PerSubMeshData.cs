namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// What a submesh's material offers to bake, filled by CheckForMeshErrors.
    /// </summary>
    public class PerSubMeshData
    {
        public bool tintColor;
        public bool mainTexture;
        public bool secondTexture;
        public bool displace;
    }
}
