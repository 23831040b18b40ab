/*
 * Builds terrain chunk meshes in two stages. GenerateTerrainChunkGrid cuts the terrain into a grid
 * of chunk meshes, each sampled with one extra ring of vertices outside its edges.
 * GenerateTerrainFinalChunks takes one such chunk, optionally bakes terrain texture, lightmap,
 * indirect lighting and ambient occlusion into its vertex colours, then strips that ring and
 * renumbers the triangles. Both methods read shared class state (terrain, mmTerrainToMesh,
 * mmOptimize, the other mm settings, callback, splatmap data and baked textures). The second
 * method assumes its mesh has the layout the first produces: rows along z with x running fastest,
 * and two triangles per quad in row order. So the vertex counts per side must not change between
 * the two calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VacuumShaders.MeshMaterializer
{
    public static partial class MMGenerator
    {
        /// <summary>
        /// Replaces terrainMeshes with a new array holding one mesh per chunk. Chunk (curH, curV)
        /// lands in slot curH * chunkCountVertical + curV, because the vertical loop is innermost
        /// and iter advances once per chunk. Each mesh holds the chunk's grid plus one extra vertex
        /// row and column on every side, which GenerateTerrainFinalChunks later removes.
        /// </summary>
        static void GenerateTerrainChunkGrid(ref Mesh[] terrainMeshes)
        {
            terrainMeshes = new Mesh[mmTerrainToMesh.chunkCountHorizontal * mmTerrainToMesh.chunkCountVertical];

            TerrainData terrainData = terrain.terrainData;

            // vertV and vertH count quads per chunk side, one less than the vertex count. They are
            // floored at 1, so a vertex count of 0, 1 or less still yields a single quad. Example:
            // vertexCountHorizontal 3 gives vertH 2.
            int vertV = mmTerrainToMesh.vertexCountVertical != 0 ? mmTerrainToMesh.vertexCountVertical - 1 : 0;
            int vertH = mmTerrainToMesh.vertexCountHorizontal != 0 ? mmTerrainToMesh.vertexCountHorizontal - 1 : 0;
            if (vertV < 1)
                vertV = 1;
            if (vertH < 1)
                vertH = 1;


            int iter = -1;

            for (int curH = 0; curH < mmTerrainToMesh.chunkCountHorizontal; curH++)
            {
                for (int curV = 0; curV < mmTerrainToMesh.chunkCountVertical; curV++)
                {
                    // Chunk size and start point, measured from 0 along the terrain size; chunk
                    // curH covers x from curH * width to (curH + 1) * width. Example: terrain 1000
                    // wide with 4 horizontal chunks and curH 2 gives width 250 and start 500.
                    float terrainUnitsHorizontal = terrain.terrainData.size.x / mmTerrainToMesh.chunkCountHorizontal;
                    float x_startPoint = curH * terrainUnitsHorizontal;
                    float terrainUnitsVertical = terrain.terrainData.size.z / mmTerrainToMesh.chunkCountVertical;
                    float z_startPoint = curV * terrainUnitsVertical;

                    // Progress is reported before the chunk is built and before iter advances. The
                    // first call therefore shows chunk 0 of N with fraction 0, and the last shows
                    // N-1 of N.
                    if (callback != null)
                        callback("Generating chunk [" + (iter + 1) + " of " + terrainMeshes.Length + "]  ", (1f + iter) / (mmTerrainToMesh.chunkCountHorizontal * mmTerrainToMesh.chunkCountVertical));


                    // Vertex spacing along x comes from the horizontal chunk width, and spacing
                    // along z from the vertical chunk length, each split into the quad counts
                    // above.
                    float vertSpace = terrainUnitsHorizontal / vertH;
                    float triangleSpace = terrainUnitsVertical / vertV;

                    // Vertices per row and per column: the vertV + 1 grid points of the chunk plus
                    // one extra on each side, forming a ring one spacing outside the chunk.
                    // Example: vertV 2 gives 5.
                    int generationVertV = vertV + 1 + 2;
                    int generationVertH = vertH + 1 + 2;


                    List<Vector3> vertices = new List<Vector3>(generationVertH * generationVertV);

                    // Capacity for (vertV + 2) × (vertH + 2) quads, each two triangles of three
                    // indices.
                    List<int> triangles = new List<int>((vertV + 2) * (vertH + 2) * 2 * 3);

                    Vector2[] uv = new Vector2[generationVertH * generationVertV];

                    int i = -1;
                    for (int z = 0; z < generationVertV; z++)
                    {
                        for (int x = 0; x < generationVertH; x++)
                        {
                            // Each vertex starts one spacing before the chunk start, so x = 0 and
                            // z = 0 fall on the outer ring and the last column lies one spacing
                            // past the far edge. Vertex index is z * generationVertH + x. Height
                            // is read from the terrain at that spot, so the ring follows the
                            // neighbouring terrain.
                            Vector3 vertex = new Vector3(x_startPoint + x * vertSpace - vertSpace, 0, z_startPoint + z * triangleSpace - triangleSpace);
                            vertex.y = terrain.SampleHeight(vertex);

                            i++;

                            vertices.Add(vertex);
                            // UVs map the whole terrain to 0..1, so every chunk shares one UV
                            // space that the colour baking later uses to sample terrain-wide
                            // textures. Clamping keeps ring vertices that fall off the terrain,
                            // along its outer chunks, inside that range.
                            uv[i] = new Vector2(Mathf.Clamp01(vertex.x / terrainData.size.x), Mathf.Clamp01(vertex.z / terrainData.size.z));
                        }
                    }

                    int vertIterator = 0;
                    int vertNextIterator = 0;

                    i = -1;
                    for (int z = 0; z < vertV + 2; z++)
                    {
                        // vertIterator is the first vertex of row z and vertNextIterator that of
                        // row z + 1. vertNextIterator starts at 0 and gains one row width per
                        // pass, so on pass z it equals (z + 1) × generationVertH.
                        vertIterator = z * (generationVertH);
                        vertNextIterator = vertNextIterator + generationVertH;

                        for (int x = 0; x < vertH + 2; x++)
                        {
                            // Each quad with top-left vertex a = vertIterator + x and b = a +
                            // generationVertH becomes triangles (a, b, b + 1) and (a + 1, a, b +
                            // 1). Quad q thus owns triangles 2q and 2q + 1, and its six indices
                            // start at 6q. Example: generationVertH 5, z 0, x 0 gives (0, 5, 6)
                            // and (1, 0, 6). GenerateTerrainFinalChunks finds border triangles by
                            // this exact order.
                            triangles.Add(vertIterator + x);
                            triangles.Add(vertNextIterator + x);
                            triangles.Add(vertNextIterator + x + 1);

                            triangles.Add(vertIterator + x + 1);
                            triangles.Add(vertIterator + x);
                            triangles.Add(vertNextIterator + x + 1);
                            i += 6;
                        }
                    }

                    // iter advances here, after the progress callback. The name suffix
                    // _x{curH}_y{curV} records the chunk's grid position.
                    terrainMeshes[++iter] = new Mesh(); terrainMeshes[iter].name = CorrectName(terrain.gameObject.name) + string.Format("_x{0}_y{1}", curH, curV); terrainMeshes[iter].vertices = vertices.ToArray();
                    terrainMeshes[iter].triangles = triangles.ToArray();
                    terrainMeshes[iter].uv = uv;
                    // Normals are recalculated while the outer ring is still attached, so the
                    // normals of the chunk's edge vertices include the faces beyond the chunk.
                    // These normals are kept when the ring is later removed.
                    terrainMeshes[iter].RecalculateBounds();
                    terrainMeshes[iter].RecalculateNormals();



                    // Tangents are built unless optimisation is on and tangents are not kept. They
                    // are computed from the normals and UVs already set on the mesh, so this step
                    // must follow RecalculateNormals and the uv assignment.
                    if (!mmOptimize.isEnabled || (mmOptimize.isEnabled && mmOptimize.saveTangent))
                    {
                        Vector4[] tangents;
                        GenerateTangents(terrainMeshes[iter].vertices, terrainMeshes[iter].triangles, terrainMeshes[iter].normals, terrainMeshes[iter].uv, out tangents);
                        terrainMeshes[iter].tangents = tangents;
                    }
                }
            }
        }


        /// <summary>
        /// Turns one chunk from GenerateTerrainChunkGrid into its final form: optional colour
        /// baking, then removal of the outer vertex ring and its triangles, then renumbering of the
        /// remaining triangles. _orgMesh is passed by ref because for a Flat surface it is replaced
        /// by the mesh CopyMeshAsFlat returns. _meshIndex is used only in the progress text.
        /// </summary>
        static void GenerateTerrainFinalChunks(ref Mesh _orgMesh, int _meshIndex, float _chunkH_Width, float _chunkH_StartOffset,
                                                                                  float _chunkV_Length, float _chunkV_StartOffset)
        {
            TerrainData terrainData = terrain.terrainData;

            // Vertices per row and column of the ring-extended chunk: the requested count plus one
            // on each side. This matches generationVertH and generationVertV of the grid builder
            // when the vertex counts are at least 2. Example: vertexCountHorizontal 3 gives 5.
            int vertV = mmTerrainToMesh.vertexCountVertical + 2;
            int vertH = mmTerrainToMesh.vertexCountHorizontal + 2;

            // Each save flag is true unless optimisation is on and that channel is switched off.
            // Together they decide which vertex channels reach the final mesh.
            bool saveUV = true;
            if (mmOptimize.isEnabled && mmOptimize.saveUV == false)
                saveUV = false;

            bool saveUV2 = true;
            if (mmOptimize.isEnabled && mmOptimize.saveUV2 == false)
                saveUV2 = false;

            bool saveNormal = true;
            if (mmOptimize.isEnabled && mmOptimize.saveNormal == false)
                saveNormal = false;

            bool saveTangent = true;
            if (mmOptimize.isEnabled && mmOptimize.saveTangent == false)
                saveTangent = false;



            bool saveColor = true;
            if (mmOptimize.isEnabled && mmOptimize.saveColor == false)
                saveColor = false;

            if (saveColor)
            {
                // The mesh UVs span the whole terrain, so they double as lookup coordinates into
                // terrain-wide data: the occlusion texture, the lightmap and the alphamaps.
                Vector2[] chunkMeshUV = _orgMesh.uv;

                Color[] terrainTextureColors = new Color[vertH * vertV];
                // This array holds decoded lightmap colours, not occlusion. It is sized only when
                // the lightmap bake is on and stays empty otherwise.
                Color[] ambientOcclussionColors = new Color[mmLightmap.isEnabled ? vertH * vertV : 0];
                Color[] indirectLightingColors = null;


                if (mmIndirectLighting.isEnabled)
                {
                    // The shared callback is cleared while GenerateIndirectLighting runs, so
                    // nothing reports through it during that call. This method instead reports one
                    // step per chunk with the saved copy, and restores the callback right after.
                    ProgressFunction tempCallback = callback; callback = null;

                    int numChunks = mmTerrainToMesh.chunkCountHorizontal * mmTerrainToMesh.chunkCountVertical;
                    if (tempCallback != null)
                        tempCallback("Generating Indirect Lighting [chunk " + _meshIndex + " of " + numChunks + "] ", _meshIndex / (float) numChunks);

                    indirectLightingColors = GenerateIndirectLighting(_orgMesh.vertices, _orgMesh.normals, terrain.transform, mmIndirectLighting);

                    callback = tempCallback;
                }


                Color[] aoColors = null;
                if (mmAmbientOcclusion.isEnabled)
                {
                    // One occlusion colour per vertex of the current mesh, read at the vertex's
                    // terrain-wide UV.
                    aoColors = new Color[_orgMesh.vertexCount];

                    for (int i = 0; i < aoColors.Length; i++)
                    {
                        float pixelShadow = 0;

                        if (mmAmbientOcclusion.useBlur)
                        {
                            // With blur the occlusion texture is sampled bilinearly; otherwise a
                            // single texel is read by truncating uv × size. The red value is
                            // raised to power, so for values in 0..1 a higher power darkens mid
                            // tones. Example: 0.5 with power 2 gives 0.25.
                            pixelShadow = Mathf.Pow(terrainAmbientOcclussionTexture.GetPixelBilinear(chunkMeshUV[i].x, chunkMeshUV[i].y).r, mmAmbientOcclusion.power);
                        }
                        else
                        {
                            pixelShadow = Mathf.Pow(terrainAmbientOcclussionTexture.GetPixel((int) (chunkMeshUV[i].x * terrainAmbientOcclussionTexture.width),
                                                                                             (int)(chunkMeshUV[i].y * terrainAmbientOcclussionTexture.height)).r, mmAmbientOcclusion.power);
                        }

                        // The dirt texture tiles dirtTextureUVScale times across the terrain. When
                        // it can't be baked, white is used, which leaves the RGB blend below
                        // unchanged.
                        Color dirtPixel = aoDirtTextureCanBeBaked ? mmAmbientOcclusion.dirtTexture.GetPixelBilinear(chunkMeshUV[i].x * mmAmbientOcclusion.dirtTextureUVScale,
                                                                                                                    chunkMeshUV[i].y * mmAmbientOcclusion.dirtTextureUVScale) :
                                                                    Color.white;


                         if (aoDirtTextureCanBeBaked && mmAmbientOcclusion.dirtTextureMaskWithAlpha)
                        {
                                // With alpha masking, dirt alpha scales the occlusion amount (1 -
                                // pixelShadow): alpha 0 removes the occlusion and alpha 1 keeps it
                                // in full. Example: pixelShadow 0.4 and alpha 0.5 give 1 - 0.6 ×
                                // 0.5 = 0.7.
                                pixelShadow = 1 - (1 - pixelShadow) * dirtPixel.a;
                        }


                        // The RGB channel mode writes the shadow tint into RGB and sets alpha to
                        // 1; the Alpha mode keeps RGB white and writes occlusion into alpha.
                        if (mmAmbientOcclusion.saveChannel == MMData_AmbientOcclusion.SAVE_CHANNEL.RGB)
                        {
                            if (aoDirtTextureCanBeBaked)
                            {
                                    // pixelShadow 1 gives white, and lower values move toward
                                    // shadowColor × dirt, itself scaled by (1 - pixelShadow).
                                    // Example: shadowColor grey 0.5, white dirt and pixelShadow
                                    // 0.5 give lerp(0.25, 1, 0.5) = 0.625 per channel.
                                    aoColors[i] = Color.Lerp(mmAmbientOcclusion.shadowColor * dirtPixel * (1 - pixelShadow), Color.white, pixelShadow);
                            }
                            else
                            {
                                aoColors[i] = Color.Lerp(mmAmbientOcclusion.shadowColor * dirtPixel * (1 - pixelShadow), Color.white, pixelShadow);
                            }

                            aoColors[i].a = 1;
                        }

                        else
                        {
                            if (aoDirtTextureCanBeBaked)
                            {
                                // With dirt, the tinted blend is collapsed to one luminance value
                                // through grayscale. Without dirt, the alpha is pixelShadow
                                // directly and shadowColor plays no part.
                                aoColors[i] = new Color(1, 1, 1, Color.Lerp(dirtPixel * mmAmbientOcclusion.shadowColor, Color.white, pixelShadow).grayscale);
                            }

                            else
                            {
                                aoColors[i] = new Color(1, 1, 1, pixelShadow);
                            }
                        }
                    }
                }

                // A running write index reused by every pass below. Each pass resets it to -1 and
                // pre-increments, so the first write lands at 0.
                int i_terrainTextureColors = -1;

                if (mmTerrainTexture.isEnabled)
                {
                    i_terrainTextureColors = -1;

                    // Walks vertices in the grid's storage order (rows along z, x fastest), so the
                    // running index equals v × vertH + h and matches the vertex index. This holds
                    // only while the mesh has exactly vertH × vertV vertices in that order.
                    for (int v = 0; v < vertV; v++)
                    {
                        for (int h = 0; h < vertH; h++)
                        {
                            // Scaling by 0.999 pulls a UV of 1 just inside the far edge before the
                            // alphamap lookup; the clamps below still bound the index.
                            Vector2 uv = chunkMeshUV[++i_terrainTextureColors] * 0.999f;

                            // Nearest alphamap texel to the UV, clamped into range. Example: uv.x
                            // 0.5 on a 512-wide alphamap gives column 256.
                            int posX = Mathf.Clamp(Mathf.RoundToInt(uv.x * terrainData.alphamapWidth), 0, terrainData.alphamapWidth - 1);
                            int posY = Mathf.Clamp(Mathf.RoundToInt(uv.y * terrainData.alphamapHeight), 0, terrainData.alphamapHeight - 1);

                            // GetAlphamaps for a 1×1 region returns each terrain layer's blend
                            // weight at that texel, read as [0, 0, layer]. The loop expects
                            // splatmaps to list layers in the same order and to be no more
                            // numerous than the layers.
                            float[,,] splatmapData = terrainData.GetAlphamaps(posX, posY, 1, 1);

                            Color c = Color.clear;
                            for (int i_splatmaps = 0; i_splatmaps < splatmaps.Length; i_splatmaps++)
                            {
                                float ratio = splatmapData[0, 0, i_splatmaps];
                                Vector2 sampleUV = new Vector2(uv.x, uv.y);
                                // Converts the terrain-wide UV into the layer's tiled UV: terrain
                                // size over tile size gives the repeat count, and the offset is
                                // added in tile units. Example: terrain 1000 wide, tile size 10
                                // and uv.x 0.5 give 50, and an offset of 5 adds 0.5.
                                sampleUV.x = sampleUV.x * terrainData.size.x / splatmapSize[i_splatmaps].x;
                                sampleUV.y = sampleUV.y * terrainData.size.z / splatmapSize[i_splatmaps].y;

                                sampleUV.x += splatmapOffset[i_splatmaps].x / splatmapSize[i_splatmaps].x;
                                sampleUV.y += splatmapOffset[i_splatmaps].y / splatmapSize[i_splatmaps].y;

                                // Layers are blended by their weights, starting from clear. The
                                // alpha is therefore also a weighted sum until the alpha mode
                                // below overrides or inverts it.
                                c += splatmaps[i_splatmaps].GetPixelBilinear(sampleUV.x, sampleUV.y) * ratio;
                            }

                            // TextureAlphaInvert flips the blended alpha, while One and Zero force
                            // it. Any other mode keeps the blended alpha.
                            if (mmTerrainTexture.alpha == MMData_TerrainTexture.ALPHA.TextureAlphaInvert)
                                c.a = 1 - c.a;
                            else if (mmTerrainTexture.alpha == MMData_TerrainTexture.ALPHA.One)
                                c.a = 1;
                            else if (mmTerrainTexture.alpha == MMData_TerrainTexture.ALPHA.Zero)
                                c.a = 0;


                            terrainTextureColors[i_terrainTextureColors] = c;
                        }
                    }
                }

                if (mmLightmap.isEnabled)
                {
                    // Each vertex's lightmap colour is read bilinearly at its terrain-wide UV and
                    // passed through DecodeLightmap before storage.
                    for (int i = 0; i < _orgMesh.vertexCount; i++)
                    {
                        Color c = lightMapTexture.GetPixelBilinear(chunkMeshUV[i].x, chunkMeshUV[i].y);
                        ambientOcclussionColors[i] = DecodeLightmap(c);
                    }
                }

                // For a Flat surface every bake is rewritten from per-vertex to
                // per-triangle-corner order: three entries per triangle, triangles.Length in all.
                // The final colour loop then indexes these arrays by the flat mesh's vertex index,
                // which requires that mesh's vertices to follow the corner order of this triangle
                // list.
                if (mmSurfaceInfo.surfaceType == MMData_SurfaceInfo.SURFACE_TYPE.Flat)
                {
                    int[] triangles = _orgMesh.triangles;

                    Vector2[] chunkMeshUV_2 = _orgMesh.uv;

                    if (mmTerrainTexture.isEnabled)
                    {
                        Color[] samplingColor = null;

                        // Only FlatHard and FlatSmoother need an extra sample at each triangle's
                        // centre. It is stored once per triangle at index i / 3.
                        if (mmTerrainTexture.samplingType == MMData_TerrainTexture.SAMPLING_TYPE.FlatHard ||
                            mmTerrainTexture.samplingType == MMData_TerrainTexture.SAMPLING_TYPE.FlatSmoother)
                        {
                            samplingColor = new Color[_orgMesh.triangles.Length / 3];

                            i_terrainTextureColors = -1;

                            for (int i = 0; i < triangles.Length; i += 3)
                            {
                                int t1 = triangles[i];
                                int t2 = triangles[i + 1];
                                int t3 = triangles[i + 2];

                                // Centroid UV of the triangle, with the same 0.999 scaling applied
                                // to each corner before averaging.
                                Vector2 uv = chunkMeshUV_2[t1] * 0.999f + chunkMeshUV_2[t2] * 0.999f + chunkMeshUV_2[t3] * 0.999f;
                                uv /= 3;

                                int posX = Mathf.Clamp(Mathf.RoundToInt(uv.x * terrainData.alphamapWidth), 0, terrainData.alphamapWidth - 1);
                                int posY = Mathf.Clamp(Mathf.RoundToInt(uv.y * terrainData.alphamapHeight), 0, terrainData.alphamapHeight - 1);

                                float[,,] splatmapData = terrainData.GetAlphamaps(posX, posY, 1, 1);


                                Color c = Color.clear;
                                for (int i_splatmaps = 0; i_splatmaps < splatmaps.Length; i_splatmaps++)
                                {
                                    float ratio = splatmapData[0, 0, i_splatmaps];
                                    Vector2 sampleUV = new Vector2(uv.x, uv.y);
                                    sampleUV.x = sampleUV.x * terrainData.size.x / splatmapSize[i_splatmaps].x;
                                    sampleUV.y = sampleUV.y * terrainData.size.z / splatmapSize[i_splatmaps].y;

                                    sampleUV.x += splatmapOffset[i_splatmaps].x / splatmapSize[i_splatmaps].x;
                                    sampleUV.y += splatmapOffset[i_splatmaps].y / splatmapSize[i_splatmaps].y;

                                    c +=  splatmaps[i_splatmaps].GetPixelBilinear(sampleUV.x, sampleUV.y) * ratio;
                                }

                                if (mmTerrainTexture.alpha == MMData_TerrainTexture.ALPHA.TextureAlphaInvert)
                                    c.a = 1 - c.a;
                                else if (mmTerrainTexture.alpha == MMData_TerrainTexture.ALPHA.One)
                                    c.a = 1;
                                else if (mmTerrainTexture.alpha == MMData_TerrainTexture.ALPHA.Zero)
                                    c.a = 0;

                                samplingColor[++i_terrainTextureColors] = c;
                            }
                        }


                        Color[] tempInputColors = new Color[_orgMesh.triangles.Length];

                        i_terrainTextureColors = -1;
                        for (int i = 0; i < triangles.Length; i += 3)
                        {
                            int t1 = triangles[i];
                            int t2 = triangles[i + 1];
                            int t3 = triangles[i + 2];

                            Color c1 = Color.white;
                            Color c2 = Color.white;
                            Color c3 = Color.white;

                            // Smooth keeps each corner's own vertex colour, and FlatHard uses only
                            // the centre sample. FlatSmooth averages the three vertex colours.
                            // FlatSmoother averages those three with the centre sample, which gets
                            // weight 1/4. Any other value leaves the corners white.
                            switch (mmTerrainTexture.samplingType)
                            {
                                case MMData_TerrainTexture.SAMPLING_TYPE.Smooth:
                                    c1 = terrainTextureColors[t1];
                                    c2 = terrainTextureColors[t2];
                                    c3 = terrainTextureColors[t3];
                                    break;

                                case MMData_TerrainTexture.SAMPLING_TYPE.FlatHard:
                                    {
                                        Color flatColor = samplingColor[i / 3];
                                        c3 = flatColor;
                                        c2 = flatColor;
                                        c1 = flatColor;
                                    }
                                    break;

                                case MMData_TerrainTexture.SAMPLING_TYPE.FlatSmooth:
                                    {
                                        Color interpolatedColor = (terrainTextureColors[t1] + terrainTextureColors[t2] + terrainTextureColors[t3]) / 3;
                                        c3 = interpolatedColor;
                                        c2 = interpolatedColor;
                                        c1 = interpolatedColor;
                                    }
                                    break;

                                case MMData_TerrainTexture.SAMPLING_TYPE.FlatSmoother:
                                    {
                                        // Example: corner reds 0.2, 0.4 and 0.9 with a centre red
                                        // of 0.7 give (1.5 + 0.7) / 4 = 0.55 on all three corners.
                                        Color interpolatedColor = (terrainTextureColors[t1] + terrainTextureColors[t2] + terrainTextureColors[t3] + samplingColor[i / 3]) / 4;
                                        c3 = interpolatedColor;
                                        c2 = interpolatedColor;
                                        c1 = interpolatedColor;
                                    }
                                    break;
                            }

                            tempInputColors[++i_terrainTextureColors] = c1;
                            tempInputColors[++i_terrainTextureColors] = c2;
                            tempInputColors[++i_terrainTextureColors] = c3;
                        }

                        // From here terrainTextureColors is indexed by triangle corner rather than
                        // by vertex.
                        terrainTextureColors = tempInputColors;
                    }

                    // Same per-corner rewrite for the lightmap. Its centre sample averages the raw
                    // corner UVs, without the 0.999 scaling, and is decoded like the per-vertex
                    // values.
                    if (mmLightmap.isEnabled)
                    {
                        Color[] samplingColor = null;

                        if (mmLightmap.samplingType == MMData_Lightmap.SAMPLING_TYPE.FlatHard ||
                            mmLightmap.samplingType == MMData_Lightmap.SAMPLING_TYPE.FlatSmoother)
                        {
                            samplingColor = new Color[_orgMesh.triangles.Length / 3];

                            i_terrainTextureColors = -1;

                            for (int i = 0; i < triangles.Length; i += 3)
                            {
                                int t1 = triangles[i];
                                int t2 = triangles[i + 1];
                                int t3 = triangles[i + 2];

                                Color c = lightMapTexture.GetPixelBilinear((chunkMeshUV_2[t1].x + chunkMeshUV_2[t2].x + chunkMeshUV_2[t3].x) / 3,
                                                                           (chunkMeshUV_2[t1].y + chunkMeshUV_2[t2].y + chunkMeshUV_2[t3].y) / 3);

                                samplingColor[++i_terrainTextureColors] = DecodeLightmap(c);
                            }
                        }


                        Color[] tempInputColors = new Color[_orgMesh.triangles.Length];

                        i_terrainTextureColors = -1;
                        for (int i = 0; i < triangles.Length; i += 3)
                        {
                            int t1 = triangles[i];
                            int t2 = triangles[i + 1];
                            int t3 = triangles[i + 2];

                            Color c1 = Color.white;
                            Color c2 = Color.white;
                            Color c3 = Color.white;

                            switch (mmLightmap.samplingType)
                            {
                                case MMData_Lightmap.SAMPLING_TYPE.Smooth:
                                    c1 = ambientOcclussionColors[t1];
                                    c2 = ambientOcclussionColors[t2];
                                    c3 = ambientOcclussionColors[t3];
                                    break;

                                case MMData_Lightmap.SAMPLING_TYPE.FlatHard:
                                    {
                                        Color flatColor = samplingColor[i / 3];
                                        c3 = flatColor;
                                        c2 = flatColor;
                                        c1 = flatColor;
                                    }
                                    break;

                                case MMData_Lightmap.SAMPLING_TYPE.FlatSmooth:
                                    {
                                        Color interpolatedColor = (ambientOcclussionColors[t1] + ambientOcclussionColors[t2] + ambientOcclussionColors[t3]) / 3;
                                        c3 = interpolatedColor;
                                        c2 = interpolatedColor;
                                        c1 = interpolatedColor;
                                    }
                                    break;

                                case MMData_Lightmap.SAMPLING_TYPE.FlatSmoother:
                                    {
                                        Color interpolatedColor = (ambientOcclussionColors[t1] + ambientOcclussionColors[t2] + ambientOcclussionColors[t3] + samplingColor[i / 3]) / 4;
                                        c3 = interpolatedColor;
                                        c2 = interpolatedColor;
                                        c1 = interpolatedColor;
                                    }
                                    break;
                            }

                            tempInputColors[++i_terrainTextureColors] = c1;
                            tempInputColors[++i_terrainTextureColors] = c2;
                            tempInputColors[++i_terrainTextureColors] = c3;
                        }

                        ambientOcclussionColors = tempInputColors;
                    }

                    //IndirectLighting
                    {
                        // Indirect lighting offers only Smooth (a per-corner copy) and Flat (the
                        // average of the three corner values), with no centre sample.
                        if (mmIndirectLighting.isEnabled)
                        {
                            Color[] tempInputColors = new Color[_orgMesh.triangles.Length];

                            i_terrainTextureColors = -1;
                            for (int i = 0; i < triangles.Length; i += 3)
                            {
                                int t1 = triangles[i];
                                int t2 = triangles[i + 1];
                                int t3 = triangles[i + 2];

                                Color c1 = Color.white;
                                Color c2 = Color.white;
                                Color c3 = Color.white;

                                switch (mmIndirectLighting.samplingType)
                                {
                                    case MMData_IndirectLighting.SAMPLING_TYPE.Smooth:
                                        c1 = indirectLightingColors[t1];
                                        c2 = indirectLightingColors[t2];
                                        c3 = indirectLightingColors[t3];
                                        break;

                                    case MMData_IndirectLighting.SAMPLING_TYPE.Flat:
                                        {
                                            Color interpolatedColor = (indirectLightingColors[t1] + indirectLightingColors[t2] + indirectLightingColors[t3]) / 3;
                                            c3 = interpolatedColor;
                                            c2 = interpolatedColor;
                                            c1 = interpolatedColor;
                                        }
                                        break;
                                }

                                tempInputColors[++i_terrainTextureColors] = c1;
                                tempInputColors[++i_terrainTextureColors] = c2;
                                tempInputColors[++i_terrainTextureColors] = c3;
                            }

                            indirectLightingColors = tempInputColors;
                        }
                    }

                    //AmbientOcclusion 
                    {
                        // Ambient occlusion is rewritten per corner in the same two ways as
                        // indirect lighting, from the per-vertex aoColors built above.
                        if (mmAmbientOcclusion.isEnabled)
                        {
                            Color[] tempInputColors = new Color[_orgMesh.triangles.Length];

                            i_terrainTextureColors = -1;
                            for (int i = 0; i < triangles.Length; i += 3)
                            {
                                int t1 = triangles[i];
                                int t2 = triangles[i + 1];
                                int t3 = triangles[i + 2];

                                Color c1 = Color.white;
                                Color c2 = Color.white;
                                Color c3 = Color.white;

                                switch (mmAmbientOcclusion.samplingType)
                                {
                                    case MMData_AmbientOcclusion.SAMPLING_TYPE.Smooth:
                                        c1 = aoColors[t1];
                                        c2 = aoColors[t2];
                                        c3 = aoColors[t3];
                                        break;

                                    case MMData_AmbientOcclusion.SAMPLING_TYPE.Flat:
                                        {
                                            Color interpolatedColor = (aoColors[t1] + aoColors[t2] + aoColors[t3]) / 3;
                                            c3 = interpolatedColor;
                                            c2 = interpolatedColor;
                                            c1 = interpolatedColor;
                                        }
                                        break;
                                }

                                tempInputColors[++i_terrainTextureColors] = c1;
                                tempInputColors[++i_terrainTextureColors] = c2;
                                tempInputColors[++i_terrainTextureColors] = c3;
                            }

                            aoColors = tempInputColors;
                        }
                    }

                    // The mesh returned by CopyMeshAsFlat replaces _orgMesh, so the name is read
                    // beforehand and reapplied through CorrectName.
                    string orgMeshName = _orgMesh.name;

                    _orgMesh = CopyMeshAsFlat(ref _orgMesh);

                    _orgMesh.name = CorrectName(orgMeshName);
                }


                // One colour per vertex of the current mesh: the ring-extended grid, or the flat
                // copy for a Flat surface.
                Color[] resultColors = new Color[_orgMesh.vertexCount];


                // With no bake enabled, every vertex gets mmSurfaceInfo.defaultColor. Otherwise
                // each disabled source contributes white to GetShaderColor.
                if (!mmTerrainTexture.isEnabled && !mmAmbientOcclusion.isEnabled && !mmIndirectLighting.isEnabled && !mmLightmap.isEnabled)
                {
                    for (int i = 0; i < _orgMesh.vertexCount; i++)
                        resultColors[i] = mmSurfaceInfo.defaultColor;
                }

                else
                {
                    for (int i = 0; i < _orgMesh.vertexCount; i++)
                    {
                        // Lookups use index i, so each enabled array must hold at least
                        // vertexCount entries: per vertex for Original, per corner for Flat.
                        Color terrainTextureColor = mmTerrainTexture.isEnabled ? terrainTextureColors[i] : Color.white;
                        Color aoColor = mmAmbientOcclusion.isEnabled ? aoColors[i] : Color.white;

                        Color indirectLightingColor = mmIndirectLighting.isEnabled ? indirectLightingColors[i] : Color.white;
                        Color lightmapColor = mmLightmap.isEnabled ? ambientOcclussionColors[i] : Color.white;

                        resultColors[i] = GetShaderColor(ref terrainTextureColor, ref lightmapColor, ref indirectLightingColor, ref aoColor);
                    }
                }


                // In linear colour space the combined colours are converted from gamma to linear
                // before being stored on the mesh.
                if (QualitySettings.activeColorSpace == ColorSpace.Linear)
                {
                    for (int i = 0; i < resultColors.Length; i++)
                        resultColors[i] = resultColors[i].linear;
                }
                _orgMesh.colors = resultColors;
            }


            // Border removal runs whether or not colours were baked. finalTriangles still holds
            // every triangle here, which the Flat branch needs to look up the corner vertices of
            // border triangles.
            List<int> finalTriangles = new List<int>(_orgMesh.triangles);
            List<Vector3> finalVertices = new List<Vector3>(_orgMesh.vertices);

            int[] triangleRemoveIndices = null;
            int[] vertexRemoveIndices = null;

            // Original surface: the mesh is a shared-vertex grid of (H + 2) × (V + 2), where H and
            // V are the requested vertex counts per side. Its ring of 2H + 2V + 4 vertices is
            // collected in ascending order: the first row, both ends of each inner row, then the
            // last row. Example: H = V = 3 gives a 5 × 5 grid and removes 0–4, 5, 9, 10, 14, 15,
            // 19 and 20–24.
            if (mmSurfaceInfo.surfaceType == MMData_SurfaceInfo.SURFACE_TYPE.Original)
            {
                // Use Vertices
                vertexRemoveIndices = new int[2 * mmTerrainToMesh.vertexCountHorizontal + 2 * mmTerrainToMesh.vertexCountVertical + 4];

                int currentVV = 0;
                for (int h = 0; h < mmTerrainToMesh.vertexCountHorizontal + 2; h++)
                {
                    vertexRemoveIndices[currentVV++] = h;
                }

                // startPosV walks the ends of each inner row: +1 steps from a row's last vertex to
                // the next row's first, and +H+1 from a row's first to its last. After the loop it
                // sits on the last vertex of row V, so adding 1 to H + 2 covers the whole last
                // row.
                int startPosV = mmTerrainToMesh.vertexCountHorizontal + 1;
                for (int v = 0; v < mmTerrainToMesh.vertexCountVertical; v++)
                {
                    startPosV++;
                    vertexRemoveIndices[currentVV++] = startPosV;

                    startPosV += mmTerrainToMesh.vertexCountHorizontal + 1;
                    vertexRemoveIndices[currentVV++] = startPosV;
                }

                for (int h = 1; h < mmTerrainToMesh.vertexCountHorizontal + 3; h++)
                {
                    vertexRemoveIndices[currentVV++] = startPosV + h;
                }


                // The extended grid has (H + 1) × (V + 1) quads, and quad q owns triangles 2q and
                // 2q + 1. The border is 2H + 2V quads: the first quad row, the first and last quad
                // of each inner row (skipping 2(H − 1) inner triangles between them), and the last
                // quad row. Example: H = V = 3 gives 32 triangles and removes 24, leaving the
                // inner 8.
                triangleRemoveIndices = new int[4 * (mmTerrainToMesh.vertexCountHorizontal - 1) + 4 * (mmTerrainToMesh.vertexCountVertical - 1) + 8];

                currentVV = 0;
                startPosV = 0;

                for (int h = 0; h < mmTerrainToMesh.vertexCountHorizontal + 1; h++)
                {
                    triangleRemoveIndices[currentVV++] = startPosV++;
                    triangleRemoveIndices[currentVV++] = startPosV++;
                }

                for (int v = 0; v < mmTerrainToMesh.vertexCountVertical - 1; v++)
                {
                    triangleRemoveIndices[currentVV++] = startPosV++;
                    triangleRemoveIndices[currentVV++] = startPosV++;

                    startPosV += 2 * (mmTerrainToMesh.vertexCountHorizontal - 1);

                    triangleRemoveIndices[currentVV++] = startPosV++;
                    triangleRemoveIndices[currentVV++] = startPosV++;
                }

                for (int h = 0; h < mmTerrainToMesh.vertexCountHorizontal + 1; h++)
                {
                    triangleRemoveIndices[currentVV++] = startPosV++;
                    triangleRemoveIndices[currentVV++] = startPosV++;
                }
            }
            else
            {
                // Flat surface: vertices are per triangle corner, so the ring to remove is the
                // three corners of each border triangle, read from finalTriangles before any
                // triangle is removed. The list is walked in six-entry quad steps: the whole first
                // quad row, the first and last quad of each inner row, then the whole last row.
                vertexRemoveIndices = new int[12 * (mmTerrainToMesh.vertexCountHorizontal - 1) + 12 * (mmTerrainToMesh.vertexCountVertical - 1) + 24];

                // Entries of the triangle list per quad row: H + 1 quads × 2 triangles × 3
                // corners. Example: H = 3 gives 24.
                int b1_LineTriangles = 6 * (mmTerrainToMesh.vertexCountHorizontal + 1);

                int iterator = 0;
                for (int i = 0; i < b1_LineTriangles; i++)
                {
                    vertexRemoveIndices[iterator++] = finalTriangles[i];
                }

                // shift forward
                int tempCurrentTriangle = b1_LineTriangles - 1;
                // tempCurrentTriangle always points at the last entry copied. Each inner row
                // copies its first quad's six entries, skips the 6(H − 1) entries of its inner
                // quads (b1_LineTriangles − 12), then copies its last quad's six.
                for (int v = 0; v < mmTerrainToMesh.vertexCountVertical - 1; v++)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        tempCurrentTriangle++;
                        vertexRemoveIndices[iterator++] = finalTriangles[tempCurrentTriangle];
                    }

                    // go back
                    tempCurrentTriangle += b1_LineTriangles - 12;
                    for (int i = 0; i < 6; i++)
                    {
                        tempCurrentTriangle++;
                        vertexRemoveIndices[iterator++] = finalTriangles[tempCurrentTriangle];
                    }
                }

                // Copies the whole last quad row, starting one past the last entry copied.
                for (int i = 1; i < b1_LineTriangles + 1; i++)
                {
                    vertexRemoveIndices[iterator++] = finalTriangles[tempCurrentTriangle + i];
                }


                // Same border-triangle indices as the Original branch, which assumes the flat mesh
                // lists its triangles in the grid's quad order.
                triangleRemoveIndices = new int[4 * (mmTerrainToMesh.vertexCountHorizontal - 1) + 4 * (mmTerrainToMesh.vertexCountVertical - 1) + 8];

                iterator = 0;
                tempCurrentTriangle = 0;

                for (int h = 0; h < mmTerrainToMesh.vertexCountHorizontal + 1; h++)
                {
                    triangleRemoveIndices[iterator++] = tempCurrentTriangle++;
                    triangleRemoveIndices[iterator++] = tempCurrentTriangle++;
                }

                for (int v = 0; v < mmTerrainToMesh.vertexCountVertical - 1; v++)
                {
                    triangleRemoveIndices[iterator++] = tempCurrentTriangle++;
                    triangleRemoveIndices[iterator++] = tempCurrentTriangle++;

                    tempCurrentTriangle += 2 * (mmTerrainToMesh.vertexCountHorizontal - 1);

                    triangleRemoveIndices[iterator++] = tempCurrentTriangle++;
                    triangleRemoveIndices[iterator++] = tempCurrentTriangle++;
                }

                for (int h = 0; h < mmTerrainToMesh.vertexCountHorizontal + 1; h++)
                {
                    triangleRemoveIndices[iterator++] = tempCurrentTriangle++;
                    triangleRemoveIndices[iterator++] = tempCurrentTriangle++;
                }
            }


            // Border triangles are removed from the last one backwards, and within each triangle
            // from its third index to its first, so the position j × 3 of every triangle still to
            // be removed stays valid. Afterwards only inner quads remain, six entries each, in row
            // order.
            for (int i = triangleRemoveIndices.Length - 1; i >= 0; i--)
            {
                int j = triangleRemoveIndices[i];

                finalTriangles.RemoveAt(j * 3 + 2);
                finalTriangles.RemoveAt(j * 3 + 1);
                finalTriangles.RemoveAt(j * 3);
            }



            //Reassign triangles

            if (mmSurfaceInfo.surfaceType == MMData_SurfaceInfo.SURFACE_TYPE.Original)
            {
                // Remaining indices still refer to the extended grid and are renumbered for a
                // ring-free grid of width H. Each inner quad's first entry is its top-left vertex,
                // and subtracting streak, the count of ring vertices before it, gives its new
                // index. streak starts at H + 3 (the first row plus row 1's left end) and grows by
                // 2 per row.
                int streak = mmTerrainToMesh.vertexCountHorizontal + 3;

                int iter = -1;

                for (int v = 0; v < mmTerrainToMesh.vertexCountVertical - 1; v++)
                {
                    for (int h = 0; h < mmTerrainToMesh.vertexCountHorizontal - 1; h++)
                    {
                        finalTriangles[++iter] -= streak;

                        int index = finalTriangles[iter];

                        // The other five entries are rebuilt from the new top-left index with row
                        // width H, in the grid builder's (a, b, b + 1), (a + 1, a, b + 1) pattern.
                        // Example: for H = 3, old top-left 6 minus 6 gives 0 and triangles (0, 3,
                        // 4) and (1, 0, 4). In the next row streak is 8, so old 11 becomes 3.
                        finalTriangles[++iter] = index + mmTerrainToMesh.vertexCountHorizontal;
                        finalTriangles[++iter] = index + mmTerrainToMesh.vertexCountHorizontal + 1;
                        finalTriangles[++iter] = index + 1;

                        finalTriangles[++iter] = index;
                        finalTriangles[++iter] = index + mmTerrainToMesh.vertexCountHorizontal + 1;
                    }
                    streak += 2;
                }
            }

            else
            {
                // Each entry is a corner vertex index. The removed corners before the first inner
                // quad are the first quad row's 6(H + 1) plus the 6 of that row's left border
                // quad. Each further row adds 12: its right border quad and the next row's left
                // one. Example: H = 3 starts at 30, so corners 30–35 become 0–5.
                int streak = (mmTerrainToMesh.vertexCountHorizontal + 1) * 2 * 3 + 6;

                int iter = -1;

                for (int v = 0; v < mmTerrainToMesh.vertexCountVertical - 1; v++)
                {
                    for (int h = 0; h < mmTerrainToMesh.vertexCountHorizontal - 1; h++)
                    {
                        finalTriangles[++iter] -= streak;
                        finalTriangles[++iter] -= streak;

                        finalTriangles[++iter] -= streak;
                        finalTriangles[++iter] -= streak;

                        finalTriangles[++iter] -= streak;
                        finalTriangles[++iter] -= streak;
                    }
                    streak += 12;
                }
            }


            // Vertices are removed from the highest listed index down, so positions still to be
            // removed are unaffected. This needs vertexRemoveIndices in ascending order. The
            // Original branch builds it that way; the Flat branch gets it when each corner's
            // vertex index equals its position in the triangle list.
            for (int i = vertexRemoveIndices.Length - 1; i >= 0; i--)
            {
                finalVertices.RemoveAt(vertexRemoveIndices[i]);
            }


            // A channel list is copied only when that channel is kept, and otherwise starts empty.
            // Each kept list gets the same descending removal, so it stays aligned with
            // finalVertices. uv and uv2 share one list.
            List<Vector2> finalUV = new List<Vector2>(saveUV || saveUV2 ? _orgMesh.uv : new Vector2[0]);
            List<Vector3> finalNormals = new List<Vector3>(saveNormal ? _orgMesh.normals : new Vector3[0]);
            List<Vector4> finalTangents = new List<Vector4>(saveTangent ? _orgMesh.tangents : new Vector4[0]);
            List<Color> finalColors = new List<Color>(saveColor ? _orgMesh.colors : new Color[0]);


            if (saveUV || saveUV2 )
            {
                for (int i = vertexRemoveIndices.Length - 1; i >= 0; i--)
                {
                    finalUV.RemoveAt(vertexRemoveIndices[i]);
                }
            }

            if (saveNormal)
            {
                for (int i = vertexRemoveIndices.Length - 1; i >= 0; i--)
                {
                    finalNormals.RemoveAt(vertexRemoveIndices[i]);
                }
            }

            if (saveTangent)
            {
                for (int i = vertexRemoveIndices.Length - 1; i >= 0; i--)
                {
                    finalTangents.RemoveAt(vertexRemoveIndices[i]);
                }
            }

            if (saveColor)
            {
                for (int i = vertexRemoveIndices.Length - 1; i >= 0; i--)
                {
                    finalColors.RemoveAt(vertexRemoveIndices[i]);
                }
            }


            // The mesh is cleared and vertices are set before triangles, so the new indices fall
            // within the new vertex count.
            _orgMesh.Clear();
            _orgMesh.vertices = finalVertices.ToArray();
            _orgMesh.triangles = finalTriangles.ToArray();

            if (saveUV)
            {
                _orgMesh.uv = finalUV.ToArray();
            }
            else
            {
                _orgMesh.uv = new Vector2[0];
            }

            // uv2 receives the same terrain-wide UVs as uv when kept, and an empty array when
            // dropped.
            if (saveUV2)
            {
                _orgMesh.uv2 = finalUV.ToArray();
            }
            else
            {
                _orgMesh.uv2 = new Vector2[0];
            }

            // Dropped normals, tangents and colours are written from lists that started empty,
            // leaving those channels empty.
            _orgMesh.normals = finalNormals.ToArray();
            _orgMesh.tangents = finalTangents.ToArray();
            _orgMesh.colors = finalColors.ToArray();
        }
    }
}
