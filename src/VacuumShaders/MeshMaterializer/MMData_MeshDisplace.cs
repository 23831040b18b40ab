namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Reads each submesh material's displacement texture at the vertex UV (grey value times
    /// strength): moves the vertex along its normal by it, saves it into the colours, or both.
    /// </summary>
    public class MMData_MeshDisplace : MMData
    {
        public enum SAVE_TYPE { DisplaceVertex, SaveToColor, DisplaceVertexAndSaveToColor }

        public enum SAVE_CHANNEL { RGB, Alpha }

        public string textureName = "_DispTex";
        public float strength = 1;

        public SAVE_TYPE saveType = SAVE_TYPE.SaveToColor;
        public SAVE_CHANNEL saveChannel = SAVE_CHANNEL.RGB;

        public MMData_MeshDisplace()
        {
        }

        public MMData_MeshDisplace(MMData_MeshDisplace _data)
        {
            isEnabled = _data.isEnabled;
            textureName = _data.textureName;
            strength = _data.strength;
            saveType = _data.saveType;
            saveChannel = _data.saveChannel;
        }
    }
}
