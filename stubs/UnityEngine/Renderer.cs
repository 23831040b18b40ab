// Stand-in for UnityEngine.Renderer, MeshRenderer, MeshFilter, SkinnedMeshRenderer and Cloth (Unity
// engine): they hold their mesh, materials and lightmap slot; nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] materialArray = new Material[0];
        bool ownsMaterial;

        public bool enabled { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; }
        public ReflectionProbeUsage reflectionProbeUsage { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }
        public Matrix4x4 worldToLocalMatrix { get { return transform.worldToLocalMatrix; } }

        public Material sharedMaterial
        {
            get { return materialArray.Length > 0 ? materialArray[0] : null; }
            set { materialArray = new[] { value }; ownsMaterial = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])materialArray.Clone(); }
            set { materialArray = (Material[])value.Clone(); ownsMaterial = false; }
        }

        /// <summary>Reading it gives this renderer its own copy of the material, once.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial && sharedMaterial != null)
                {
                    materialArray[0] = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// Reading materials here returns copies of the shared materials array without instancing
        /// them, unlike Unity, which gives the renderer its own instance of each material.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class MeshFilter : Component
    {
        Mesh meshInstance;
        public Mesh sharedMesh { get; set; }
        public Mesh mesh
        {
            get
            {
                if (sharedMesh != null && meshInstance != sharedMesh)
                {
                    meshInstance = (Mesh)sharedMesh.CopyFields();
                    sharedMesh = meshInstance;
                }
                return sharedMesh;
            }
            set { sharedMesh = meshInstance = value; }
        }
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }

    /// <summary>
    /// Cloth here is an empty component that simulates nothing, unlike Unity's cloth.
    /// </summary>
    public class Cloth : Component { }
}

namespace UnityEngine.Rendering
{
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 4 }
    public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
}
