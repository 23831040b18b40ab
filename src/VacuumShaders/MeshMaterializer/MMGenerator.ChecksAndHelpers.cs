/*
 * Checks and helpers of the static MMGenerator. Before a bake, CheckForMeshErrors or
 * CheckForTerrainErrors checks the source and loads its materials' tints and textures, its
 * lightmap and its splat data into shared static fields for the generators. Every problem is
 * logged through AddBuildInfo. A blocking problem returns at once, while warnings let the check
 * continue, and the last warning found is what gets returned. Cleanup restores a moved terrain and
 * clears those fields. Because the fields are static, a new check overwrites what an earlier one
 * loaded. The colour helpers combine and sample per-triangle colours, and GenerateTangents
 * rebuilds tangents.
 */
using UnityEngine;
using System.Collections.Generic;


namespace VacuumShaders.MeshMaterializer
{
    public static partial class MMGenerator
    {
        public enum COMBINE_INFO { OK, ParentIsNull, SkinnedMeshesCannotCombine, NoMeshData, SomeMeshesAreNull, VertexCountLimitExceeded }

        //*** The first five stop the convertion, the others are warnings
        public enum CONVERTION_INFO
        {
            OK,
            Renderer_Is_Not_Valid, Mesh_Is_Null, Vertex_Count_Limit_21666_Exceeded, Mesh_Is_Not_Readable, TerrainToMesh_Is_Not_Active,
            Material_Is_Null, UV_Is_Missing, Lightmap_Is_Missing, Splat_Textures_Are_Missing
        }

        //*** 21666 triangles * 3 vertices stay under Unity's 65000 vertex budget
        static int maxFlatTriangleCount = 21666;


