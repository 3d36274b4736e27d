// Stand-in for UnityEngine.Mesh (Unity's engine module); not that library. Keeps its arrays (the
// getters hand out copies, as Unity does); RecalculateNormals and RecalculateBounds really work them
// out from the vertices and triangles. One submesh.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector4[] m_Tangents = new Vector4[0];
        Vector2[] m_UV = new Vector2[0];
        int[] m_Triangles = new int[0];
        Bounds m_Bounds;

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = Copy(value); } }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = Copy(value); } }
        public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = Copy(value); } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = Copy(value); } }
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = Copy(value); } }

        public int vertexCount { get { return m_Vertices.Length; } }
        public int subMeshCount { get { return m_Triangles.Length > 0 ? 1 : 0; } }
        public Bounds bounds { get { return m_Bounds; } }

        public int[] GetTriangles(int submesh)
        {
            if (submesh == 0) return triangles;
            Debug.LogError("Failed getting triangles. Submesh index is out of bounds.");
            return new int[0];
        }

        // Each vertex gets the normalized sum of the (area-weighted) normals of the triangles using
        // it; a clockwise triangle faces the side it is seen clockwise from.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = m_Vertices[0], max = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
            }
            m_Bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // A copy of another mesh's data (MeshFilter.mesh instances, SkinnedMeshRenderer.BakeMesh).
        internal void CopyFrom(Mesh other)
        {
            m_Vertices = other.vertices;
            m_Normals = other.normals;
            m_Tangents = other.tangents;
            m_UV = other.uv;
            m_Triangles = other.triangles;
            m_Bounds = other.m_Bounds;
        }

        static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }
    }
}
