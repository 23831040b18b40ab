/*
 * Turns Unity renderers, child hierarchies and terrains into new meshes, with options chosen by
 * passing MMData objects whose type decides which setting they replace. MaterializeMesh converts
 * one renderer. MaterializeMeshGroup runs it for each child renderer and merges the results into
 * one mesh. MaterializeTerrain builds one mesh or a grid of chunk meshes from a terrain. All three
 * work through static fields, so the current settings, renderer, terrain and build-info lists are
 * shared between calls, and calls must not overlap. Each entry point runs an error check first and
 * stops through Cleanup when the check returns a blocking code.
 */
using UnityEngine;
using System.Collections.Generic;


namespace VacuumShaders.MeshMaterializer
{
    using COMBINE_INFO = MMGenerator.COMBINE_INFO;       //*** Combine mesh info
    using CONVERTION_INFO = MMGenerator.CONVERTION_INFO; // *** Sometimess convertion fails or warning might occur for other reasons

    public static partial class MMGenerator
    {
        /// ***** If this callback is set MMGenerator will use it to display progress instead of Unity's ProgressBar
        ///       This way it can work faster (Example @ MMGenerator_EditorCallbackExample.cs)
        /// Progress bar callback (optional, must be use where UnityEditor.AssetDatabase.StartAssetEditing() and UnityEditor.AssetDatabase.StopAssetEditing() can be used )
        public static ProgressFunction callback;

        /// <summary>
        /// CanBeCombined compares the summed vertex count of all child meshes against this value.
        /// </summary>
        static int maxVertexCount = 65000; //*** Unity's max is 65535 but remove 500 as min allowed triangle count for mesh


        static Vector2 halfVector = new Vector2(0.5F, 0.5F);

        #region COMMON

        /// <summary>
        /// The renderer being converted. MaterializeMesh sets it, and MaterializeMeshGroup
        /// reassigns it to the first child renderer before its AO pass.
        /// </summary>
        static Renderer renderer;

        static Terrain terrain;
        static GameObject occlusionGO;

        static Mesh origMesh;

        static Color[] tintColors;

        static Texture2D[] mainTextures;
        static Vector2[] mainTextures_Scale;
        static Vector2[] mainTextures_Offset;
        static int[] mainTexturesIDs;

        static Texture2D[] secondTextures;
        static Vector2[] secondTextures_Scale;
        static Vector2[] secondTextures_Offset;
        static int[] secondTexturesIDs;

        static Texture2D[] displaceTextures;
        static Vector2[] displaceTextures_Scale;
        static Vector2[] displaceTextures_Offset;
        static int[] displaceTexturesIDs;
        
        static Texture2D lightMapTexture;
        static Vector4 lightMapTextureOffset;
        static Cubemap indirectLightingMipmapCube;

        static PerSubMeshData[] perSubMeshData;

        static bool aoDirtTextureCanBeBaked;

        public static Texture2D terrainAmbientOcclussionTexture;
        /// <summary>
        /// A temporary transform that holds the terrain's position, rotation and scale while
        /// MaterializeTerrain works with the terrain at the origin. The values are copied back
        /// afterwards.
        /// </summary>
        static Transform terrainOriginalTransform;

        static List<Texture2D> proceduralTextures;

        static Texture2D[] splatmaps;
        static Vector2[] splatmapSize;
        static Vector2[] splatmapOffset;

        #endregion

        #region DATA
        /// <summary>
        /// The active settings. Each entry point replaces them at its start with defaults or with
        /// objects built from the passed MMData, and later steps read these fields instead of the
        /// caller's objects.
        /// </summary>
        static MMData_SurfaceInfo mmSurfaceInfo;
        static MMData_TerrainToMesh mmTerrainToMesh;
        static MMData_TerrainTexture mmTerrainTexture;
        static MMData_MeshTextureAndColor mmMeshMainTexture;
        static MMData_MeshDisplace mmMeshDisplace;
        static MMData_AmbientOcclusion mmAmbientOcclusion;
        static MMData_IndirectLighting mmIndirectLighting;
        static MMData_Lightmap mmLightmap;
        static MMData_Optimize mmOptimize;

