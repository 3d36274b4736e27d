// Stand-in for UnityEngine.Terrain, TerrainData, TreeInstance and the tree, splat and detail
// prototypes (Unity's terrain module); not that library. They hold what a terrain is built from;
// no terrain is drawn or collided with.
using System;

namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        [SerializeField] TerrainData m_TerrainData;

        public TerrainData terrainData { get { return m_TerrainData; } set { m_TerrainData = value; } }
    }

    public sealed class TerrainData : Object
    {
        Vector3 m_Size;
        TreePrototype[] m_TreePrototypes = new TreePrototype[0];
        TreeInstance[] m_TreeInstances = new TreeInstance[0];
        SplatPrototype[] m_SplatPrototypes = new SplatPrototype[0];
        DetailPrototype[] m_DetailPrototypes = new DetailPrototype[0];

        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        public TreePrototype[] treePrototypes { get { return (TreePrototype[])m_TreePrototypes.Clone(); } set { m_TreePrototypes = (TreePrototype[])value.Clone(); } }
        public TreeInstance[] treeInstances { get { return (TreeInstance[])m_TreeInstances.Clone(); } set { m_TreeInstances = (TreeInstance[])value.Clone(); } }
        public int treeInstanceCount { get { return m_TreeInstances.Length; } }
        public SplatPrototype[] splatPrototypes { get { return (SplatPrototype[])m_SplatPrototypes.Clone(); } set { m_SplatPrototypes = (SplatPrototype[])value.Clone(); } }
        public DetailPrototype[] detailPrototypes { get { return (DetailPrototype[])m_DetailPrototypes.Clone(); } set { m_DetailPrototypes = (DetailPrototype[])value.Clone(); } }
    }

    // position is a fraction (0..1) of the terrain's size; rotation is in radians.
    [Serializable]
    public struct TreeInstance
    {
        public Vector3 position;
        public float widthScale;
        public float heightScale;
        public float rotation;
        public int prototypeIndex;
    }

    [Serializable]
    public sealed class TreePrototype
    {
        public GameObject prefab;
    }

    [Serializable]
    public sealed class SplatPrototype
    {
        public Texture2D texture;
    }

    [Serializable]
    public sealed class DetailPrototype
    {
        public GameObject prototype;
        public Texture2D prototypeTexture;
    }
}
