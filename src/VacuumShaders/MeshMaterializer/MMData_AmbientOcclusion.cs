using UnityEngine;

namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Ambient occlusion baked into the colours: the share of open sky each vertex sees, raised to
    /// power, tinted towards shadowColor (RGB) or saved as alpha. A dirt texture can darken it.
    /// </summary>
    public class MMData_AmbientOcclusion : MMData
    {
        public enum SAMPLING_TYPE { Smooth, Flat }

        public enum SAVE_CHANNEL { RGB, Alpha }

        public SAMPLING_TYPE samplingType = SAMPLING_TYPE.Smooth;
        public SAVE_CHANNEL saveChannel = SAVE_CHANNEL.RGB;

        public bool useBlur = true;
        public float power = 1;

        public Texture2D dirtTexture;
        public float dirtTextureUVScale = 1;
        public bool dirtTextureMaskWithAlpha;

        public Color shadowColor = Color.black;

        public MMData_AmbientOcclusion()
        {
        }

        //*** Takes null as "not given": the defaults stay
        public MMData_AmbientOcclusion(MMData_AmbientOcclusion _data)
        {
            if (_data == null)
            {
                return;
            }

            isEnabled = _data.isEnabled;
            samplingType = _data.samplingType;
            saveChannel = _data.saveChannel;
            useBlur = _data.useBlur;
            power = _data.power;
            dirtTexture = _data.dirtTexture;
            dirtTextureUVScale = _data.dirtTextureUVScale;
            dirtTextureMaskWithAlpha = _data.dirtTextureMaskWithAlpha;
            shadowColor = _data.shadowColor;
        }
    }
}