        /// <summary>
        /// Collected messages and codes. Each entry point copies them to its out arrays right after
        /// its error check.
        /// </summary>
        static List<string> buildInfoFull;
        static List<CONVERTION_INFO> buildInfo;
        #endregion
        #region COMBINE
        /****** It determines if the mesh combine is possible and why   */
        public static COMBINE_INFO CanBeCombined(Transform _parent)
        {
            // Checks run in a fixed order and the first failure is returned, so a hierarchy that
            // is both skinned and over the vertex limit reports SkinnedMeshesCannotCombine.
            if (_parent == null)
            {
                return COMBINE_INFO.ParentIsNull;
            }
            // Passing true includes inactive children, so a disabled skinned mesh still blocks
            // combining.
            if (_parent.GetComponentsInChildren<SkinnedMeshRenderer>(true).Length > 0)
            {
                return COMBINE_INFO.SkinnedMeshesCannotCombine;
            }

            MeshFilter[] childMeshFilter = _parent.GetComponentsInChildren<MeshFilter>(true);
            if (childMeshFilter == null || childMeshFilter.Length == 0)
            {
                return COMBINE_INFO.NoMeshData;
            }

            //*** None of the meshes can be null
            for (int i = 0; i < childMeshFilter.Length; i++)
            {
                if (childMeshFilter[i].sharedMesh == null)
                {
                    return COMBINE_INFO.SomeMeshesAreNull;
                }
            }

            // Example: three child meshes of 30000 vertices each sum to 90000, above 65000, which
            // gives VertexCountLimitExceeded. Two of them sum to 60000 and pass.
            int vertedCount = 0;
            for (int i = 0; i < childMeshFilter.Length; i++)
            {
                vertedCount += childMeshFilter[i].sharedMesh.vertexCount;
            }
            if (vertedCount > maxVertexCount)
            {
                return COMBINE_INFO.VertexCountLimitExceeded;
            }

            return COMBINE_INFO.OK;
        }
        #endregion

        #region MESH GROUP MATERIALIZER

        /// <summary>
        /// Converts one renderer's mesh with the settings in _data. Returns the new mesh, or null
        /// on a blocking error or on a surface type other than Original or Flat.
        /// </summary>
        public static Mesh MaterializeMesh(Renderer _renderer, out CONVERTION_INFO[] _buildInfo, out string[] _buildInfoFull, params MMData[] _data)
        {
            renderer = _renderer;

            #region DATA CLASS CONVERTER

            // Every setting starts as a default object, so any MMData type missing from _data
            // falls back to defaults rather than to values left over from the previous call.
            mmSurfaceInfo = new MMData_SurfaceInfo();
            mmMeshMainTexture = new MMData_MeshTextureAndColor();
            mmIndirectLighting = new MMData_IndirectLighting();
            mmLightmap = new MMData_Lightmap();
            mmAmbientOcclusion = new MMData_AmbientOcclusion();
            mmMeshDisplace = new MMData_MeshDisplace();
            mmOptimize = new MMData_Optimize();

            // If _data holds two objects of the same type, the later one wins because each match
            // replaces the field. Types not listed here are ignored.
            for (int i = 0; i < _data.Length; i++)
            {
                if (_data[i] is MMData_SurfaceInfo)
                {
                    mmSurfaceInfo = new MMData_SurfaceInfo((MMData_SurfaceInfo)_data[i]);
                }
                else if (_data[i] is MMData_MeshTextureAndColor)
                {
                    mmMeshMainTexture = new MMData_MeshTextureAndColor((MMData_MeshTextureAndColor)_data[i]);
                }
                else if (_data[i] is MMData_IndirectLighting)
                {
                    mmIndirectLighting = new MMData_IndirectLighting((MMData_IndirectLighting)_data[i]);
                }
                else if (_data[i] is MMData_Lightmap)
                {
                    mmLightmap = new MMData_Lightmap((MMData_Lightmap)_data[i]);
                }
                else if (_data[i] is MMData_AmbientOcclusion)
                {
                    mmAmbientOcclusion = new MMData_AmbientOcclusion((MMData_AmbientOcclusion)_data[i]);
                }
                else if (_data[i] is MMData_MeshDisplace)
                {
                    mmMeshDisplace = new MMData_MeshDisplace((MMData_MeshDisplace)_data[i]);
                }
                else if (_data[i] is MMData_Optimize)
                {
                    mmOptimize = new MMData_Optimize((MMData_Optimize)_data[i]);
                }
            }
            #endregion


            // The out arrays are filled before deciding whether to abort, so callers also receive
            // the messages on failure. Only the four codes below stop the conversion; any other
            // code is passed back while generation continues.
            CONVERTION_INFO cc = CheckForMeshErrors();
            _buildInfo = buildInfo.ToArray();
            _buildInfoFull = buildInfoFull.ToArray();
            if (cc == CONVERTION_INFO.Renderer_Is_Not_Valid ||
                cc == CONVERTION_INFO.Mesh_Is_Null ||
                cc == CONVERTION_INFO.Vertex_Count_Limit_21666_Exceeded ||
                cc == CONVERTION_INFO.Mesh_Is_Not_Readable)
            {
                Cleanup();
                return null; //*** Break the process, error detected
            }


            // The surface type picks the generator, and both generators receive the static
            // origMesh by reference.
            switch (mmSurfaceInfo.surfaceType)
            {
                case MMData_SurfaceInfo.SURFACE_TYPE.Original:
                    return GenerateOriginal(ref origMesh);

                case MMData_SurfaceInfo.SURFACE_TYPE.Flat:
                    return GenerateFlat(ref origMesh);

            }
            return null;
        }


