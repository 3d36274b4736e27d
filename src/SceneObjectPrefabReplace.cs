/*
 * Holds a prefab and options for a static helper that moves one transform into another's place in
 * the hierarchy.
 */
using UnityEngine;

public class SceneObjectPrefabReplace : MonoBehaviour
{
    public GameObject targetPrefab;
    public bool usePrefabName;
    public bool ignoreLocalScale;

    static void CopyTransformInfo(Transform source, Transform target,bool usePrefabName,bool ignoreLocalScale)
    {
        if (!usePrefabName)
        {
            target.name = source.name;
        }
        // Saved first because assigning parent keeps world scale and rewrites localScale.
        // Restoring it keeps the target's own local scale.
        Vector3 currentSacle = target.localScale;
        target.parent = source.parent;
        target.SetSiblingIndex(source.GetSiblingIndex());
        target.localPosition = source.localPosition;
        target.localRotation = source.localRotation;
        if (!ignoreLocalScale)
        {
            target.localScale = source.localScale;
        }
        else
        {
            target.localScale = currentSacle;
        }
        
    }
}
