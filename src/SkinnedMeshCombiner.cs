/*
 * Merges every child SkinnedMeshRenderer that has no Cloth into one skinned mesh, with one submesh
 * per distinct shared material. Combine runs once per component, from Awake when autoCombine is
 * set. It fills flat vertex, UV, normal, tangent and bone-weight arrays in renderer order, and
 * offsets each renderer's triangle indices by the vertices placed before it. Bones are merged by
 * name into one list with matching bind poses, and each weight's bone indices are remapped into
 * that list. Source renderer objects are destroyed as they are merged, and the combined mesh is
 * destroyed in OnDestroy.
 */
using System; 
using System.Collections.Generic; 
using UnityEngine;

public class SkinnedMeshCombiner : MonoBehaviour 
{
    public const string SKIN_MESH_NAME = "Skin"; 
    public bool autoCombine = true; 
    public bool useLightProbes = true; 
    
    private Mesh tempMesh;
    /// <summary>
    /// Makes a second Combine call, such as one after the Awake auto-combine, return at once, since
    /// the source renderers are already gone.
    /// </summary>
    private bool alreadyCombined;

    private const int GLADIATORS_MAX_BONE_NUMBER = 90;

    void Awake()
    {
        if (autoCombine) 
        {
            Combine ();
        }
    }

    void OnDestroy()
    {
        Destroy(tempMesh);
    }