        /// <param name="_parent">Parent where meshes are located. If it contains mulptiple _renderers it will do the MaterializeMesh for each mesh and combine them into one mesh which is retuned as the result</param>
        /// <param name="_buildInfo">Mesh convert build information</param>
        /// <returns>Returns generated mesh perhaps combined (if _parent has more than 1 mesh)</returns>
        public static Mesh MaterializeMeshGroup(Transform _parent, out CONVERTION_INFO[] _buildInfo, out string[] _buildInfoFull, params MMData[] _data)
        {
            // C# requires out parameters to be assigned up front. They then serve as per-renderer
            // buffers in the loop and are replaced by the accumulated lists at the end.
            _buildInfo = null;
            _buildInfoFull = null;

            #region PARENT POSITION RESET
            // The parent is moved to the origin with no rotation and unit scale, so each child's
            // localToWorldMatrix, used when combining, holds only the transforms below the parent.
            // The original values are restored near the end.
            Vector3 origPosition = _parent.transform.position;
            Quaternion origRotation = _parent.transform.rotation;
            Vector3 origScale = _parent.transform.localScale;

            _parent.transform.position = Vector3.zero;
            _parent.transform.rotation = Quaternion.identity;
            _parent.transform.localScale = Vector3.one;


            #endregion

            //**** MaterializeMesh generates meshes enabled in MMData*****

            #region ORIGINAL MESH GROUP CONVERSION TO INDIVITUAL MESHES


            Renderer[] renderers = _parent.GetComponentsInChildren<Renderer>(  );

            // GetComponentsInChildren without an argument skips inactive objects, unlike the check
            // in CanBeCombined. meshes has one slot per renderer found.
            Mesh[] meshes = new Mesh[renderers.Length];

            #region SOME DATA EXTRACTION FOR MESHES
            // MaterializeMesh overwrites the static AO and optimize settings for every renderer.
            // The group therefore keeps its own copies from _data, to apply once to the combined
            // mesh afterwards.
            MMData_AmbientOcclusion origMMData_AmbientOclussion = null;
            MMData_Optimize origMMData_Optimize = null;
            

            //**** Some of the data should be different for each mesh Example: texture MMData_AmbientOcclusion.GENERATE_AO_TEXTURE
            for (int i = 0; i < _data.Length; i++)
            {
                if (_data[i] is MMData_AmbientOcclusion)
                {
                    origMMData_AmbientOclussion = new MMData_AmbientOcclusion((MMData_AmbientOcclusion)_data[i]);
                }
                if (_data[i] is MMData_Optimize)
                {
                    origMMData_Optimize = new MMData_Optimize((MMData_Optimize)_data[i]);
                }

                
            }
            #endregion

            List<CONVERTION_INFO> _buildInfo_All = new List<CONVERTION_INFO>(); /**** From all meshes */
            List<string> _buildInfoFull_All = new List<string>();
            string meshGroup_dataProductName = string.Empty;

            for (int i = 0; i < renderers.Length; i++)
            {
                if (callback != null && renderers[i] != null)
                {
                    // Progress is reported before each renderer; for example, renderer index 1 of
                    // 4 gives 0.25.
                    callback(renderers[i].name + " ", (float)i / renderers.Length);
                }
                // The callback is cleared while MaterializeMesh runs, so code reached from it that
                // reads the static field reports no per-mesh progress. It is restored on both the
                // failure path and the success path, so later renderers still report.
                ProgressFunction _callback = callback;
                callback = null;


                meshes[i] = MaterializeMesh(renderers[i], out _buildInfo, out _buildInfoFull, _data);
                // A failed renderer leaves a null slot in meshes; its build info tells why.
                if (meshes[i] == null)
                {
                    callback = _callback;
                    _buildInfo_All.AddRange(_buildInfo);
                    _buildInfoFull_All.AddRange(_buildInfoFull);
                    continue; /**** Continue with other meshes */
                }

                // Hidden and not saved, because these per-renderer meshes only exist until they
                // are cleared after combining.
                meshes[i].hideFlags = HideFlags.HideAndDontSave;
                //*** Get Data product name
                if (string.IsNullOrEmpty(meshGroup_dataProductName))
                {
                    meshGroup_dataProductName = meshes[i].name;
                }

                RemoveSubMeshes(ref meshes[i]);
                //*** We have converted mesh from MeshGroup make sure that next convertion (AO Mesh and OoptimizationMesh goes ok)

                callback = _callback;
                // Build info from every renderer is concatenated in renderer order, failures
                // included.
                _buildInfo_All.AddRange(_buildInfo);
                _buildInfoFull_All.AddRange(_buildInfoFull);
            }


            #endregion
            #region COMBINE INDIVIDUAL MESHES INTO FINAL MESH
            Mesh finalMesh = new Mesh();
            finalMesh.name = (string.IsNullOrEmpty(meshGroup_dataProductName)? CorrectName(_parent.name): CorrectName(meshGroup_dataProductName));
            // One combine entry per renderer, in the same order as meshes, so index i pairs each
            // mesh with its own renderer's matrix.
            CombineInstance[] finalCombineInstance = new CombineInstance[meshes.Length];
            //*** Since we are using the world space defined position we have to convert mesh to local space back (parent is reseted so it doesnt count)
            for (int i = 0; i < finalCombineInstance.Length; i++)
            {
                finalCombineInstance[i].mesh = meshes[i];
                finalCombineInstance[i].transform = renderers[i].transform.localToWorldMatrix; // *** Get from full matrix (all parents)
            }

            // With mergeSubMeshes and useMatrices both true, all inputs become a single submesh
            // with vertices moved by their matrices.
            finalMesh.CombineMeshes(finalCombineInstance, true, true);
            #endregion


            #region Ambienst Occclusion check HERE
            

            #region GENERATE HERE AO for whole combined mesh from first mesh 

            // AO settings are restored from the group copy, and AO is computed once over the whole
            // combined mesh using the first renderer's transform.
            mmAmbientOcclusion = new MMData_AmbientOcclusion(origMMData_AmbientOclussion);
            if (mmAmbientOcclusion.isEnabled)
            {
                renderer = renderers[0];

                //*** I dont know why but I can see that local space (mesh+parrent) values goes where world space vertice values should go
                //*** but while it is combiend as on mesh it goes where it shoud go in world-space
                Color[] colors = GenerateMeshAmbientOcclusion(finalMesh, renderer.transform, mmAmbientOcclusion);

                // AO colors multiply the existing vertex colors one by one, so the AO array needs
                // one entry per combined vertex. For example, a white vertex times an AO value of
                // 0.5 gray ends at 0.5 gray.
                Color[] newColors = finalMesh.colors;
                for (int i = 0; i < newColors.Length; i++)
                {
                    newColors[i] = newColors[i] * colors[i];
                }
                finalMesh.colors = newColors;
            }
            #endregion
            #endregion

            #region OPTIMIZATION for individual mesh components
            // Channels that are not marked to save are removed from the combined mesh by assigning
            // null. Removing skin clears both bind poses and bone weights.
            mmOptimize = new MMData_Optimize(origMMData_Optimize);
            /** Remove unnecessary mesh data*/
            if (mmOptimize.isEnabled)
            {
                if (!mmOptimize.saveUV)
                {
                    finalMesh.uv = null;
                }
                if (!mmOptimize.saveUV2)
                {
                    finalMesh.uv2 = null;
                }

                if (!mmOptimize.saveNormal)
                {
                    finalMesh.normals = null;
                }

                if (!mmOptimize.saveTangent)
                {
                    finalMesh.tangents = null;
                }

                if (!mmOptimize.saveColor)
                {
                    finalMesh.colors = null;
                }

                if (!mmOptimize.saveSkin)
                {
                    finalMesh.bindposes = null;
                    finalMesh.boneWeights = null;
                }

            }
            #endregion

            #region PARENT POSITION RESTORE
            _parent.transform.position = origPosition;
            _parent.transform.rotation = origRotation;
            _parent.transform.localScale = origScale;
            #endregion


            #region CLEANUP
            // Intermediate meshes are emptied after CombineMeshes has copied their data into
            // finalMesh, and their slots are cleared.
            for (int i = 0; i < meshes.Length; i++)
            {
                if (meshes[i] != null)
                {
                    meshes[i].Clear();
                    meshes[i] = null;
                }
            }
            #endregion

            //*** Final build info
            _buildInfo = _buildInfo_All.ToArray();
            _buildInfoFull = _buildInfoFull_All.ToArray();
            return finalMesh;
        }
        #endregion



