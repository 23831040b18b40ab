namespace VacuumShaders.MeshMaterializer
{
    /// <summary>
    /// Bakes each submesh material's tint colour, main texture and optional second texture (and the
    /// mesh's own vertex colours) into the vertex colours. Property names are the material's.
    /// </summary>
    public class MMData_MeshTextureAndColor : MMData
    {
        public enum BLEND_TYPE
        {
            Add, Multiply, Decal, Detail,
            MainTextureAlpha, MainTextureAlphaInvert, SecondTextureAlpha, SecondTextureAlphaInvert,
            VertexColorAlpha, VertexColorAlphaInvert
        }

        public enum ALPHA
        {
            One, Zero, MainTextureAlpha, MainTextureAlphaInvert, SeconTextureAlpha, SeconTextureAlphaInvert,
            BlendAdd, BlendMultiply, BlendDecal, VertexAlpha, VertexAlphaInvert
        }

        //*** Pixel samples every triangle corner; the Flat modes give a triangle one colour (centre, corner average, both)
        public enum SAMPLING { Pixel, FlatHard, FlatSmooth, FlatSmoother }

        public bool includeVertexColor;

        public string colorName = "_Color";
        public string texture_1_Name = "_MainTex";

        //*** Empty means no second texture
        public string texture_2_Name = string.Empty;
        public BLEND_TYPE texture_2_blendType = BLEND_TYPE.Multiply;

        public ALPHA alpha = ALPHA.One;
        public SAMPLING samplingType = SAMPLING.Pixel;

        public MMData_MeshTextureAndColor()
        {
            isEnabled = true;
        }

        public MMData_MeshTextureAndColor(MMData_MeshTextureAndColor _data)
        {
            isEnabled = _data.isEnabled;
            includeVertexColor = _data.includeVertexColor;
            colorName = _data.colorName;
            texture_1_Name = _data.texture_1_Name;
            texture_2_Name = _data.texture_2_Name;
            texture_2_blendType = _data.texture_2_blendType;
            alpha = _data.alpha;
            samplingType = _data.samplingType;
        }
    }
}
