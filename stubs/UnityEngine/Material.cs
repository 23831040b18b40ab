// Stand-in for UnityEngine.Material and Shader (Unity engine): named textures (with scale and offset),
// colours and floats.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader with that name here, where Unity returns null for a shader
        /// it can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public partial class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Vector4> textureScaleOffsets = new Dictionary<string, Vector4>();

        public Shader shader { get; set; }

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textureScaleOffsets = new Dictionary<string, Vector4>(source.textureScaleOffsets);
        }

        internal override void OnCopied()
        {
            textures = new Dictionary<string, Texture>(textures);
            colors = new Dictionary<string, Color>(colors);
            floats = new Dictionary<string, float>(floats);
            textureScaleOffsets = new Dictionary<string, Vector4>(textureScaleOffsets);
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Vector2 GetTextureScale(string name) { Vector4 so = ScaleOffset(name); return new Vector2(so.x, so.y); }
        public void SetTextureScale(string name, Vector2 value) { Vector4 so = ScaleOffset(name); textureScaleOffsets[name] = new Vector4(value.x, value.y, so.z, so.w); }
        public Vector2 GetTextureOffset(string name) { Vector4 so = ScaleOffset(name); return new Vector2(so.z, so.w); }
        public void SetTextureOffset(string name, Vector2 value) { Vector4 so = ScaleOffset(name); textureScaleOffsets[name] = new Vector4(so.x, so.y, value.x, value.y); }
        Vector4 ScaleOffset(string name) { return textureScaleOffsets.TryGetValue(name, out Vector4 so) ? so : new Vector4(1f, 1f, 0f, 0f); }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        /// <summary>
        /// True here only once a texture, colour or float of that name has been set on this
        /// material, where Unity asks whether the material's shader declares the property.
        /// </summary>
        public bool HasProperty(string name) { return textures.ContainsKey(name) || colors.ContainsKey(name) || floats.ContainsKey(name); }
    }
}
