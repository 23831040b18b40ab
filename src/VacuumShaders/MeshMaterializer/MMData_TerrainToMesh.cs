namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// How a terrain is cut: chunk counts along x (horizontal) and z (vertical), and the vertex count
    /// of each chunk along each side.
    /// </summary>
    public class MMData_TerrainToMesh : MMData
    {
        public int chunkCountHorizontal = 1;
        public int chunkCountVertical = 1;

        public int vertexCountHorizontal = 32;
        public int vertexCountVertical = 32;

        public MMData_TerrainToMesh()
        {
            isEnabled = true;
        }

        public MMData_TerrainToMesh(MMData_TerrainToMesh _data)
        {
            isEnabled = _data.isEnabled;
            chunkCountHorizontal = _data.chunkCountHorizontal;
            chunkCountVertical = _data.chunkCountVertical;
            vertexCountHorizontal = _data.vertexCountHorizontal;
            vertexCountVertical = _data.vertexCountVertical;
        }

        public int GetChunkCount()
        {
            return chunkCountHorizontal * chunkCountVertical;
        }
    }
}