        #region CHECKS
        /****** Reads the renderer's mesh and materials into the static data the generators use */
        static CONVERTION_INFO CheckForMeshErrors()
        {
            // The lists are made anew on each check, so no messages carry over from an earlier
            // conversion.
            buildInfo = new List<CONVERTION_INFO>();
            buildInfoFull = new List<string>();

            // A null renderer, or any renderer type other than these two, stops the check before
            // anything is allocated.
            if (renderer == null || (renderer is MeshRenderer == false && renderer is SkinnedMeshRenderer == false))
            {
                return AddBuildInfo(CONVERTION_INFO.Renderer_Is_Not_Valid, "Renderer is not a MeshRenderer or a SkinnedMeshRenderer");
            }

            // A skinned renderer holds its mesh itself. Other renderers take it from a MeshFilter
            // on the same object, and a missing filter gives a null mesh, which the next check
            // catches.
            if (renderer is SkinnedMeshRenderer)
            {
                origMesh = ((SkinnedMeshRenderer)renderer).sharedMesh;
            }
            else
            {
                MeshFilter meshFilter = renderer.GetComponent<MeshFilter>();
                origMesh = meshFilter == null ? null : meshFilter.sharedMesh;
            }

            if (origMesh == null)
            {
                return AddBuildInfo(CONVERTION_INFO.Mesh_Is_Null, renderer.name + ": mesh is null");
            }
            // Reading triangles, uv and vertices below needs a readable mesh, so this must come
            // before any of them.
            if (origMesh.isReadable == false)
            {
                return AddBuildInfo(CONVERTION_INFO.Mesh_Is_Not_Readable, renderer.name + ": mesh '" + origMesh.name + "' is not readable");
            }
            // Flat surfaces give each triangle its own three vertices. For example, 21666
            // triangles need 64998 vertices and pass, while 30000 triangles would need 90000 and
            // stop here.
            if (mmSurfaceInfo.surfaceType == MMData_SurfaceInfo.SURFACE_TYPE.Flat && origMesh.triangles.Length / 3 > maxFlatTriangleCount)
            {
                return AddBuildInfo(CONVERTION_INFO.Vertex_Count_Limit_21666_Exceeded, renderer.name + ": a flat mesh can have " + maxFlatTriangleCount + " triangles at most");
            }

            CONVERTION_INFO result = CONVERTION_INFO.OK;
            int subMeshCount = origMesh.subMeshCount;
            // The uv counts as present only with one entry per vertex. An empty uv array gives
            // false for any mesh that has vertices.
            bool hasUV = origMesh.uv.Length == origMesh.vertexCount;

            // All per-submesh arrays are sized to the submesh count and indexed by submesh.
            perSubMeshData = new PerSubMeshData[subMeshCount];
            tintColors = new Color[subMeshCount];
            mainTextures = new Texture2D[subMeshCount]; mainTextures_Scale = new Vector2[subMeshCount]; mainTextures_Offset = new Vector2[subMeshCount]; mainTexturesIDs = new int[subMeshCount];
            secondTextures = new Texture2D[subMeshCount]; secondTextures_Scale = new Vector2[subMeshCount]; secondTextures_Offset = new Vector2[subMeshCount]; secondTexturesIDs = new int[subMeshCount];
            displaceTextures = new Texture2D[subMeshCount]; displaceTextures_Scale = new Vector2[subMeshCount]; displaceTextures_Offset = new Vector2[subMeshCount]; displaceTexturesIDs = new int[subMeshCount];

            Material[] materials = renderer.sharedMaterials;
            for (int i = 0; i < subMeshCount; i++)
            {
                //*** Every submesh keeps its own texture slot
                perSubMeshData[i] = new PerSubMeshData();
                mainTexturesIDs[i] = secondTexturesIDs[i] = displaceTexturesIDs[i] = i;

                // The materials array can be shorter than the submesh count, and submeshes past
                // its end count as having none. That is only a warning: continue skips reading
                // that submesh, and result keeps the latest warning.
                Material material = i < materials.Length ? materials[i] : null;
                if (material == null)
                {
                    result = AddBuildInfo(CONVERTION_INFO.Material_Is_Null, renderer.name + ": submesh " + i + " has no material");
                    continue;
                }

                if (mmMeshMainTexture.isEnabled)
                {
                    // A tint is read only when the property is named and the material has it.
                    // Otherwise tintColor is not set here.
                    if (string.IsNullOrEmpty(mmMeshMainTexture.colorName) == false && material.HasProperty(mmMeshMainTexture.colorName))
                    {
                        perSubMeshData[i].tintColor = true;
                        tintColors[i] = material.GetColor(mmMeshMainTexture.colorName);
                    }

                    // An empty texture_2_Name makes ReadTexture return false, so no second texture
                    // is used.
                    perSubMeshData[i].mainTexture = ReadTexture(material, mmMeshMainTexture.texture_1_Name, i, mainTextures, mainTextures_Scale, mainTextures_Offset);
                    perSubMeshData[i].secondTexture = ReadTexture(material, mmMeshMainTexture.texture_2_Name, i, secondTextures, secondTextures_Scale, secondTextures_Offset);
                }
                if (mmMeshDisplace.isEnabled)
                {
                    perSubMeshData[i].displace = ReadTexture(material, mmMeshDisplace.textureName, i, displaceTextures, displaceTextures_Scale, displaceTextures_Offset);
                }

                //*** Textures are read with uv, without it they are skipped
                if (hasUV == false && (perSubMeshData[i].mainTexture || perSubMeshData[i].displace))
                {
                    // All three texture flags are cleared together, so the generators read no
                    // texture for this submesh.
                    perSubMeshData[i].mainTexture = perSubMeshData[i].secondTexture = perSubMeshData[i].displace = false;
                    result = AddBuildInfo(CONVERTION_INFO.UV_Is_Missing, renderer.name + ": submesh " + i + " has textures but the mesh has no uv");
                }
            }

            // Because of short-circuiting, a disabled lightmap is never read. On failure,
            // ReadLightmap switches mmLightmap off itself, so later steps skip it.
            if (mmLightmap.isEnabled && ReadLightmap(renderer.lightmapIndex, renderer.lightmapScaleOffset) == false)
            {
                result = AddBuildInfo(CONVERTION_INFO.Lightmap_Is_Missing, renderer.name + ": no lightmap, lightmap is skipped");
            }

            // On meshes the dirt texture also needs uv. The terrain version does not ask for uv.
            aoDirtTextureCanBeBaked = mmAmbientOcclusion.isEnabled && mmAmbientOcclusion.dirtTexture != null && hasUV;

            return result;
        }

