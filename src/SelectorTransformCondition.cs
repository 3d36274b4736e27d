/*
 * Offers nine editor menu commands that each cull the selector's results by one local position,
 * rotation or scale axis, comparing it with targetValue in the way flag picks. Each command runs
 * once over the current results, so commands can be chained to narrow them step by step: for
 * example flag 1 with targetValue 0, then flag -1 with targetValue 10, on position X leaves only
 * results with 0 < x < 10.
 */
using UnityEngine;

public class SelectorTransformCondition : SelectorCondition {
    public float targetValue = 0;
    /// <summary>
    /// 0 keeps values equal to targetValue, 1 keeps greater ones, -1 keeps smaller ones; any other
    /// value culls every result, since CompareFloat then returns false.
    /// </summary>
    public int flag = 0;//-1 or 0 or 1

    public SelectorTransformCondition() {
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    [ContextMenu("CullTranformLocalPositionX")]
    public void CullTranformLocalPositionX() {
        for(int i = 0; i < targetSelector.results.Count; i ++) {
            // Removing when the comparison fails and stepping back keeps the entry that slid into
            // slot i from being skipped.
            if(CompareFloat(targetSelector.results[i].transform.localPosition.x, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalPositionY")]
    public void CullTranformLocalPositionY() {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            if(CompareFloat(targetSelector.results[i].transform.localPosition.y, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalPositionZ")]
    public void CullTranformLocalPositionZ() {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            if(CompareFloat(targetSelector.results[i].transform.localPosition.z, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalRotationX")]
    public void CullTranformLocalRotationX() {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            // Euler angles read back in the range 0 to 360, so an object turned -90 degrees
            // reports 270 and is kept by flag 1 with targetValue 180.
            if(CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.x, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalRotationY")]
    public void CullTranformLocalRotationY() {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            if(CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.y, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalRotationZ")]
    public void CullTranformLocalRotationZ() {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            if(CompareFloat(targetSelector.results[i].transform.localRotation.eulerAngles.z, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalScaleX")]
    public void CullTranformLocalScaleX() {
        // Scale is local, so a child under a scaled parent is judged by its own localScale, not
        // its size in the world.
        for(int i = 0; i < targetSelector.results.Count; i++) {
            if(CompareFloat(targetSelector.results[i].transform.localScale.x, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalScaleY")]
    public void CullTranformLocalScaleY() {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            if(CompareFloat(targetSelector.results[i].transform.localScale.y, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    [ContextMenu("CullTranformLocalScaleZ")]
    public void CullTranformLocalScaleZ() {
        for(int i = 0; i < targetSelector.results.Count; i++) {
            if(CompareFloat(targetSelector.results[i].transform.localScale.z, targetValue, flag) == false) {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Flag 0 needs an exact match, so a scale that reads 0.9999999 instead of 1 is culled when
    /// targetValue is 1.
    /// </summary>
    public bool CompareFloat(float a, float b, int flag) {
        bool checkFlag = false;

        if(flag == 0) {
            if(a == b) {
                checkFlag = true;
            }
        } else if(flag == 1) {
            if(a > b) {
                checkFlag = true;
            }
        } else if(flag == -1) {
            if(a < b) {
                checkFlag = true;
            }
        }

        return checkFlag;
    }
}
