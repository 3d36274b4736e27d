/*
 * Exports meshes as a Wavefront OBJ text file named after the GameObject. MeshData pairs a
 * transform with a mesh, taken from a MeshFilter or baked from a SkinnedMeshRenderer. MeshesToFile
 * resets the static index offsets, then MeshToString appends each mesh's vertices, normals, UVs
 * and faces. The offsets carry across meshes in one file because OBJ indices count from the file's
 * start, so Clear must precede each export.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using UnityEngine;

public class SaveMesh : MonoBehaviour
{
    public bool includeChild;
    public bool includeInactive;

    public class MeshData
    {
        public Transform targetTranform;
        public Mesh targetMesh;
        /// <summary>
        /// The constructors are private, so the static factories are the only way to build one. A
        /// null component leaves both fields null, which MeshToString then skips.
        /// </summary>
        MeshData(MeshFilter mf)
        {
            if (mf != null)
            {
                targetMesh = mf.sharedMesh;
                targetTranform = mf.transform;
            }
        }
        MeshData(SkinnedMeshRenderer skin)
        {
            if (skin != null)
            {
                // Baking copies the skinned mesh in its current pose into a new Mesh, so the
                // export matches what is rendered now rather than the bind pose.
                targetMesh = new Mesh();
                targetMesh.name = skin.sharedMesh.name;
                skin.BakeMesh(targetMesh);
                targetTranform = skin.transform;
            }
        }

        public static MeshData InitMeshData(GameObject targetObject)
        {
            MeshFilter meshFilter = targetObject.GetComponent<MeshFilter>();
            // A MeshFilter takes precedence; the skinned renderer is looked up only when there is
            // none. If neither exists, null is returned.
            SkinnedMeshRenderer skinMeshRenderer = meshFilter != null ? null : targetObject.GetComponent<SkinnedMeshRenderer>();

            if (meshFilter != null)
            {

                return new MeshData(meshFilter);
            }
            else if (skinMeshRenderer != null)
            {
                return new MeshData(skinMeshRenderer);
            }

            return null;
        }
        public static List<MeshData> InitMeshDataList(GameObject targetObject, bool includeInactive = false)
        {
            List<MeshData> dataList = new List<MeshData>();
            List<MeshFilter> meshs = new List<MeshFilter>();
            // Filters are added before skinned renderers, so the file lists them in that order
            // regardless of hierarchy order.
            meshs.AddRange(targetObject.GetComponentsInChildren<MeshFilter>(includeInactive));
            for (int i = 0; i < meshs.Count; i++)
            {
                dataList.Add(new MeshData(meshs[i]));
            }

            List<SkinnedMeshRenderer> skins = new List<SkinnedMeshRenderer>();
            skins.AddRange(targetObject.GetComponentsInChildren<SkinnedMeshRenderer>(includeInactive));
            for (int i = 0; i < skins.Count; i++)
            {

                dataList.Add(new MeshData(skins[i]));
            }
            return dataList;
        }
    }

    /// <summary>
    /// Running totals of vertices, normals and UVs already written to the current file, added to
    /// each face index.
    /// </summary>
    static int vertexOffset = 0;
    static int normalOffset = 0;
    static int uvOffset = 0;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}


    [ContextMenu("SaveMeshToFile")]
    public void SaveMeshToFile()
    {
        MeshData[] meshDatas = includeChild ? MeshData.InitMeshDataList(gameObject, includeInactive).ToArray() : new MeshData[1] { MeshData.InitMeshData(gameObject) };
        MeshesToFile(meshDatas, gameObject.name + ".obj");
    }

    static void Clear()
    {
        vertexOffset = 0;
        normalOffset = 0;
        uvOffset = 0;
    }
    static void MeshesToFile(MeshData meshData, string path)
    {
        MeshesToFile(new MeshData[1] { meshData }, path);
    }

    static void MeshesToFile(MeshData[] meshDataList, string path)
    {
        Clear();

        using (StreamWriter sw = new StreamWriter(path))
        {
            // The material library name is the output path plus ".mtl"; for example, "Cube.obj"
            // gives "./Cube.obj.mtl".
            sw.Write("mtllib ./" + path + ".mtl" + "\n");
            for (int i = 0; i < meshDataList.Length; i++)
            {
                sw.Write(MeshToString(meshDataList[i]));

            }
        }
    }

    static string MeshToString(MeshData targetMeshData)
    {
        if (targetMeshData == null)
        {
            return string.Empty;
        }

        Transform t = targetMeshData.targetTranform;
        Mesh m = targetMeshData.targetMesh;

        if (t == null || m == null)
        {
            return string.Empty;
        }
        Material[] mats = t.GetComponent<Renderer>().sharedMaterials;

        StringBuilder sb = new StringBuilder();

        sb.Append("g ").Append(t.name).Append("\n");

        foreach (Vector3 vertex in m.vertices)
        {
            Vector3 v = t.TransformPoint(vertex);
            // X is negated, mirroring the positions, which TransformPoint has put in world space.
            sb.Append(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}\n", -v.x, v.y, v.z));
        }

        sb.Append("\n");

        foreach (Vector3 normal in m.normals)
        {
            Vector3 v = t.TransformDirection(normal);
            sb.Append(string.Format(CultureInfo.InvariantCulture, "vn {0} {1} {2}\n", v.x, v.y, v.z));
        }

        sb.Append("\n");

        foreach (Vector2 uv in m.uv)
        {
            sb.Append(string.Format(CultureInfo.InvariantCulture, "vt {0} {1}\n", uv.x, uv.y));
        }

        for (int ii = 0; ii < m.subMeshCount; ii++)
        {
            sb.Append("\n");
            // Each submesh becomes a material group, looked up in sharedMaterials by submesh
            // index.
            sb.Append("usemtl ").Append(mats[ii].name).Append("\n");
            sb.Append("usemap ").Append(mats[ii].name).Append("\n");

            int[] triangles = m.GetTriangles(ii);
            for (int i = 0; i < triangles.Length; i += 3)
            {
                // Indices are 1-based and shifted past meshes already written; for example, index
                // 0 of a second mesh after a 24-vertex mesh becomes 25. The first two corners are
                // swapped, reversing the winding to match the mirrored X.
                sb.Append(string.Format("f {1}/{4}/{7} {0}/{3}/{6} {2}/{5}/{8}\n", 
                    triangles[i] + 1 + vertexOffset, 
                    triangles[i + 1] + 1 + vertexOffset,
                    triangles[i + 2] + 1 + vertexOffset,
                    triangles[i] + 1 + uvOffset,
                    triangles[i + 1] + 1 + uvOffset,
                    triangles[i + 2] + 1 + uvOffset,
                    triangles[i] + 1 + normalOffset,
                    triangles[i + 1] + 1 + normalOffset,
                    triangles[i + 2] + 1 + normalOffset));
            }
        }

        // These are advanced only after this mesh's text is built, so its own faces use the
        // offsets from before it.
        vertexOffset += m.vertices.Length;
        normalOffset += m.normals.Length;
        uvOffset += m.uv.Length;

        return sb.ToString();
    }
}
