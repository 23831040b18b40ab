// A quad with a two-texel texture (orange left, blue right) and a grey tint, baked by MMGenerator
// into vertex colours: shared vertices (Original), then three vertices a triangle (Flat).
using System;
using UnityEngine;
using VacuumShaders.MeshMaterializer;

/// <summary>
/// Builds a clamped two-texel texture, a grey-tinted material and a quad mesh, and binds them to
/// one renderer. It then runs MMGenerator.MaterializeMesh on that same renderer once for each
/// surface type, printing each baked mesh's vertex count and each vertex's position and colour.
/// </summary>
static class Program
{
    static void Main()
    {
        // Clamp wrapping keeps UVs at u = 1 from wrapping back onto the orange texel.
        var texture = new Texture2D(2, 1) { wrapMode = TextureWrapMode.Clamp };
        // Pixels fill left to right, so the orange texel sits at u = 0 and the blue one at u = 1.
        texture.SetPixels(new[] { new Color(1f, 0.5f, 0f), new Color(0f, 0.5f, 1f) });

        var material = new Material(Shader.Find("Standard"));
        material.mainTexture = texture;
        material.color = new Color(0.5f, 0.5f, 0.5f);

        var mesh = new Mesh { name = "Quad" };
        mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) };
        mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        // The two triangles share vertices 1 and 2, giving six indices over four vertices.
        mesh.triangles = new[] { 0, 2, 1, 1, 2, 3 };

        var quad = new GameObject("Quad");
        quad.AddComponent<MeshFilter>().sharedMesh = mesh;
        MeshRenderer renderer = quad.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;

        foreach (MMData_SurfaceInfo.SURFACE_TYPE surface in new[] { MMData_SurfaceInfo.SURFACE_TYPE.Original, MMData_SurfaceInfo.SURFACE_TYPE.Flat })
        {
            Mesh baked = MMGenerator.MaterializeMesh(renderer, out MMGenerator.CONVERTION_INFO[] info, out string[] infoFull,
                new MMData_SurfaceInfo { surfaceType = surface }, new MMData_MeshTextureAndColor());

            Console.WriteLine(surface + ": " + baked.vertexCount + " vertices");
            Vector3[] vertices = baked.vertices;
            Color[] colors = baked.colors;
            // Positions and colours are read at the same index, so each printed line pairs one
            // vertex with its colour.
            for (int i = 0; i < vertices.Length; i++)
            {
                Console.WriteLine("  " + vertices[i] + "  " + colors[i]);
            }
        }
    }
}