        /****** Reads the terrain's splat textures and lightmap into the static data the terrain generators use */
        static CONVERTION_INFO CheckForTerrainErrors()
        {
            buildInfo = new List<CONVERTION_INFO>();
            buildInfoFull = new List<string>();

            // For a terrain, a disabled TerrainToMesh blocks the conversion.
            if (mmTerrainToMesh.isEnabled == false)
            {
                return AddBuildInfo(CONVERTION_INFO.TerrainToMesh_Is_Not_Active, terrain.name + ": TerrainToMesh is not enabled");
            }
            if (terrain.terrainData == null)
            {
                return AddBuildInfo(CONVERTION_INFO.Mesh_Is_Null, terrain.name + ": terrain has no TerrainData");
            }
            // A chunk of h by v vertices has 2(h-1)(v-1) triangles. The default 32 by 32 gives
            // 1922. At 105 by 105 it is 21632 and passes, while 106 by 106 gives 22050 and stops
            // here.
            if (mmSurfaceInfo.surfaceType == MMData_SurfaceInfo.SURFACE_TYPE.Flat &&
                2 * (mmTerrainToMesh.vertexCountHorizontal - 1) * (mmTerrainToMesh.vertexCountVertical - 1) > maxFlatTriangleCount)
            {
                return AddBuildInfo(CONVERTION_INFO.Vertex_Count_Limit_21666_Exceeded, terrain.name + ": a flat chunk can have " + maxFlatTriangleCount + " triangles at most");
            }

            CONVERTION_INFO result = CONVERTION_INFO.OK;

            //*** One splat texture per alphamap layer
            SplatPrototype[] splatPrototypes = terrain.terrainData.splatPrototypes;
            // The three splat arrays stay parallel to the splat prototypes, one slot per layer.
            splatmaps = new Texture2D[splatPrototypes.Length];
            splatmapSize = new Vector2[splatPrototypes.Length];
            splatmapOffset = new Vector2[splatPrototypes.Length];
            for (int i = 0; i < splatPrototypes.Length; i++)
            {
                splatmaps[i] = splatPrototypes[i].texture;
                splatmapSize[i] = splatPrototypes[i].tileSize;
                splatmapOffset[i] = splatPrototypes[i].tileOffset;
            }
            // With no splat textures, the terrain texture bake is switched off on its settings
            // object, so later steps skip it and the check continues.
            if (mmTerrainTexture.isEnabled && splatmaps.Length == 0)
            {
                mmTerrainTexture.isEnabled = false;
                result = AddBuildInfo(CONVERTION_INFO.Splat_Textures_Are_Missing, terrain.name + ": terrain has no splat textures");
            }

            if (mmLightmap.isEnabled && ReadLightmap(terrain.lightmapIndex, terrain.lightmapScaleOffset) == false)
            {
                result = AddBuildInfo(CONVERTION_INFO.Lightmap_Is_Missing, terrain.name + ": no lightmap, lightmap is skipped");
            }

            aoDirtTextureCanBeBaked = mmAmbientOcclusion.isEnabled && mmAmbientOcclusion.dirtTexture != null;

            return result;
        }

        /// <summary>
        /// Both lists grow together, so index i of each describes the same problem. The info is
        /// returned so that callers can log and return in one statement.
        /// </summary>
        static CONVERTION_INFO AddBuildInfo(CONVERTION_INFO _info, string _infoFull)
        {
            buildInfo.Add(_info);
            buildInfoFull.Add(_infoFull);
            return _info;
        }