        #region GENERATE TERRAIN

        /// <summary>
        /// Converts a terrain into one mesh, or into an array of chunk meshes in chunk order.
        /// Returns null when the error check reports a blocking code.
        /// </summary>
        public static Mesh[] MaterializeTerrain(Terrain _terrain, out CONVERTION_INFO[] _buildInfo, out string[] _buildInfoFull,  params MMData[] _data)
        {
           
            #region PARENT POSITION RESET   ***** Due to errors in terrain.terrainData.GetHeight() method values varry is terrain is not {0,0,0} position
            // A temporary GameObject's transform stores the terrain's original placement, which is
            // copied back after generation.
            terrainOriginalTransform = new GameObject("terrainOriginalTransform").transform;
            terrainOriginalTransform.position = _terrain.transform.position;
            terrainOriginalTransform.rotation = _terrain.transform.rotation;
            terrainOriginalTransform.localScale = _terrain.transform.localScale;


            // The static terrain field points to the same terrain, which is then reset to the
            // origin, identity rotation and unit scale.
            terrain = _terrain;
            terrain.transform.position = Vector3.zero;
            terrain.transform.rotation = Quaternion.identity;
            terrain.transform.localScale = Vector3.one;

            #endregion
            #region DATA CLASS CONVERTER
            // Same default-then-override pattern as MaterializeMesh, with terrain settings added
            // and no mesh texture or displace settings.
            mmSurfaceInfo = new MMData_SurfaceInfo();
            mmTerrainToMesh = new MMData_TerrainToMesh();
            mmTerrainTexture = new MMData_TerrainTexture();
            mmAmbientOcclusion = new MMData_AmbientOcclusion();
            mmIndirectLighting = new MMData_IndirectLighting();
            mmLightmap = new MMData_Lightmap();
            mmOptimize = new MMData_Optimize();
            for (int i = 0; i < _data.Length; i++)
            {
                if (_data[i] is MMData_SurfaceInfo)
                {
                    mmSurfaceInfo = new MMData_SurfaceInfo((MMData_SurfaceInfo)_data[i]);
                }
                else if (_data[i] is MMData_TerrainToMesh)
                {
                    mmTerrainToMesh = new MMData_TerrainToMesh((MMData_TerrainToMesh)_data[i]);
                }
                else if (_data[i] is MMData_TerrainTexture)
                {
                    mmTerrainTexture = new MMData_TerrainTexture((MMData_TerrainTexture)_data[i]);
                }
                else if (_data[i] is MMData_AmbientOcclusion)
                {
                    mmAmbientOcclusion = new MMData_AmbientOcclusion((MMData_AmbientOcclusion)_data[i]);
                }
                else if (_data[i] is MMData_IndirectLighting)
                {
                    mmIndirectLighting = new MMData_IndirectLighting((MMData_IndirectLighting)_data[i]);
                }
                else if (_data[i] is MMData_Lightmap)
                {
                    mmLightmap = new MMData_Lightmap((MMData_Lightmap)_data[i]);
                }
                else if (_data[i] is MMData_Optimize)
                {
                    mmOptimize = new MMData_Optimize((MMData_Optimize)_data[i]);
                }

                
            }
            #endregion
            // Besides the mesh codes, an inactive terrain-to-mesh setting also stops the
            // conversion.
            CONVERTION_INFO cc = CheckForTerrainErrors();
            _buildInfo = buildInfo.ToArray();
            _buildInfoFull = buildInfoFull.ToArray();
            if (cc == CONVERTION_INFO.Renderer_Is_Not_Valid ||
                    cc == CONVERTION_INFO.Mesh_Is_Null ||
                    cc == CONVERTION_INFO.Vertex_Count_Limit_21666_Exceeded ||
                    cc == CONVERTION_INFO.Mesh_Is_Not_Readable || 
                    cc == CONVERTION_INFO.TerrainToMesh_Is_Not_Active)
            {
                Cleanup();
                return null; //*** Break the process, error detected
            }
            Mesh[] chunkMeshes = null;
            try
            {
                // A single chunk is generated directly. Otherwise the grid is created first, AO is
                // baked across all chunks, and each chunk is then finished.
                if (mmTerrainToMesh.GetChunkCount() == 1)
                {
                    chunkMeshes = new Mesh[] { GenerateTerrain() };
                }
                else
                {
                    GenerateTerrainChunkGrid(ref chunkMeshes);



                    #region GENERATE AO FOR ALL
                    if (mmAmbientOcclusion.isEnabled)
                    {
                        GenerateTerrainAmbientOcclusionTexture_ForChunkGrid(chunkMeshes);
                    }
                    #endregion

                    int currentChunk = -1;
                    for (int j = 0; j < mmTerrainToMesh.chunkCountHorizontal; j++)
                    {
                        for (int k = 0; k < mmTerrainToMesh.chunkCountVertical; k++)
                        {
                            // Example: a 300 by 600 terrain split 2 by 3 gives chunkWidth 150 and
                            // chunkLength 200. For j 1 and k 2, the chunk starts at x 150, z 400.
                            float chunkWidth = terrain.terrainData.size.x / mmTerrainToMesh.chunkCountHorizontal;
                            float x = j * chunkWidth;

                            float chunkLength = terrain.terrainData.size.z / mmTerrainToMesh.chunkCountVertical;
                            float z = k * chunkLength;

                            // Progress is reported before currentChunk advances, so it counts
                            // finished chunks: in a 2 by 3 grid the first chunk reports 0 of 6 and
                            // 0.0.
                            if (callback != null)
                            {
                                callback("Generating chunk [" + (currentChunk + 1) + " of " + chunkMeshes.Length + "]  ", (1f + currentChunk) / (mmTerrainToMesh.chunkCountHorizontal * mmTerrainToMesh.chunkCountVertical));
                            }

                            // With k in the inner loop, chunk (j, k) lands at index j *
                            // chunkCountVertical + k; in the example above, 1 * 3 + 2 = 5.
                            currentChunk++;

                            GenerateTerrainFinalChunks(ref chunkMeshes[currentChunk], currentChunk, chunkWidth, x, chunkLength, z);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception replaces the full info with one message, and the method then goes
                // on to return whatever chunkMeshes holds at that point.
                _buildInfoFull = new string[] { "MaterializeTerrain: " + e.Message };
            }

            #region PARENT POSITION RESTORE     ***** Due to errors in terrain.terrainData.GetHeight() method values varry is terrain is not {0,0,0} position
            // Restored from the temporary object whether or not generation threw; Cleanup then
            // runs before the chunks are returned.
            _terrain.transform.position = terrainOriginalTransform.position;
            _terrain.transform.rotation = terrainOriginalTransform.rotation;
            _terrain.transform.localScale = terrainOriginalTransform.localScale;
            #endregion
            Cleanup();
            return chunkMeshes;
        }

        #endregion
    }
}
