/*
 * Culls results by GameObject names, ignoring case: results whose parent name contains none of
 * parentKeyWords go, then results whose own name contains an except word go, then, if
 * selfExpectWords has entries, results whose name contains none of them go. It works on any
 * component type, so Reset leaves the selector's type name as it is.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SelectorNameCondition : SelectorCondition {
    public List<string> parentKeyWords = new List<string>();
    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();

    public SelectorNameCondition() {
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

        if(parentKeyWords.Count > 0) {
            CullObjectByParentName(parentKeyWords);
        }

        for(int i = 0; i < selfExceptWords.Count; i++) {
            CullObjectByExceptSelfName(selfExceptWords[i]);
        }

        if(selfExpectWords.Count > 0) {
            CullObjectByExpectSelfName(selfExpectWords);
        }
    }

    private void CullObjectByExceptSelfName(string exceptWord) {
        if(String.IsNullOrEmpty(exceptWord) == false) {
            for(int i = 0; i < targetSelector.results.Count; i++) {
                // Both sides are upper-cased, so "door" removes objects named "Door_01" or
                // "BACKDOOR".
                if(targetSelector.results[i].name.ToUpper().Contains(exceptWord.ToUpper())) {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    private void CullObjectByParentName(List<string> parentWords) {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            // Root objects have no parent and are always kept by the parent filter.
            if(targetSelector.results[i].transform.parent != null) {
                bool cullFlag = true;

                for(int j = 0; j < parentWords.Count; j++) {
                    // With parentKeyWords ["wall"], a child of "StoneWall" stays and a child of
                    // "Floor" is removed.
                    if(targetSelector.results[i].transform.parent.name.ToUpper().Contains(parentWords[j].ToUpper())) {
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

    /// <summary>
    /// An object stays if any one expect word appears in its name.
    /// </summary>
    private void CullObjectByExpectSelfName(List<string> expectWords) {
        for(int i = 0; i < targetSelector.results.Count; i ++) {
            bool cullFlag = true;

            for(int j = 0; j < expectWords.Count; j++) {
                if(targetSelector.results[i].name.ToUpper().Contains(expectWords[j].ToUpper())) {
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
