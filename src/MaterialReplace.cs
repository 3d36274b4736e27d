/*
 * Replaces materials on the renderers held in the results of the selector that the required
 * SelectorRendererCondition points to, swapping oldMaterials[j] for newMaterials[j] in every
 * material slot.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SelectorRendererCondition))]
public class MaterialReplace : MonoBehaviour {
    public SelectorRendererCondition selector;

    /// <summary>
    /// The two lists are paired by index, so newMaterials needs at least as many entries as
    /// oldMaterials.
    /// </summary>
    public List<Material> oldMaterials = new List<Material>();
    public List<Material> newMaterials = new List<Material>();

    public MaterialReplace() {
    }

    private void Reset() {
        selector = gameObject.GetComponent<SelectorRendererCondition>();
    }

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}

    [ContextMenu("Replace")]
    public void Replace() {
        List<Component> results = selector.targetSelector.results;

        for(int i = 0; i < results.Count; i++) {
            // Every result is treated as a Renderer, so the selector should be searching for
            // Renderer.
            Renderer r = results[i] as Renderer;
            Material[] mats = r.sharedMaterials;

            // Pairs apply in list order to the same array, so with pairs A to B then B to C a slot
            // holding A ends as C.
            for(int j = 0; j < oldMaterials.Count; j++) {
                ReplaceMaterial(ref mats, oldMaterials[j], newMaterials[j]);
            }
            // The edited array is assigned back so the renderer takes the new materials.
            r.sharedMaterials = mats;
        }
    }

    public void ReplaceMaterial(ref Material[] array, Material oldMaterial, Material newMaterial) {
        for(int i = 0; i < array.Length; i ++) {
            if(array[i] == oldMaterial) {
                array[i] = newMaterial;
            }
        }
    }
}