        //*** Takes the material's texture with its scale and offset into slot _index; false if there is none
        static bool ReadTexture(Material _material, string _name, int _index, Texture2D[] _textures, Vector2[] _scale, Vector2[] _offset)
        {
            // Any missing name, missing property, missing texture or texture that is not a
            // Texture2D returns false. In that case the slot arrays are left untouched.
            if (string.IsNullOrEmpty(_name) || _material.HasProperty(_name) == false || (_material.GetTexture(_name) as Texture2D) == null)
            {
                return false;
            }

            // The material's tiling and offset are stored in the same slot as the texture.
            _textures[_index] = (Texture2D)_material.GetTexture(_name);
            _scale[_index] = _material.GetTextureScale(_name);
            _offset[_index] = _material.GetTextureOffset(_name);
            return true;
        }

        //*** Lightmap disabled if the index does not point at a lightmap
        static bool ReadLightmap(int _lightmapIndex, Vector4 _lightmapScaleOffset)
        {
            LightmapData[] lightmaps = LightmapSettings.lightmaps;
            // A negative index, an index past LightmapSettings.lightmaps, or an entry with no
            // colour lightmap all count as no lightmap.
            if (_lightmapIndex < 0 || _lightmapIndex >= lightmaps.Length || lightmaps[_lightmapIndex].lightmapColor == null)
            {
                mmLightmap.isEnabled = false;
                return false;
            }

            lightMapTexture = lightmaps[_lightmapIndex].lightmapColor;
            // The renderer's or terrain's lightmapScaleOffset is kept alongside the lightmap
            // texture.
            lightMapTextureOffset = _lightmapScaleOffset;
            return true;
        }
        #endregion


        #region CLEANUP
        /// <summary>
        /// Cleanup puts a moved terrain back from its saved copy, destroys that copy, and clears
        /// every static field the checks filled.
        /// </summary>
        static void Cleanup()
        {
            //*** A terrain goes back where it was, also when generation stopped early
            if (terrain != null && terrainOriginalTransform != null)
            {
                terrain.transform.position = terrainOriginalTransform.position;
                terrain.transform.rotation = terrainOriginalTransform.rotation;
                terrain.transform.localScale = terrainOriginalTransform.localScale;

                Object.Destroy(terrainOriginalTransform.gameObject);
            }
            // The fields are nulled so that meshes and textures from the last conversion are no
            // longer referenced.
            terrain = null;
            terrainOriginalTransform = null;

            origMesh = null;
            tintColors = null;
            mainTextures = null; mainTextures_Scale = null; mainTextures_Offset = null; mainTexturesIDs = null;
            secondTextures = null; secondTextures_Scale = null; secondTextures_Offset = null; secondTexturesIDs = null;
            displaceTextures = null; displaceTextures_Scale = null; displaceTextures_Offset = null; displaceTexturesIDs = null;
            lightMapTexture = null;
            perSubMeshData = null;
            splatmaps = null; splatmapSize = null; splatmapOffset = null;
            aoDirtTextureCanBeBaked = false;
        }

