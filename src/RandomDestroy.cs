/*
 * At start, randomly picks up to keepCount objects from targetList to keep and calls DestroyObject
 * on every other entry; by default the list holds this object's direct children.
 */
using System.Collections.Generic;
using UnityEngine;

using ExtensityMethodLibrary;

public class RandomDestroy : MonoBehaviour {
    public int keepCount = 0;
    public List<GameObject> targetList = new List<GameObject>();

    public RandomDestroy() {
    }

    public void Reset() {
        AddChildToList();
    }

    [ContextMenu("AddChildToList")]
    void AddChildToList() {
       for(int i = 0; i < transform.childCount; i ++) {
            targetList.Add(transform.GetChild(i).gameObject);
        }
    }

    // Use this for initialization
    public void Start () {
        RandomDestroyObject();
	}

    [ContextMenu("RandomDestroyObject")]
    void RandomDestroyObject() {
        ExtensityMethod.ClearNullItem(ref targetList);

        // Kept objects are taken out of the list, so whatever remains is destroyed; with keepCount
        // at or above the list size nothing is destroyed, and with 0 every entry is.
        for(int i = 0; i < keepCount && targetList.Count > 0; i++) {
            // Random.Range with ints excludes the maximum, so for 3 entries it yields 0 to 299 and
            // the modulo maps that to an index from 0 to 2.
            targetList.RemoveAt( Random.Range(0, targetList.Count * 100) % targetList.Count);
        }

        for(int i = 0; i < targetList.Count; i++) {
            if(targetList[i] != null) {
                targetList[i].DestroyObject();
            }
        }
    }
}
