/*
 * Checks what MMGenerator bakes into meshes built from renderers and terrains: texture and tint
 * colours, grouped meshes, terrain chunks with splat colours, ambient occlusion, indirect
 * lighting, displacement, lightmaps and channel stripping, plus CanBeCombined's answers and
 * conversion errors. Helpers build tiny textures, Standard materials, renderers, a unit quad and a
 * small sloped terrain. Bake and Chunks put an MMData_SurfaceInfo with the chosen surface before
 * any options passed in. In Original mode the mesh keeps its vertices; in Flat mode each triangle
 * corner becomes its own vertex. Expected values are worked by hand from these inputs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VacuumShaders.MeshMaterializer;
using Xunit;
using COMBINE_INFO = VacuumShaders.MeshMaterializer.MMGenerator.COMBINE_INFO;
using INFO = VacuumShaders.MeshMaterializer.MMGenerator.CONVERTION_INFO;
using SURFACE = VacuumShaders.MeshMaterializer.MMData_SurfaceInfo.SURFACE_TYPE;

public class MeshMaterializerTests : EngineTest
{
    static readonly Color Red = new Color(1f, 0f, 0f), Green = new Color(0f, 1f, 0f);

    static Texture2D Texture(int width, params Color[] pixels)
    {
        // Height is the pixel count divided by the width, so Texture(2, a, b) is 2 x 1. Clamp
        // makes uv 1 read the last texel instead of wrapping to the first.
        var texture = new Texture2D(width, pixels.Length / width) { wrapMode = TextureWrapMode.Clamp };
        texture.SetPixels(pixels);
        return texture;
    }

    static Material Material(Color tint, Texture2D texture = null, string textureName = "_MainTex")
    {
        // The texture goes under textureName, so the displacement test can pass _DispTex in place
        // of the main texture.
        var material = new Material(Shader.Find("Standard")) { color = tint };
        if (texture != null) material.SetTexture(textureName, texture);
        return material;
    }

    static MeshRenderer Renderer(string name, Mesh mesh, Material material, Transform parent = null)
    {
        var go = new GameObject(name);
        // Passing false keeps the local transform, so a later localPosition is relative to the
        // parent. A null parent leaves the object at the root.
        go.transform.SetParent(parent, false);
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
        return renderer;
    }

    /// <summary>A 1x1 quad in the xz plane facing up, uv (0,0) to (1,1).</summary>
    static Mesh Quad(string name = "Quad")
    {
        var mesh = new Mesh { name = name };
        mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) };
        mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
        mesh.triangles = new[] { 0, 2, 1, 1, 2, 3 };
        mesh.RecalculateNormals();
        return mesh;
    }

    static Mesh Bake(Renderer renderer, SURFACE surface, params MMData[] data)
    {
        var all = new List<MMData> { new MMData_SurfaceInfo { surfaceType = surface } };
        all.AddRange(data);
        // The info and infoFull outputs are discarded. Tests that check errors call
        // MaterializeMesh directly.
        return MMGenerator.MaterializeMesh(renderer, out INFO[] info, out string[] infoFull, all.ToArray());
    }

    static void Same(Color expected, Color actual)
    {
        // The Color indexer runs r, g, b, a for 0 to 3. Each channel is compared to three decimal
        // places to absorb float rounding.
        for (int i = 0; i < 4; i++) Assert.Equal(expected[i], actual[i], 3);
    }

    /// <summary>A 100 x 10 x 100 terrain at (5, 0, 5) rising along x from 0 to 10, red splat left of x = 50 and green right of it.</summary>
    static Terrain Ground()
    {
        // The heights array is indexed [y, x], and every row is 0, 0.5, 1, so height rises only
        // along x. Times 10, that gives y = x / 10 across the 100 wide terrain.
        var data = new TerrainData { size = new Vector3(100, 10, 100), heightmapResolution = 3, alphamapResolution = 4 };
        data.SetHeights(0, 0, new float[,] { { 0, 0.5f, 1 }, { 0, 0.5f, 1 }, { 0, 0.5f, 1 } });
        data.splatPrototypes = new[]
        {
            new SplatPrototype { texture = Texture(1, Red), tileSize = new Vector2(100, 100) },
            new SplatPrototype { texture = Texture(1, Green), tileSize = new Vector2(100, 100) },
        };
        // Alphamap weights [y, x, layer]: columns 0 and 1 are all red, columns 2 and 3 all green.
        // A 100 tile size spreads each one-texel splat over the whole terrain.
        var map = new float[4, 4, 2];
        for (int y = 0; y < 4; y++)
            for (int x = 0; x < 4; x++)
                map[y, x, x < 2 ? 0 : 1] = 1;
        data.SetAlphamaps(0, 0, map);

        var go = new GameObject("Ground");
        go.transform.position = new Vector3(5, 0, 5);
        Terrain terrain = go.AddComponent<Terrain>();
        terrain.terrainData = data;
        return terrain;
    }

    static Mesh[] Chunks(Terrain terrain, SURFACE surface, int chunks, int vertices, params MMData[] data)
    {
        var all = new List<MMData>
        {
            new MMData_SurfaceInfo { surfaceType = surface },
            new MMData_TerrainToMesh { chunkCountHorizontal = chunks, chunkCountVertical = chunks, vertexCountHorizontal = vertices, vertexCountVertical = vertices },
        };
        all.AddRange(data);
        // Each chunk has vertices x vertices points. Chunks(terrain, s, 2, 11) gives four chunks
        // of 121 vertices.
        return MMGenerator.MaterializeTerrain(terrain, out INFO[] info, out string[] infoFull, all.ToArray());
    }

    [Fact]
    public void MaterializeMeshBakesTextureTintAndVertexColourInOriginalAndFlatMode()
    {
        Mesh quad = Quad();
        quad.colors = new[] { new Color(1, 1, 1, 0.2f), new Color(0.5f, 0.5f, 0.5f), Color.white, new Color(1, 0, 1) };
        var texture = Texture(2, new Color(1, 0.5f, 0), new Color(0, 0.5f, 1));
        MeshRenderer renderer = Renderer("Quad", quad, Material(new Color(0.5f, 1, 1), texture));
        var textureAndColor = new MMData_MeshTextureAndColor { includeVertexColor = true };

        // Texel under the uv x tint x vertex colour (its alpha left out).
        Color[] expected = { new Color(0.5f, 0.5f, 0), new Color(0, 0.25f, 0.5f), new Color(0.5f, 0.5f, 0), new Color(0, 0, 1) };

        // Texture left texel (1,0.5,0), right texel (0,0.5,1), tint (0.5,1,1). Vertex 1 at uv
        // (1,0) reads (0,0.5,1), times the tint gives (0,0.5,1), times grey 0.5 gives
        // (0,0.25,0.5). Vertex 3 at uv (1,1) reads (0,0.5,1), times magenta gives (0,0,1).
        Mesh original = Bake(renderer, SURFACE.Original, textureAndColor);
        Assert.Equal(4, original.vertexCount);
        for (int i = 0; i < 4; i++) Same(expected[i], original.colors[i]);

        // Flat mode turns 2 triangles into 6 vertices indexed 0 to 5. Vertex i copies the position
        // and colour of corner quad.triangles[i].
        Mesh flat = Bake(renderer, SURFACE.Flat, textureAndColor);
        Assert.Equal(6, flat.vertexCount);
        Assert.Equal(Enumerable.Range(0, 6), flat.triangles);
        int[] corners = quad.triangles;
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(quad.vertices[corners[i]], flat.vertices[i]);
            Same(expected[corners[i]], flat.colors[i]);
        }
    }

    [Fact]
    public void MaterializeMeshGroupCombinesInParentSpaceAndReportsProgress()
    {
        // The parent is moved and turned 90 degrees, yet the combined vertices equal the
        // children's local positions. The meshes are therefore merged in the parent's own space,
        // with B shifted 2 along x.
        var parent = new GameObject("Group").transform;
        parent.position = new Vector3(10, 0, 5);
        parent.rotation = Quaternion.Euler(0, 90, 0);
        Renderer("A", Quad("A"), Material(Red), parent);
        Renderer("B", Quad("B"), Material(Color.blue), parent).transform.localPosition = new Vector3(2, 0, 0);

        var progress = new List<(string, float)>();
        // callback is static, so the finally block clears it and no other test receives these
        // calls.
        MMGenerator.callback = (text, done) => progress.Add((text, done));
        try
        {
            Mesh mesh = MMGenerator.MaterializeMeshGroup(parent, out INFO[] info, out string[] infoFull);

            // The result takes the first child's name, merges both quads into one submesh of 4 + 4
            // vertices and 2 + 2 triangles, and colours each child with its material colour.
            Assert.Equal("A", mesh.name);
            Assert.Equal(8, mesh.vertexCount);
            Assert.Equal(1, mesh.subMeshCount);
            Assert.Equal(12, mesh.triangles.Length);
            Vector3[] quad = Quad().vertices;
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(quad[i], mesh.vertices[i]);
                Assert.Equal(quad[i] + new Vector3(2, 0, 0), mesh.vertices[i + 4]);
                Same(Red, mesh.colors[i]);
                Same(Color.blue, mesh.colors[i + 4]);
            }
            Assert.Equal(new Vector3(10, 0, 5), parent.position);
            // Progress is reported before each child: its name plus a space, and the share done so
            // far, 0 and then 1/2 for two children.
            Assert.Equal(new[] { ("A ", 0f), ("B ", 0.5f) }, progress);
        }
        finally
        {
            MMGenerator.callback = null;
        }
    }

    [Fact]
    public void MaterializeTerrainCutsNamedChunksWithSplatColours()
    {
        Terrain terrain = Ground();

        Mesh[] chunks = Chunks(terrain, SURFACE.Original, 2, 11);

        // Chunks are named terrain_xI_yJ and ordered with x outer and y inner.
        Assert.Equal(new[] { "Ground_x0_y0", "Ground_x0_y1", "Ground_x1_y0", "Ground_x1_y1" }, chunks.Select(c => c.name));
        Assert.Equal(new Vector3(5, 0, 5), terrain.transform.position);
        foreach (Mesh chunk in chunks)
        {
            // 11 x 11 = 121 vertices per chunk. 10 x 10 cells with 2 triangles each give 200
            // triangles, or 600 indices.
            Assert.Equal(121, chunk.vertexCount);
            Assert.Equal(200 * 3, chunk.triangles.Length);
            Vector3[] vertices = chunk.vertices;
            Color[] colors = chunk.colors;
            for (int i = 0; i < vertices.Length; i++)
            {
                // Positions are in terrain space, and height tracks x at 10 / 100. Colours are
                // checked only away from the x = 50 splat border, where the sampling blends red
                // and green.
                Assert.Equal(vertices[i].x * 0.1f, vertices[i].y, 3);
                if (vertices[i].x < 35) Same(Red, colors[i]);
                if (vertices[i].x > 65) Same(Green, colors[i]);
            }
        }
        Bounds last = chunks[3].bounds;
        // The last chunk covers x and z from 50 to 100. Its heights run from 5 at x = 50 to 10 at
        // x = 100, and the terrain's (5,0,5) offset is not added.
        Assert.Equal(new Vector3(50, 5, 50), last.min);
        Assert.Equal(new Vector3(100, 10, 100), last.max);

        // Flat mode gives each of the 200 triangles its own 3 vertices: 600.
        Assert.All(Chunks(terrain, SURFACE.Flat, 2, 11), c => Assert.Equal(600, c.vertexCount));
    }

    [Fact]
    public void CanBeCombinedGivesEachAnswer()
    {
        Assert.Equal(COMBINE_INFO.ParentIsNull, MMGenerator.CanBeCombined(null));

        var parent = new GameObject("Group").transform;
        Assert.Equal(COMBINE_INFO.NoMeshData, MMGenerator.CanBeCombined(parent));

        Renderer("A", Quad(), Material(Red), parent);
        var big = new GameObject("Big");
        big.transform.SetParent(parent);
        MeshFilter bigFilter = big.AddComponent<MeshFilter>();
        // A child whose MeshFilter has no mesh gives SomeMeshesAreNull.
        Assert.Equal(COMBINE_INFO.SomeMeshesAreNull, MMGenerator.CanBeCombined(parent));

        // 65000 vertices in all are allowed, one more is not.
        bigFilter.sharedMesh = new Mesh { vertices = new Vector3[65000 - 4] };
        // The quad's 4 plus 64996 is exactly 65000, which is allowed. Plus 64997 gives 65001,
        // which is not.
        Assert.Equal(COMBINE_INFO.OK, MMGenerator.CanBeCombined(parent));
        bigFilter.sharedMesh = new Mesh { vertices = new Vector3[65000 - 3] };
        Assert.Equal(COMBINE_INFO.VertexCountLimitExceeded, MMGenerator.CanBeCombined(parent));

        var skinned = new GameObject("Skinned");
        skinned.transform.SetParent(parent);
        skinned.AddComponent<SkinnedMeshRenderer>();
        skinned.SetActive(false);
        // The vertex total is still over the limit here, yet the answer is the skinned one, so
        // that check comes first. The skinned renderer counts even on an inactive object.
        Assert.Equal(COMBINE_INFO.SkinnedMeshesCannotCombine, MMGenerator.CanBeCombined(parent));
    }

    [Fact]
    public void ErrorsStopTheConversionWithTheirInfo()
    {
        MeshRenderer noMesh = Renderer("Empty", null, Material(Red));
        // A renderer without a mesh returns null and reports only Mesh_Is_Null.
        Assert.Null(MMGenerator.MaterializeMesh(noMesh, out INFO[] info, out string[] infoFull));
        Assert.Equal(new[] { INFO.Mesh_Is_Null }, info);

        Terrain terrain = Ground();
        // A disabled TerrainToMesh returns null with TerrainToMesh_Is_Not_Active, and the
        // terrain's position is left where it was.
        Assert.Null(MMGenerator.MaterializeTerrain(terrain, out info, out infoFull, new MMData_TerrainToMesh { isEnabled = false }));
        Assert.Equal(new[] { INFO.TerrainToMesh_Is_Not_Active }, info);
        Assert.Equal(new Vector3(5, 0, 5), terrain.transform.position);
    }

    [Fact]
    public void AmbientOcclusionDarkensNearAWallInTheChosenChannel()
    {
        // A floor from x = 0.2 to 1.2 beside a wall standing in x = 0, facing the floor.
        var mesh = new Mesh();
        // Vertices 0 to 3 form the floor quad. Vertices 4 to 7 form the wall in the x = 0 plane, 1
        // high and running z from -1 to 2, past the floor's ends.
        mesh.vertices = new[]
        {
            new Vector3(0.2f, 0, 0), new Vector3(1.2f, 0, 0), new Vector3(0.2f, 0, 1), new Vector3(1.2f, 0, 1),
            new Vector3(0, 0, -1), new Vector3(0, 1, -1), new Vector3(0, 0, 2), new Vector3(0, 1, 2),
        };
        mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6 };
        mesh.RecalculateNormals();
        MeshRenderer renderer = Renderer("Corner", mesh, Material(Color.white));
        var ao = new MMData_AmbientOcclusion { isEnabled = true, useBlur = false };

        Color[] rgb = Bake(renderer, SURFACE.Original, ao).colors;
        // Vertex 0 at x = 0.2 beside the wall must be at least 0.1 darker than vertex 1 at x =
        // 1.2. Vertex 1 is still below 0.99, so the wall shades it a little, and RGB mode keeps
        // alpha at 1.
        Assert.InRange(rgb[0].r, 0.4f, rgb[1].r - 0.1f);
        Assert.InRange(rgb[1].r, 0.5f, 0.99f);
        Assert.Equal(1f, rgb[0].a);

        ao.saveChannel = MMData_AmbientOcclusion.SAVE_CHANNEL.Alpha;
        Color[] alpha = Bake(renderer, SURFACE.Original, ao).colors;
        // In Alpha mode the RGB stays white and alpha holds the value RGB mode produced. The
        // occlusion therefore comes out the same on both bakes.
        Same(new Color(1, 1, 1, rgb[0].r), alpha[0]);
        Same(new Color(1, 1, 1, rgb[1].r), alpha[1]);

        // A terrain valley along z: its floor (x = 50) is darker than its rims.
        var data = new TerrainData { size = new Vector3(100, 50, 100), heightmapResolution = 3 };
        // The middle column of heights is 0 and the edges 1: a valley running along z, with its
        // floor at x = 50.
        data.SetHeights(0, 0, new float[,] { { 1, 0, 1 }, { 1, 0, 1 }, { 1, 0, 1 } });
        Terrain valley = new GameObject("Valley").AddComponent<Terrain>();
        valley.terrainData = data;
        ao.saveChannel = MMData_AmbientOcclusion.SAVE_CHANNEL.RGB;
        Color[] chunk = Chunks(valley, SURFACE.Original, 2, 3, ao)[0].colors;
        // In the first chunk, vertex 2 lies on the valley floor and vertex 0 on the rim, and the
        // floor must be at least 0.2 darker.
        Assert.InRange(chunk[2].r, 0.3f, chunk[0].r - 0.2f);
        Assert.Equal(1f, chunk[2].a);
    }

    [Fact]
    public void IndirectLightingBakesTheAmbientColourAlongEachNormal()
    {
        // The three ambient colours are picked per normal: up gives sky, sideways gives equator,
        // down gives ground.
        RenderSettings.ambientSkyColor = new Color(0.8f, 0.8f, 1f);
        RenderSettings.ambientEquatorColor = new Color(0.5f, 0.5f, 0.5f);
        RenderSettings.ambientGroundColor = new Color(0.2f, 0.1f, 0f);
        var mesh = new Mesh();
        mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 0) };
        mesh.normals = new[] { Vector3.up, Vector3.right, Vector3.down };
        mesh.triangles = new[] { 0, 1, 2 };
        MeshRenderer renderer = Renderer("Triangle", mesh, Material(Color.white));

        // Smooth keeps each corner's light on a flat mesh, whatever the (disabled) occlusion's sampling says.
        var occlusion = new MMData_AmbientOcclusion { samplingType = MMData_AmbientOcclusion.SAMPLING_TYPE.Flat };
        // The smooth default keeps each corner's own ambient colour even on a flat surface.
        var light = new MMData_IndirectLighting { isEnabled = true };
        Color[] smooth = Bake(renderer, SURFACE.Flat, light, occlusion).colors;
        Same(RenderSettings.ambientSkyColor, smooth[0]);
        Same(RenderSettings.ambientEquatorColor, smooth[1]);
        Same(RenderSettings.ambientGroundColor, smooth[2]);

        light.samplingType = MMData_IndirectLighting.SAMPLING_TYPE.Flat;
        Color[] flat = Bake(renderer, SURFACE.Flat, light).colors;
        // Flat sampling averages the three corners: ((0.8+0.5+0.2)/3, (0.8+0.5+0.1)/3,
        // (1+0.5+0)/3) = (0.5, 0.4667, 0.5).
        Assert.All(flat, c => Same(new Color(0.5f, 0.4666667f, 0.5f), c));

        // A flat terrain faces the sky everywhere.
        var terrain = new GameObject("Flatland").AddComponent<Terrain>();
        // A new TerrainData has all heights 0, so every normal points up. One chunk of 3 x 3 gives
        // 9 vertices.
        terrain.terrainData = new TerrainData { size = new Vector3(10, 1, 10) };
        Mesh[] chunks = Chunks(terrain, SURFACE.Original, 1, 3, light);
        Assert.Equal(9, chunks.Single().vertexCount);
        Assert.All(chunks[0].colors, c => Same(RenderSettings.ambientSkyColor, c));
    }

    [Fact]
    public void DisplacementMovesVerticesAndSavesItsShareOfTheMaximum()
    {
        // Grey 0.25 on the left, 0.5 on the right, times strength 4: displacements of 1 and 2.
        var height = Texture(2, new Color(0.25f, 0.25f, 0.25f), new Color(0.5f, 0.5f, 0.5f));
        MeshRenderer renderer = Renderer("Quad", Quad(), Material(Color.white, height, "_DispTex"));
        var displace = new MMData_MeshDisplace { isEnabled = true, strength = 4, saveType = MMData_MeshDisplace.SAVE_TYPE.DisplaceVertexAndSaveToColor };

        // u = 0 reads 0.25 x 4 = 1, and u = 1 reads 0.5 x 4 = 2. The colour stores the share of
        // the largest displacement: 1/2 = 0.5 and 2/2 = 1.
        Mesh original = Bake(renderer, SURFACE.Original, displace);
        Assert.Equal(new[] { 1f, 2f, 1f, 2f }, original.vertices.Select(v => v.y));
        Assert.Equal(new[] { 0.5f, 1f, 0.5f, 1f }, original.colors.Select(c => c.r));

        Mesh flat = Bake(renderer, SURFACE.Flat, displace);
        // Flat order follows the corners 0,2,1,1,2,3, whose u values 0,0,1,1,0,1 give heights
        // 1,1,2,2,1,2.
        Assert.Equal(new[] { 1f, 1f, 2f, 2f, 1f, 2f }, flat.vertices.Select(v => v.y));
        Assert.Equal(new[] { 0.5f, 0.5f, 1f, 1f, 0.5f, 1f }, flat.colors.Select(c => c.r));

        displace.saveType = MMData_MeshDisplace.SAVE_TYPE.SaveToColor;
        displace.saveChannel = MMData_MeshDisplace.SAVE_CHANNEL.Alpha;
        // SaveToColor leaves every vertex at y = 0 and writes the share to alpha. Red keeps the
        // white material's 1.
        Mesh saved = Bake(renderer, SURFACE.Original, displace);
        Assert.All(saved.vertices, v => Assert.Equal(0f, v.y));
        Assert.Equal(new[] { 0.5f, 1f, 0.5f, 1f }, saved.colors.Select(c => c.a));
        Assert.All(saved.colors, c => Assert.Equal(1f, c.r));
    }

    [Fact]
    public void LightmapScalesColoursByTheDecodedLightmap()
    {
        // Two texels, 0.25 and 0.5 (0.5 and 1 decoded); the renderer's scale and offset read the right half.
        LightmapSettings.lightmaps = new[] { new LightmapData { lightmapColor = Texture(2, new Color(0.25f, 0.25f, 0.25f), new Color(0.5f, 0.5f, 0.5f)) } };
        MeshRenderer renderer = Renderer("Quad", Quad(), Material(new Color(0.8f, 0.8f, 0.8f)));
        renderer.lightmapIndex = 0;
        // Scale (0.5,1) and offset (0.5,0) map u from 0..1 to 0.5..1. u = 0.5 sits halfway between
        // the texel centres, so it reads 0.375, decodes to 0.75 and times the 0.8 tint gives 0.6.
        // u = 1 clamps to 0.5, decodes to 1 and gives 0.8.
        renderer.lightmapScaleOffset = new Vector4(0.5f, 1, 0.5f, 0);
        var lightmap = new MMData_Lightmap { isEnabled = true, readLightmapUsingUV1 = true };

        Assert.Equal(new[] { 0.6f, 0.8f, 0.6f, 0.8f }, Bake(renderer, SURFACE.Original, lightmap).colors.Select(c => (float)System.Math.Round(c.r, 4)));

        // With no lightmap index, conversion still returns a mesh, reports Lightmap_Is_Missing and
        // leaves the colours at the plain tint.
        renderer.lightmapIndex = -1;
        Mesh unlit = MMGenerator.MaterializeMesh(renderer, out INFO[] info, out string[] infoFull, lightmap);
        Assert.Equal(new[] { INFO.Lightmap_Is_Missing }, info);
        Assert.All(unlit.colors, c => Same(new Color(0.8f, 0.8f, 0.8f), c));
    }

    [Fact]
    public void OptimizeStripsOnlyTheChannelsNotSaved()
    {
        MeshRenderer renderer = Renderer("Quad", Quad(), Material(Red));
        var optimize = new MMData_Optimize { isEnabled = true, saveUV = false, saveNormal = false };

        // With saveUV and saveNormal off, uv and normals come back empty, and the four colours
        // stay.
        Mesh mesh = Bake(renderer, SURFACE.Original, optimize);
        Assert.Empty(mesh.uv);
        Assert.Empty(mesh.normals);
        Assert.Equal(4, mesh.colors.Length);

        optimize.saveColor = false;
        // Turning saveColor off strips the colours as well, in Flat mode too.
        Assert.Empty(Bake(renderer, SURFACE.Flat, optimize).colors);

        // A terrain without uv keeps its splat colours.
        optimize.saveColor = true;
        // One 3 x 3 chunk with no uv or normals still has its splat colours: vertex 0 at x = 0 is
        // red, and vertex 2 at x = 100 is green.
        Mesh chunk = Chunks(Ground(), SURFACE.Original, 1, 3, optimize).Single();
        Assert.Empty(chunk.uv);
        Assert.Empty(chunk.normals);
        Same(Red, chunk.colors[0]);
        Same(Green, chunk.colors[2]);
    }
}
