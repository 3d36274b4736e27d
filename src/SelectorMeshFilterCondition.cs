/*
 * Culls MeshFilter results in four passes, in this order: drop filters whose shared mesh is in
 * exceptMeshs, keep only those whose mesh is in expectMeshs when that list has entries, drop those
 * whose mesh name contains an except word, then keep only those whose mesh name contains an expect
 * word when that list has entries. The word passes read the mesh asset's name, not the
 * GameObject's, and match case-sensitively.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SelectorMeshFilterCondition : SelectorCondition {
    public List<Mesh> exceptMeshs = new List<Mesh>();
    public List<Mesh> expectMeshs = new List<Mesh>();
    /// <summary>
    /// Despite the self prefix, these words are matched against sharedMesh.name.
    /// </summary>
    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();

    public SelectorMeshFilterCondition() {
    }
       
    public override void Reset() {
        base.Reset();
        targetSelector.targetTypeName = "MeshFilter";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult() {
        if(targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);

        for(int i = 0; i < exceptMeshs.Count; i++) {
            CullObjectByExceptMesh(exceptMeshs[i]);
        }

        if(expectMeshs.Count > 0) {
            CullObjectByExpectMesh(expectMeshs);
        }

        for(int i = 0; i < selfExceptWords.Count; i++) {
            CullObjectByExceptSelfName(selfExceptWords[i]);
        }

        if(selfExpectWords.Count > 0) {
            CullObjectByExpectSelfName(selfExpectWords);
        }

    }

    private void CullObjectByExceptMesh(Mesh exceptMesh) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            // Every result is cast to MeshFilter, which is why Reset sets the selector's type name
            // to MeshFilter.
            MeshFilter targetMesh = targetSelector.results[i] as MeshFilter;
            if(targetMesh.sharedMesh == exceptMesh) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExpectMesh(List<Mesh> expectMeshList) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            MeshFilter targetMesh = targetSelector.results[i] as MeshFilter;
            bool cullFlag = true;

            for(int j = 0; j < expectMeshList.Count; j++) {
                if(targetMesh.sharedMesh == expectMeshList[j]) {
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
    /// Null or empty words are skipped. With the word "LOD", a filter whose mesh is named
    /// "Rock_LOD1" is removed, while one named "rock_lod1" stays.
    /// </summary>
    private void CullObjectByExceptSelfName(string exceptWord) {
        if(String.IsNullOrEmpty(exceptWord) == false) {
            for(int i = 0; i < targetSelector.results.Count; i++) {
                MeshFilter targetMesh = targetSelector.results[i] as MeshFilter;
                // A filter without a mesh is never removed by this pass.
                if(targetMesh.sharedMesh != null && targetMesh.sharedMesh.name.Contains(exceptWord)) {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    private void CullObjectByExpectSelfName(List<string> expectWords) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            MeshFilter targetMesh = targetSelector.results[i] as MeshFilter;
            bool cullFlag = true;

            for(int j = 0; j < expectWords.Count; j++) {
                // A filter without a mesh can match no word, so this pass always removes it.
                if(targetMesh.sharedMesh != null && targetMesh.sharedMesh.name.Contains(expectWords[j])) {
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
}
