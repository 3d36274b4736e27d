/*
 * When FreshData is run from the context menu, copies summaries of a Terrain's data into
 * inspector-visible lists. These cover tree prefabs, splat textures, distinct detail meshes and
 * textures, and the prototype indices used by tree instances. Each run clears and rebuilds the
 * lists, so they reflect the terrain as of the last call. TerrainTree converts one tree instance
 * into terrain-scaled position and prefab details.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TerrainDataViewer : MonoBehaviour
{
    public Terrain targetTerrain;
    public int treeCount;
    public Transform treeInstanceRoot;
    public List<GameObject> prefabs = new List<GameObject>();
    public List<Texture2D> terrainTextures = new List<Texture2D>();
    public List<int> treeId = new List<int>();
    public List<GameObject> detailObject = new List<GameObject>();
    public List<Texture> detailTexture = new List<Texture>();

    public List<int> createTreeId = new List<int>();

    [ContextMenu("FreshData")]
    public void FreshData()
    {
        if (targetTerrain != null)
        {
            List<TreePrototype> tps = new List<TreePrototype>();
            tps.AddRange(targetTerrain.terrainData.treePrototypes);
            prefabs.Clear();
            for (int i = 0; i < tps.Count; i++)
            {
                // Kept in prototype order with nulls and duplicates included, so a list index
                // equals the tree prototype index.
                prefabs.Add(tps[i].prefab); 
            }

            //terrain
            treeCount = targetTerrain.terrainData.treeInstanceCount;
            terrainTextures.Clear();
            for (int i = 0; i < targetTerrain.terrainData.splatPrototypes.Length; i++)
            {
                terrainTextures.Add(targetTerrain.terrainData.splatPrototypes[i].texture);
            }

            detailObject.Clear();
            detailTexture.Clear();
            for (int i = 0; i < targetTerrain.terrainData.detailPrototypes.Length; i++)
            {
                // Null entries are skipped and repeats dropped, so these lists need not line up
                // with detailPrototypes indices.
                if (targetTerrain.terrainData.detailPrototypes[i].prototype != null && !detailObject.Contains(targetTerrain.terrainData.detailPrototypes[i].prototype))
                {
                    detailObject.Add(targetTerrain.terrainData.detailPrototypes[i].prototype);
                }
                if (targetTerrain.terrainData.detailPrototypes[i].prototypeTexture != null && !detailTexture.Contains(targetTerrain.terrainData.detailPrototypes[i].prototypeTexture))
                {
                    detailTexture.Add(targetTerrain.terrainData.detailPrototypes[i].prototypeTexture);
                }
            }
           
            //Tree
            treeId.Clear();
            for (int i = 0; i < targetTerrain.terrainData.treeInstanceCount; i++)
            {
                if (!treeId.Contains(targetTerrain.terrainData.treeInstances[i].prototypeIndex))
                {
                    treeId.Add(targetTerrain.terrainData.treeInstances[i].prototypeIndex);
                }
            }
            // Sorted ascending; for example, instances using prototypes 2, 0, 2 yield [0, 2].
            treeId.Sort();
        }
    }
    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, picking up a Terrain
    /// on the same object.
    /// </summary>
    public void Reset()
    {
        targetTerrain = gameObject.GetComponent<Terrain>();
    }

    [System.Serializable]
    public class TerrainTree
    {
        public string name;
        public Vector3 position;
        public float rotation;
        public GameObject prefab;
        public float widthScale;
        public float heightScale;

        public int index;


        public TerrainTree (TreeInstance instance,Terrain terrain)
        {
            position = instance.position;
            // Instance positions are normalized to the terrain, so multiplying by its size gives
            // terrain-local units; for example, 0.5 across a 1000-wide terrain is 500. The
            // terrain's own world position is not added.
            position.x *= terrain.terrainData.size.x;
            position.y *= terrain.terrainData.size.y;
            position.z *= terrain.terrainData.size.z;
            rotation = instance.rotation;
            index = instance.prototypeIndex;
            prefab = terrain.terrainData.treePrototypes[instance.prototypeIndex].prefab;
            widthScale = instance.widthScale;
            heightScale = instance.heightScale;
            name = prefab.name + " --> " + index;
        }

    }
}
