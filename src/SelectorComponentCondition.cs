/*
 * Culls the selector's results by whether each result's GameObject carries a component named
 * targetComponentName: with expectComponent true only those that have one stay, and with it false
 * only those without one stay.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class SelectorComponentCondition : SelectorCondition {
    public bool expectComponent = false;
    public string targetComponentName = "Collider";

    public SelectorComponentCondition() {
    }

    public override void Reset() {
        base.Reset();
        // Searching for Transform makes every GameObject under the roots a candidate.
        targetSelector.targetTypeName = "Transform";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult() {
        if(targetSelector == null) {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);

        for(int i = 0; i < targetSelector.results.Count; i++) {
            Transform target = targetSelector.results[i].transform;
            if(CheckComponentWithRequire(target, targetComponentName, expectComponent)) {
                continue;
            } else {
                targetSelector.results.RemoveAt(i);
                // Stepping back after RemoveAt makes the entry that slid into slot i get checked
                // next.
                i--;
            }
        }

    }

    /// <summary>
    /// The name lookup checks only the target's own GameObject, not its children or parents.
    /// </summary>
    public bool CheckComponentWithRequire(Transform target, string componentName, bool requireFlag) {
        return (requireFlag == true && target.GetComponent(componentName) != null) || ( requireFlag == false && target.GetComponent(componentName) == null);
    }
}
