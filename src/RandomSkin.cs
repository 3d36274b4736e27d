/*
 * Gives an object a random material from targetMaterialList, by swapping that material into the
 * shared material arrays of a list of renderers. The first swap replaces sourceMaterial. Later
 * swaps replace whatever nowUsedMaterial holds, so repeated rolls keep changing the same slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSkin : MonoBehaviour
{
    public Material sourceMaterial;
    public Material randomMaterial;
    public Material nowUsedMaterial;
    public List<Material> targetMaterialList = new List<Material>();
    public List<Renderer> targetRendererList = new List<Renderer>();


    public void Start()
    {
        RandomSkip();
    }

    [ContextMenu("RandomSkip")]
    public void RandomSkip()
    {
        // With 3 materials, the values 0..299 modulo 3 hit each index 100 times. The list must not
        // be empty, or the modulo divides by zero.
        randomMaterial = targetMaterialList[UnityEngine.Random.Range(0, targetMaterialList.Count * 100) % targetMaterialList.Count];
        ReplaceWheelMaterial();
    }

    [ContextMenu("ReplaceWheelMaterial")]
    public void ReplaceWheelMaterial()
    {
        for(int i = 0; i < targetRendererList.Count; i++)
        {
            if(targetRendererList[i] != null)
            {

                // sharedMaterials returns an array copy, so the edited array only takes effect
                // once it is assigned back below.
                Material[] mats = targetRendererList[i].sharedMaterials;

                // For example [body, source, glass] becomes [body, A, glass] on the first roll,
                // and on the next roll A is replaced by B.
                if (nowUsedMaterial == null)
                {
                    ReplaceMaterialArray(ref mats, sourceMaterial, randomMaterial);
                }
                else
                {
                    ReplaceMaterialArray(ref mats, nowUsedMaterial, randomMaterial);
                }
                targetRendererList[i].sharedMaterials = mats;
            }
        }
        // Stored only after every renderer is done, so all of them look for the same old material
        // in this pass.
        nowUsedMaterial = randomMaterial;
    }

    [ContextMenu("GetRendererList")]
    public void GetRendererList()
    {
        targetRendererList.Clear();
        targetRendererList.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
    }

    public static void ReplaceMaterialArray(ref Material[] current,Material old, Material targetNew)
    {
        for (int i = 0; i < current.Length; i++)
        {
            // Every matching slot is replaced, including duplicates. If old is null, empty slots
            // get filled.
            if(old == current[i])
            {
                current[i] = targetNew;
            }
        }
    }
}
