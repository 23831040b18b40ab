// Stand-in for UnityEngine.Mesh, BoneWeight and CombineInstance (Unity engine): vertex channels,
// submeshes and bounds held in memory, normals recalculated and meshes combined as Unity does.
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

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public sealed partial class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        List<int[]> subMeshes = new List<int[]> { new int[0] };
        Vector2[] uvArray = new Vector2[0], uv2Array = new Vector2[0], uv3Array = new Vector2[0], uv4Array = new Vector2[0];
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
        public Vector2[] uv3 { get { return Copy(uv3Array); } set { uv3Array = Copy(value); } }
        public Vector2[] uv4 { get { return Copy(uv4Array); } set { uv4Array = Copy(value); } }
        public Vector3[] normals { get { return Copy(normalArray); } set { normalArray = Copy(value); } }
        public Vector4[] tangents { get { return Copy(tangentArray); } set { tangentArray = Copy(value); } }
        public Color[] colors { get { return Copy(colorArray); } set { colorArray = Copy(value); } }
        public Color32[] colors32 { get { return Array.ConvertAll(colorArray, c => (Color32)c); } set { colorArray = Array.ConvertAll(Copy(value), c => (Color)c); } }
        public BoneWeight[] boneWeights { get { return Copy(boneWeightArray); } set { boneWeightArray = Copy(value); } }
        public Matrix4x4[] bindposes { get { return Copy(bindposeArray); } set { bindposeArray = Copy(value); } }

        /// <summary>All submeshes' triangles, one after the other; setting it makes one submesh (and the bounds).</summary>
        public int[] triangles
        {
            get { return subMeshes.SelectMany(t => t).ToArray(); }
            set { subMeshes = new List<int[]> { Copy(value) }; RecalculateBounds(); }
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
        public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = Copy(triangles); RecalculateBounds(); }
        public void SetTriangles(List<int> triangles, int submesh) { SetTriangles(triangles.ToArray(), submesh); }

        public void Clear()
        {
            vertexArray = new Vector3[0];
            subMeshes = new List<int[]> { new int[0] };
            uvArray = uv2Array = uv3Array = uv4Array = new Vector2[0];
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

        /// <summary>Each vertex gets the normalised sum of its triangles' area-weighted face normals.</summary>
        public void RecalculateNormals()
        {
            var sum = new Vector3[vertexArray.Length];
            foreach (int[] t in subMeshes)
                for (int i = 0; i + 2 < t.Length; i += 3)
                {
                    Vector3 face = Vector3.Cross(vertexArray[t[i + 1]] - vertexArray[t[i]], vertexArray[t[i + 2]] - vertexArray[t[i]]);
                    sum[t[i]] += face; sum[t[i + 1]] += face; sum[t[i + 2]] += face;
                }
            normalArray = sum.Select(n => n.normalized).ToArray();
        }

        /// <summary>
        /// Makes this mesh of the given ones (null meshes skipped), each moved by its matrix when
        /// useMatrices: one submesh for all, or one per instance. A channel that only some meshes have
        /// is filled with defaults for the others.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            CombineInstance[] parts = combine.Where(c => c.mesh != null).ToArray();
            var subs = new List<int[]>();
            int offset = 0;
            foreach (CombineInstance p in parts)
            {
                subs.Add(p.mesh.subMeshes[p.subMeshIndex].Select(i => i + offset).ToArray());
                offset += p.mesh.vertexCount;
            }

            Clear();
            vertexArray = Join(parts, m => m.vertexArray, (v, m) => useMatrices ? m.MultiplyPoint3x4(v) : v, Vector3.zero);
            normalArray = Join(parts, m => m.normalArray, (n, m) => useMatrices ? m.inverse.transpose.MultiplyVector(n).normalized : n, Vector3.zero);
            tangentArray = Join(parts, m => m.tangentArray, (t, m) =>
            {
                if (!useMatrices) return t;
                Vector3 d = m.MultiplyVector(new Vector3(t.x, t.y, t.z)).normalized;
                return new Vector4(d.x, d.y, d.z, t.w);
            }, Vector4.zero);
            uvArray = Join(parts, m => m.uvArray, null, Vector2.zero);
            uv2Array = Join(parts, m => m.uv2Array, null, Vector2.zero);
            uv3Array = Join(parts, m => m.uv3Array, null, Vector2.zero);
            uv4Array = Join(parts, m => m.uv4Array, null, Vector2.zero);
            colorArray = Join(parts, m => m.colorArray, null, Color.white);
            boneWeightArray = Join(parts, m => m.boneWeightArray, null, new BoneWeight());
            subMeshes = mergeSubMeshes ? new List<int[]> { subs.SelectMany(t => t).ToArray() } : subs;
            if (subMeshes.Count == 0) subMeshes.Add(new int[0]);
            RecalculateBounds();
        }

        static T[] Join<T>(CombineInstance[] parts, Func<Mesh, T[]> channel, Func<T, Matrix4x4, T> move, T missing)
        {
            if (!parts.Any(p => channel(p.mesh).Length > 0)) return new T[0];
            var all = new List<T>();
            foreach (CombineInstance p in parts)
            {
                T[] values = channel(p.mesh);
                for (int i = 0; i < p.mesh.vertexCount; i++)
                    all.Add(i >= values.Length ? missing : move == null ? values[i] : move(values[i], p.transform));
            }
            return all.ToArray();
        }

        /// <summary>Frees the CPU copy when asked: the mesh can't be read after that.</summary>
        public void UploadMeshData(bool markNoLongerReadable)
        {
            // Only the flag changes in this stub: the vertices, triangles and every other channel
            // stay readable afterwards, whereas Unity reports an error when a mesh marked no
            // longer readable is read.
            if (markNoLongerReadable) isReadable = false;
        }
    }
}
