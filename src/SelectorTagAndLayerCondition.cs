/*
 * Culls results by tag and layer in order: each except tag removes results whose tag contains it,
 * expect tags keep only results whose tag contains at least one of them, then exceptLayers removes
 * and expectLayers keeps results by layer. Reset keeps the selector's type name, so any component
 * type can be filtered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ExtensityMethodLibrary;

public class SelectorTagAndLayerCondition : SelectorCondition {
    public List<string> exceptTags = new List<string>();
    public List<string> expectTags = new List<string>();
    public LayerMask exceptLayers;
    public LayerMask expectLayers;

    public SelectorTagAndLayerCondition() {
    }

    public override void Reset() {
        base.Reset();
    }

    [ContextMenu("Cull Result")]
    public override void CullResult() {
        if(targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);

        for(int i = 0; i < exceptTags.Count; i++) {
            CullObjectByExceptTag(exceptTags[i]);
        }

        if(expectTags.Count > 0) {
            CullObjectByExpectTag(expectTags);
        }

        // A mask with value 0, meaning no layers selected, turns its pass off.
        if(exceptLayers.value != 0) {
            CullObjectByExceptLayer(exceptLayers);
        }

        if(expectLayers.value != 0) {
            CullObjectByExpectLayer(expectLayers);
        }

    }

    private void CullObjectByExceptTag(string exceptTag) {
        if(String.IsNullOrEmpty(exceptTag) == false) {
            for(int i = 0; i < targetSelector.results.Count; i++) {
                // Tags match by substring and case-sensitively, so an except tag "Enemy" also
                // removes results tagged "EnemyBoss".
                if(targetSelector.results[i].tag.Contains(exceptTag)) {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    private void CullObjectByExpectTag(List<string> expectTags) {
        for(int i = 0; i < targetSelector.results.Count; i ++) {
            bool cullFlag = true;

            for(int j = 0; j < expectTags.Count; j++) {
                // A result stays when its tag contains any one expect tag.
                if(targetSelector.results[i].tag.Contains(expectTags[j])) {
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

    private void CullObjectByExceptLayer(LayerMask exceptLayer) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            if(targetSelector.results[i].gameObject.IsInLayerMask(exceptLayer)) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExpectLayer(LayerMask expectLayer) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            // Results whose GameObject is not in expectLayers, as judged by IsInLayerMask, are
            // removed.
            if(targetSelector.results[i].gameObject.IsInLayerMask(expectLayer) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

}
