// Stand-in for UnityEngine.Mesh and BoneWeight (Unity engine): vertex channels, submeshes and bounds
// held in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct BoneWeight
    {
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
        public float weight0, weight1, weight2, weight3;
    }

    public sealed partial class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        List<int[]> subMeshes = new List<int[]> { new int[0] };
        Vector2[] uvArray = new Vector2[0], uv2Array = new Vector2[0];
        Vector3[] normalArray = new Vector3[0];
        Vector4[] tangentArray = new Vector4[0];
        Color[] colorArray = new Color[0];
        BoneWeight[] boneWeightArray = new BoneWeight[0];
        Matrix4x4[] bindposeArray = new Matrix4x4[0];

        public Bounds bounds { get; set; }
        public bool isReadable { get; private set; } = true;

        internal override void OnCopied()
        {
            subMeshes = subMeshes.Select(t => (int[])t.Clone()).ToList();
        }

        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public int vertexCount { get { return vertexArray.Length; } }
        public Vector3[] vertices { get { return Copy(vertexArray); } set { vertexArray = Copy(value); } }
        public Vector2[] uv { get { return Copy(uvArray); } set { uvArray = Copy(value); } }
        public Vector2[] uv2 { get { return Copy(uv2Array); } set { uv2Array = Copy(value); } }
        public Vector3[] normals { get { return Copy(normalArray); } set { normalArray = Copy(value); } }
        public Vector4[] tangents { get { return Copy(tangentArray); } set { tangentArray = Copy(value); } }
        public Color[] colors { get { return Copy(colorArray); } set { colorArray = Copy(value); } }
        public Color32[] colors32 { get { return Array.ConvertAll(colorArray, c => (Color32)c); } set { colorArray = Array.ConvertAll(Copy(value), c => (Color)c); } }
        public BoneWeight[] boneWeights { get { return Copy(boneWeightArray); } set { boneWeightArray = Copy(value); } }
        public Matrix4x4[] bindposes { get { return Copy(bindposeArray); } set { bindposeArray = Copy(value); } }

        /// <summary>All submeshes' triangles, one after the other; setting it makes one submesh.</summary>
        public int[] triangles
        {
            get { return subMeshes.SelectMany(t => t).ToArray(); }
            set { subMeshes = new List<int[]> { Copy(value) }; }
        }

        public int subMeshCount
        {
            get { return subMeshes.Count; }
            set
            {
                while (subMeshes.Count < value) subMeshes.Add(new int[0]);
                if (subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value);
            }
        }

        public int[] GetTriangles(int submesh) { return Copy(subMeshes[submesh]); }
        public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = Copy(triangles); }
        public void SetTriangles(List<int> triangles, int submesh) { SetTriangles(triangles.ToArray(), submesh); }

        public void Clear()
        {
            vertexArray = new Vector3[0];
            subMeshes = new List<int[]> { new int[0] };
            uvArray = uv2Array = new Vector2[0];
            normalArray = new Vector3[0];
            tangentArray = new Vector4[0];
            colorArray = new Color[0];
            boneWeightArray = new BoneWeight[0];
            bindposeArray = new Matrix4x4[0];
        }

        public void RecalculateBounds()
        {
            if (vertexArray.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertexArray[0], Vector3.zero);
            foreach (Vector3 v in vertexArray) b.Encapsulate(v);
            bounds = b;
        }

        /// <summary>Frees the CPU copy when asked: the mesh can't be read after that.</summary>
        public void UploadMeshData(bool markNoLongerReadable)
        {
            if (markNoLongerReadable) isReadable = false;
        }
    }
}