        //*** Mesh names may become asset file names: characters a file name cannot hold become '_'
        static string CorrectName(string _name)
        {
            // For example, "Rock:01/a " becomes "Rock_01_a" once the characters are replaced and
            // the string is trimmed.
            char[] chars = _name.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if ("\\/:*?\"<>|".IndexOf(chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }
            return new string(chars).Trim();
        }
        #endregion


        #region COLOR
        //*** Lightmaps hold double LDR: 0.5 is the unlit colour, 1 twice as bright
        static Color DecodeLightmap(Color _color)
        {
            // Each channel is doubled, for example 0.3 becomes 0.6. Alpha is always set to 1.
            return new Color(_color.r * 2f, _color.g * 2f, _color.b * 2f, 1f);
        }

        //*** White is neutral for every input
        static Color GetShaderColor(ref Color _mainColor, ref Color _lightmap, ref Color _indirectLighting, ref Color _ambientOcclusion)
        {
            // The product is taken channel by channel, alpha included. For example, a main colour
            // of (1, 0.5, 0.5) under a lightmap grey of 0.8 gives (0.8, 0.4, 0.4).
            return _mainColor * _lightmap * _indirectLighting * _ambientOcclusion;
        }

        //*** Mode 0 keeps each corner; the flat modes give the triangle the corners' average
        static void GetSampledColor(int _mode, Color _color1, Color _color2, Color _color3, out Color _out1, out Color _out2, out Color _out3)
        {
            if (_mode == 0)
            {
                _out1 = _color1; _out2 = _color2; _out3 = _color3;
                return;
            }

            // For example, red, green and blue corners all become (1/3, 1/3, 1/3).
            _out1 = _out2 = _out3 = (_color1 + _color2 + _color3) / 3f;
        }

        //*** Mode 0 samples each corner, 1 the triangle centre, 2 averages the corners, 3 averages corners and centre
        static void GetSampledTexture(int _mode, Texture2D _texture, Vector2 _uv1, Vector2 _uv2, Vector2 _uv3, out Color _out1, out Color _out2, out Color _out3)
        {
            // The centre is sampled in every mode, although mode 0 never uses it. Any mode not
            // listed in the switch keeps the three corner samples.
            Vector2 centerUV = (_uv1 + _uv2 + _uv3) / 3f;
            Color center = _texture.GetPixelBilinear(centerUV.x, centerUV.y);

            _out1 = _texture.GetPixelBilinear(_uv1.x, _uv1.y);
            _out2 = _texture.GetPixelBilinear(_uv2.x, _uv2.y);
            _out3 = _texture.GetPixelBilinear(_uv3.x, _uv3.y);

            switch (_mode)
            {
                case 1: _out1 = _out2 = _out3 = center; break;
                case 2: _out1 = _out2 = _out3 = (_out1 + _out2 + _out3) / 3f; break;
                // For example, corners of 0, 0.4 and 0.8 with a centre of 0.4 give 0.4 on all
                // three corners.
                case 3: _out1 = _out2 = _out3 = (_out1 + _out2 + _out3 + center) / 4f; break;
            }
        }
        #endregion


        #region TANGENTS
        //*** Per-triangle uv directions summed per vertex, then made orthogonal to the normal; w holds the handedness
        static void GenerateTangents(Vector3[] _vertices, int[] _triangles, Vector3[] _normals, Vector2[] _uv, out Vector4[] _tangents)
        {
            Vector3[] tan1 = new Vector3[_vertices.Length];
            Vector3[] tan2 = new Vector3[_vertices.Length];

            for (int i = 0; i < _triangles.Length; i += 3)
            {
                int i1 = _triangles[i], i2 = _triangles[i + 1], i3 = _triangles[i + 2];

                Vector3 e1 = _vertices[i2] - _vertices[i1];
                Vector3 e2 = _vertices[i3] - _vertices[i1];
                Vector2 t1 = _uv[i2] - _uv[i1];
                Vector2 t2 = _uv[i3] - _uv[i1];

                // d is twice the signed uv area of the triangle. When the uv points coincide or
                // lie on a line, d is 0, r is set to 0 and the triangle adds nothing instead of
                // dividing by zero.
                float d = t1.x * t2.y - t2.x * t1.y;
                float r = d == 0 ? 0 : 1f / d;

                Vector3 sdir = (e1 * t2.y - e2 * t1.y) * r;
                Vector3 tdir = (e2 * t1.x - e1 * t2.x) * r;

                // A vertex shared by several triangles adds up the direction of each of them.
                tan1[i1] += sdir; tan1[i2] += sdir; tan1[i3] += sdir;
                tan2[i1] += tdir; tan2[i2] += tdir; tan2[i3] += tdir;
            }

            _tangents = new Vector4[_vertices.Length];
            for (int i = 0; i < _vertices.Length; i++)
            {
                Vector3 n = _normals[i];
                // The part along the normal is removed before normalizing. A vertex that gathered
                // no direction ends up with a zero tangent.
                Vector3 t = (tan1[i] - n * Vector3.Dot(n, tan1[i])).normalized;
                // w is -1 where the uv is mirrored, that is where tan2 points against the cross
                // product of the normal and tan1.
                float w = Vector3.Dot(Vector3.Cross(n, tan1[i]), tan2[i]) < 0 ? -1f : 1f;

                _tangents[i] = new Vector4(t.x, t.y, t.z, w);
            }
        }
        #endregion
    }
}
