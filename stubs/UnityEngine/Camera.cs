// Stand-in for UnityEngine.Camera and Graphics (Unity engine). There is no renderer: a camera's
// render fills its target with its background colour, and a blit copies pixels (alpha-blended over
// the target when a material is given).
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
        public float depth { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public int cullingMask { get; set; } = -1;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public void Render()
        {
            if (targetTexture == null || clearFlags != CameraClearFlags.SolidColor) return;
            for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            // Pixels are copied index by index with no scaling; Unity stretches the source to the
            // target's size.
            System.Array.Copy(source.pixels, dest.pixels, System.Math.Min(source.pixels.Length, dest.pixels.Length));
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            // The material's shader never runs; Unity draws the source through it.
            for (int i = 0; i < System.Math.Min(source.pixels.Length, dest.pixels.Length); i++)
            {
                Color s = source.pixels[i], d = dest.pixels[i];
                Color c = Color.Lerp(d, s, s.a);
                c.a = s.a + d.a * (1f - s.a);
                dest.pixels[i] = c;
            }
        }
    }
}
