/*
 * Culls Renderer results by what their shared materials hold. Three pairs of filters run in a
 * fixed order, materials then textures then shaders; in each pair the except list first removes
 * renderers where any slot matches an entry, then, if the expect list has entries, only renderers
 * with at least one slot matching at least one entry remain. Each matching test scans the
 * renderer's sharedMaterials array, and an empty list in any pair simply skips that step.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SelectorRendererCondition : SelectorCondition {
    public List<Material> exceptMaterials = new List<Material>();
    public List<Material> expectMaterials = new List<Material>();
    public List<Texture> exceptTextures = new List<Texture>();
    public List<Texture> expectTextures = new List<Texture>();
    public List<Shader> exceptShaders = new List<Shader>();
    public List<Shader> expectShaders = new List<Shader>();

    /// <summary>
    /// Name of the material texture property that both texture filters compare; textures bound
    /// under other property names are not looked at.
    /// </summary>
    public string texturePropertyName = "_MainTex";
        
    public SelectorRendererCondition() {
    }

    public override void Reset() {
        base.Reset();
        // Every cull pass casts results to Renderer, so the selector is set to search for
        // Renderer.
        targetSelector.targetTypeName = "Renderer";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult() {
        if(targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);

        for(int i = 0; i < exceptMaterials.Count; i++) {
            CullObjectByExceptMaterial(exceptMaterials[i]);
        }

        // Expect filtering runs after except filtering, so a material in both lists removes the
        // renderer.
        if(expectMaterials.Count > 0) {
            CullObjectByExpectMaterial(expectMaterials);
        }

        for(int i = 0; i < exceptTextures.Count; i++) {
            CullObjectByExceptTexture(texturePropertyName, exceptTextures[i]);
        }

        if(expectTextures.Count > 0) {
            CullObjectByExpectTexture(texturePropertyName, expectTextures);
        }

        for(int i = 0; i < exceptShaders.Count; i++) {
            CullObjectByExceptShader(exceptShaders[i]);
        }

        if(expectShaders.Count > 0) {
            CullObjectByExpectShader(expectShaders);
        }
    }

    private void CullObjectByExceptMaterial(Material exceptMaterial) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Renderer targetRenderer = targetSelector.results[i] as  Renderer;
            if(ContainTargetMaterial(targetRenderer, exceptMaterial) == true) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// For expectMaterials [A, B], a renderer with slots [C, B] stays because B matches, while one
    /// with slots [C] is removed.
    /// </summary>
    private void CullObjectByExpectMaterial(List<Material> expectMaterialList) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            bool cullFlag = true;

            for(int j = 0; j < expectMaterialList.Count; j++) {
                if(ContainTargetMaterial(targetRenderer, expectMaterialList[j]) == true) {
                    cullFlag = false;
                    break;
                }
            }

            if(cullFlag == true) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Compares each slot directly, empty slots included, so a null target matches a renderer with
    /// an empty material slot.
    /// </summary>
    public bool ContainTargetMaterial(Renderer targetRenderer, Material targetMaterial) {
        bool checkFlag = false;

        for(int i = 0; i < targetRenderer.sharedMaterials.Length; i++) {
            if(targetRenderer.sharedMaterials[i] == targetMaterial) {
                checkFlag = true;
                break;
            }
        }

        return checkFlag;
    }

    /// <summary>
    /// A renderer is removed when any one of its materials holds exceptTexture under
    /// texturePropertyName, even if its other materials do not.
    /// </summary>
    private void CullObjectByExceptTexture(string targetPropertyName, Texture exceptTexture) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            if(ContainTargetTexture(targetRenderer, targetPropertyName, exceptTexture) == true) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExpectTexture(string targetPropertyName, List<Texture> expectTextureList) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            bool cullFlag = true;

            for(int j = 0; j < expectTextureList.Count; j++) {
                if(ContainTargetTexture(targetRenderer, targetPropertyName, expectTextureList[j]) == true) {
                    cullFlag = false;
                    break;
                }
            }

            if(cullFlag == true) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Empty slots are skipped; the first material whose texture under propertyName equals
    /// targetTexture ends the scan with true.
    /// </summary>
    public bool ContainTargetTexture(Renderer targetRenderer, string propertyName, Texture targetTexture) {
        bool checkFlag = false;

        for(int i = 0; i < targetRenderer.sharedMaterials.Length; i++) {
            if(targetRenderer.sharedMaterials[i] == null) {
                continue;
            }

            if(targetRenderer.sharedMaterials[i].GetTexture(propertyName) == targetTexture) {
                checkFlag = true;
                break;
            }
        }

        return checkFlag;
    }

    private void CullObjectByExceptShader(Shader exceptShader) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            if(ContainTargetShader(targetRenderer, exceptShader) == true) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// For expectShaders [S], a renderer whose materials use shaders T and S stays, and one using
    /// only T is removed.
    /// </summary>
    private void CullObjectByExpectShader(List<Shader> expectShaderList) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            Renderer targetRenderer = targetSelector.results[i] as Renderer;
            bool cullFlag = true;

            for(int j = 0; j < expectShaderList.Count; j++) {
                if(ContainTargetShader(targetRenderer, expectShaderList[j]) == true) {
                    cullFlag = false;
                    break;
                }
            }

            if(cullFlag == true) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
     }

    /// <summary>
    /// Renderers match when any non-empty slot uses targetShader, so one matching material out of
    /// several is enough to keep or remove the renderer.
    /// </summary>
    public bool ContainTargetShader(Renderer targetRenderer, Shader targetShader) {
        bool checkFlag = false;

        for(int i = 0; i < targetRenderer.sharedMaterials.Length; i++) {
            if(targetRenderer.sharedMaterials[i] != null && targetRenderer.sharedMaterials[i].shader == targetShader) {
                checkFlag = true;
                break;
            }
        }

        return checkFlag;
    }

}
