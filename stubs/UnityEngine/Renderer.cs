// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, MeshFilter
// and StaticBatchingUtility (Unity's engine module); not that library. Nothing is drawn: these hold
// what a renderer is given. As in Unity, reading `material` or `MeshFilter.mesh` makes the object its
// own copy of the shared asset the first time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        [NonSerialized] List<Material> instances = new List<Material>();

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // The first material, copied for this renderer alone on first use ("<name> (Instance)").
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0 || m_Materials[0] == null) return null;
                if (!instances.Contains(m_Materials[0]))
                {
                    Material copy = new Material(m_Materials[0]);
                    copy.name = m_Materials[0].name + " (Instance)";
                    m_Materials[0] = copy;
                    instances.Add(copy);
                }
                return m_Materials[0];
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

        // There are no bones here, so the baked mesh is the shared mesh as it is.
        public void BakeMesh(Mesh mesh)
        {
            if (m_Mesh != null) mesh.CopyFrom(m_Mesh);
        }
    }

    // Its `sprite` (a Sprite, written with the UI part) is not here.
    public class SpriteRenderer : Renderer
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        [NonSerialized] Mesh instance;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

        // This filter's own mesh: a new empty one when there is none, else a copy of the shared one
        // ("<name> Instance") made on first use. Assigning one makes it this filter's own.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh != null && m_Mesh == instance) return m_Mesh;
                Mesh copy = new Mesh();
                if (m_Mesh != null)
                {
                    copy.CopyFrom(m_Mesh);
                    copy.name = m_Mesh.name + " Instance";
                }
                m_Mesh = instance = copy;
                return copy;
            }
            set { m_Mesh = instance = value; }
        }
    }

    public static class StaticBatchingUtility
    {
        // Batching only speeds up drawing; there is nothing to do here.
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
