/*
 * Each frame turns this object so its forward axis points at a target transform, using the
 * hierarchy root's up as the up hint. It then rolls the object about its own forward axis by
 * rotationAdjust degrees.
 */
using UnityEngine;

public class AxisForward : MonoBehaviour {

    public Transform targetTransform;
    public float rotationAdjust;

    public void Reset()
    {
        AutoFindTarget();
    }

    [ContextMenu("AutoFindTarget")]
    void AutoFindTarget()
    {
        // The target is found by name, this object's name plus "Target", first among its direct
        // children and then among its siblings.
        targetTransform = this.transform.FindChild(this.gameObject.name + "Target");
        if(targetTransform == null && transform.parent != null)
        {
            targetTransform = this.transform.parent.FindChild(this.gameObject.name + "Target");
        }
    }


    [ContextMenu("RenameTarget")]
    void RenameTarget()
    {
        if(targetTransform != null)
        {
            targetTransform.name = this.gameObject.name + "Target";
        }
    }

    void Update()
    {
        LookForwardWithAxis();
    }

    [ContextMenu("LookForwardWithAxis")]
    public void LookForwardWithAxis()
    {
        if (targetTransform == null)
        {
            return;
        }
        this.transform.LookAt(this.targetTransform, this.transform.root.up);
        this.transform.Rotate(0, 0f, rotationAdjust, Space.Self);
    }
}
