// Stand-in for UnityEngine.Material and Shader (Unity engine): named textures, colours and floats.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public partial class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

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
        }

        internal override void OnCopied()
        {
            textures = new Dictionary<string, Texture>(textures);
            colors = new Dictionary<string, Color>(colors);
            floats = new Dictionary<string, float>(floats);
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public bool HasProperty(string name) { return textures.ContainsKey(name) || colors.ContainsKey(name) || floats.ContainsKey(name); }
    }
}
