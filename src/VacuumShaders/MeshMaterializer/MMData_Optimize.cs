namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// When enabled, the generated mesh keeps only the channels marked to save.
    /// </summary>
    public class MMData_Optimize : MMData
    {
        public bool saveUV = true;
        public bool saveUV2 = true;
        public bool saveNormal = true;
        public bool saveTangent = true;
        public bool saveColor = true;
        public bool saveSkin = true;

        public MMData_Optimize()
        {
        }

        //*** Takes null as "not given": the defaults stay
        public MMData_Optimize(MMData_Optimize _data)
        {
            if (_data == null)
            {
                return;
            }

            isEnabled = _data.isEnabled;
            saveUV = _data.saveUV;
            saveUV2 = _data.saveUV2;
            saveNormal = _data.saveNormal;
            saveTangent = _data.saveTangent;
            saveColor = _data.saveColor;
            saveSkin = _data.saveSkin;
        }
    }
}