    /// <summary>
    /// When _deleteHairAndBear is true, CleanNotUsedBones runs on each renderer after its weights
    /// are read.
    /// </summary>
    public void Combine(bool _deleteHairAndBear = false) 
    {
        if (alreadyCombined) 
        {
            return;
        }
        
        alreadyCombined = true;

        var skinnedMeshList = new List<SkinnedMeshRenderer>();    
        skinnedMeshList.AddRange(GetComponentsInChildren<SkinnedMeshRenderer>()); 

        int totalVertexCount = 0;
        int totalBones = 0;
        int totalSubmeshsesCount = 0;

        // The first pass sizes the arrays. Cloth renderers are removed from the list, and the i--
        // keeps the loop on the element that shifts into slot i. For example, meshes with 500 and
        // 300 vertices and 40 and 30 bones give 800 vertex slots and 75 bone slots once 5 is
        // added.
        for (int i = 0; i < skinnedMeshList.Count; i++)
        {
            if (skinnedMeshList[i].GetComponent<Cloth> () != null)
            {
                skinnedMeshList.RemoveAt (i);
                i--;
                continue;
            }
            if (skinnedMeshList[i] == null || skinnedMeshList[i].sharedMesh == null)
            {
                continue;
            }
            totalVertexCount += skinnedMeshList[i].sharedMesh.vertexCount;
            totalBones += skinnedMeshList[i].bones.Length;
            var sharedMesh = skinnedMeshList[i].sharedMesh;
            if (sharedMesh != null)
            {
                totalSubmeshsesCount += sharedMesh.subMeshCount;
            }
        }
        // Leaves room for every renderer's bones together, plus a few extra slots. Bones are
        // deduplicated by name into these slots, so the slots of shared names stay empty.
        totalBones += 5;

        BoneWeight[] _boneWeights = new BoneWeight[totalVertexCount];

        Vector3[] _vertices = new Vector3[totalVertexCount];
        Vector2[] _uv = new Vector2[totalVertexCount];
        Vector2[] _uv2 = new Vector2[totalVertexCount];
        Vector3[] _normals = new Vector3[totalVertexCount];
        Vector4[] _tangents = new Vector4[totalVertexCount];

        Transform[] _bones = new Transform[totalBones];
        string[] _bonesName = new string [totalBones];

        // Bind pose n belongs to combined bone n, because poses are added only when a new bone is
        // appended.
        List<Matrix4x4> _bindPoses = new List<Matrix4x4>();
        List<List<int>> _indices = new List<List<int>>();

        _bindPoses.Capacity = totalBones;
        
        int boneInsertIndex = 0;
        int _boneWeightsIndex = 0;
        int _vertices_tangents_normals_uv_uv2_Index = 0;
        int _SubmeshCount = 0;

        Dictionary<Material, int> _matToSubMeshDic = new Dictionary<Material, int>();
        Dictionary<string, int> _boneNamesBoneIndexDic = new Dictionary<string, int>();

        // currentBoneIndex and _boneWeightsIndex rise together in the append block. So _bones slot
        // n, _bonesName slot n and the dictionary value n all name the same bone.
        int currentBoneIndex = 0;
        int currentStartIndex = 0;

        for (int _smr_index = 0; _smr_index < skinnedMeshList.Count; _smr_index++)
        {
            var _smr = skinnedMeshList[_smr_index];
            var sharedMesh = _smr.sharedMesh;
            
            if (sharedMesh == null)
            {
                continue;
            }
            var currentBoneWeights      = sharedMesh.boneWeights;
            Transform[] _tempBones      = _smr.bones;
            string[]    _tempBonesNames = new string[_tempBones.Length];

            for(int _bone_name_index = 0; _bone_name_index < _tempBonesNames.Length; _bone_name_index++)
            {
                _tempBonesNames[_bone_name_index] = _tempBones[_bone_name_index].name;
            }
            // Each bone name is searched linearly through the combined list. A new name is
            // appended with a bind pose built from the bone's world-to-local and the renderer's
            // local-to-world matrices. A repeated name reuses the first bone and its bind pose.
            for (int index = 0, bones_num_x = _tempBones.Length; index < bones_num_x; index++)
            {
                bool _exists = true;
                for (int _bone_array_index = 0, bones_array_num_x = _bones.Length; _bone_array_index < bones_array_num_x; _bone_array_index++)
                {
                    if (_bones[_bone_array_index] != null && string.Equals(_bonesName[_bone_array_index], _tempBonesNames[index]))
                    {
                        _exists = false;
                        break;
                    }
                }
                if (_exists)
                {
                    _bones[_boneWeightsIndex] = _tempBones[index];
                    _bonesName[_boneWeightsIndex] = _tempBones[index].name;
                    _boneWeightsIndex++;
                    _boneNamesBoneIndexDic.Add(_tempBones[index].name, currentBoneIndex);

                    _bindPoses.Add(_tempBones[index].worldToLocalMatrix * _smr.localToWorldMatrix);
                    currentBoneIndex++;
                }
            }

            int tempBonesLength = _tempBonesNames.Length;
            BoneWeight _tempWeight = new BoneWeight();
            int _boneWeightsBoneIndex0 = 0;
            int _boneWeightsboneIndex1 = 0;

            // Weights are written at boneInsertIndex, which runs across renderers in the same
            // order as the vertex copy below, so weight k goes with combined vertex k.
            for(int the_weight_index = 0, current_weights_length = currentBoneWeights.Length; the_weight_index < current_weights_length; the_weight_index++)
            {
                _tempWeight = currentBoneWeights[the_weight_index];
                _boneWeightsBoneIndex0 = _tempWeight.boneIndex0;
                _boneWeightsboneIndex1 = _tempWeight.boneIndex1;
                // Maps weight indices from the renderer's own bone list to combined indices by
                // name.
                if (_boneWeightsBoneIndex0 < tempBonesLength)
                {
                    // For example, if this renderer's bone 3 is named "Spine" and "Spine" was
                    // added earlier as combined bone 12, boneIndex0 3 becomes 12. Indices at or
                    // above the renderer's bone count stay unchanged.
                    _tempWeight.boneIndex0 = _boneNamesBoneIndexDic[_tempBonesNames[_boneWeightsBoneIndex0]];
                }
                if (_boneWeightsboneIndex1 < tempBonesLength)
                {
                    _tempWeight.boneIndex1 = _boneNamesBoneIndexDic[_tempBonesNames[_boneWeightsboneIndex1]];
                }
                if (_tempWeight.boneIndex2 < tempBonesLength)
                {
                    _tempWeight.boneIndex2 = _boneNamesBoneIndexDic[_tempBonesNames[_tempWeight.boneIndex2]];
                }
                if (_tempWeight.boneIndex3 < tempBonesLength)
                {
                    _tempWeight.boneIndex3 = _boneNamesBoneIndexDic[_tempBonesNames[_tempWeight.boneIndex3]];
                }
                _boneWeights[boneInsertIndex] = _tempWeight;
                boneInsertIndex++;
            }

            // Destroy is deferred to the end of the frame, so the mesh data read below in this
            // iteration is still available.
            if (_deleteHairAndBear)
            {
                CleanNotUsedBones (_smr);
            }

            // Shifts indices past the vertices already copied. If the first renderer had 500
            // vertices, the second renderer's index 0 becomes 500.
            var currentTriangles = sharedMesh.triangles;
            for (int t_index = 0; t_index < currentTriangles.Length; t_index++)
            {
                currentTriangles[t_index] += currentStartIndex;
            }
            currentStartIndex += sharedMesh.vertexCount;

            Vector3[] _tempVertices = sharedMesh.vertices;
            Vector2[] _tempUv       = sharedMesh.uv;
            Vector2[] _tempUv2      = sharedMesh.uv2;

            // A mesh without a second UV set reuses its first, so every combined vertex gets a uv2
            // value.
            if (_tempUv2.Length == 0)
            {
                _tempUv2 = _tempUv;
            }

            Vector3[] _tempNormals  = sharedMesh.normals;
            Vector4[] _tempTangents = sharedMesh.tangents;
            int _tempVerticesLength = _tempVertices.Length;
            int temp_uv_length = _tempUv.Length;

            // Copies into the running index shared by all renderers, which keeps positions aligned
            // with the triangle offsets and bone weights.
            for (int _v_t_n_u_u2_Index = 0; _v_t_n_u_u2_Index < _tempVerticesLength; _v_t_n_u_u2_Index++)
            {
                _vertices[_vertices_tangents_normals_uv_uv2_Index]   = _tempVertices[_v_t_n_u_u2_Index];
                _uv[_vertices_tangents_normals_uv_uv2_Index]         = _tempUv[_v_t_n_u_u2_Index];
                _uv2[_vertices_tangents_normals_uv_uv2_Index]        = _tempUv2[_v_t_n_u_u2_Index];
                _normals[_vertices_tangents_normals_uv_uv2_Index]    = _tempNormals[_v_t_n_u_u2_Index];
                _tangents[_vertices_tangents_normals_uv_uv2_Index]   = _tempTangents[_v_t_n_u_u2_Index];
                _vertices_tangents_normals_uv_uv2_Index++;
            }

            // Submesh numbers follow the order in which materials are first seen. Renderers that
            // share a material append their triangles to the same index list.
            if (!_matToSubMeshDic.ContainsKey(_smr.sharedMaterial))
            {
                _matToSubMeshDic.Add(_smr.sharedMaterial, _SubmeshCount);
                _SubmeshCount++;
                _indices.Add(new List<int>());
            }

            int _subMeshIndex = _matToSubMeshDic[_smr.sharedMaterial];
            _indices[_subMeshIndex].AddRange(currentTriangles);
            // The source object is removed right away rather than at the end of the frame, so only
            // the combined renderer remains.
            DestroyImmediate(_smr.gameObject);
        }

        // Uses the renderer on this object, or else creates a child named Skin at the local origin
        // with identity rotation.
        SkinnedMeshRenderer smr = GetComponent<SkinnedMeshRenderer>();
        if (smr == null)
        {
            var skinGameObject = new GameObject(SKIN_MESH_NAME);
            skinGameObject.transform.parent = transform;
            skinGameObject.transform.localPosition = Vector3.zero;
            skinGameObject.transform.localRotation = Quaternion.identity;
            smr = skinGameObject.AddComponent<SkinnedMeshRenderer>();
        }
        if (tempMesh == null)
        {
            tempMesh = new Mesh();
        }
        tempMesh.name = "Combined Mesh <SkinnedMeshCombiner>";

        // Fills the materials by submesh number, so material n draws submesh n set below.
        smr.sharedMaterials = new Material[_matToSubMeshDic.Count];
        Material[] materials = new Material[_matToSubMeshDic.Count];

        foreach (var kvp in _matToSubMeshDic)
        {
            materials[kvp.Value] = kvp.Key;
        }

        smr.sharedMaterials = materials;
        tempMesh.vertices   = _vertices;
        tempMesh.subMeshCount = _indices.Count;
        
        for (int i = 0; i < _indices.Count; i++)
        {
            tempMesh.SetTriangles (_indices[i].ToArray (), i);
        }

        tempMesh.uv       = _uv;
        tempMesh.uv2      = _uv2;
        tempMesh.normals  = _normals;
        tempMesh.tangents = _tangents;
        tempMesh.boneWeights = _boneWeights;

        smr.bones       = _bones;
        tempMesh.bindposes = _bindPoses.ToArray ();

        // Bounds are recalculated before the upload. UploadMeshData(true) then frees the CPU-side
        // copy, so scripts can't read or edit the mesh data afterwards.
        tempMesh.RecalculateBounds();
        tempMesh.UploadMeshData (true);
        smr.sharedMesh = tempMesh;

        smr.lightProbeUsage = useLightProbes ? UnityEngine.Rendering.LightProbeUsage.BlendProbes : UnityEngine.Rendering.LightProbeUsage.Off;
        // The renderer recomputes its bounds from the bones each frame instead of relying on the
        // mesh bounds.
        smr.updateWhenOffscreen = true;
        smr.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Simple;
    }

    /// <summary>
    /// Matches by substring of the renderer's name and destroys both its parent object and its root
    /// bone object at the end of the frame.
    /// </summary>
    private void CleanNotUsedBones(SkinnedMeshRenderer _renderer)
    {
        if (_renderer.name.Contains ("Beard") || _renderer.name.Contains ("Hair") || _renderer.name.Contains ("Eyebro"))
        {
            Destroy (_renderer.transform.parent.gameObject);
            Destroy (_renderer.rootBone.gameObject);
        }
    }  
}
