/*
 * Moves this object to a new local position while its children keep their world positions. The new
 * position is either the stored target or the current local position scaled per axis by
 * anchorValue, and both can be run from the context menu.
 */
using UnityEngine;

public class AnchorLocalPosition : MonoBehaviour {

    public Vector3 targetPosition;

    public Vector3 anchorValue = Vector3.one;

    void Reset()
    {
        targetPosition = this.transform.localPosition;
    }

    [ContextMenu("SetToAnchorPositionWithoutChangeChildren")]
    public void SetToAnchorPositionWithoutChangeChildren()
    {
        targetPosition = this.transform.localPosition;
        targetPosition.x *= anchorValue.x;
        targetPosition.y *= anchorValue.y;
        targetPosition.z *= anchorValue.z;
        SetToTargetPositionWithoutChangeChildren();
    }

    [ContextMenu("SetToTargetPositionWithoutChangeChildren")]
    public void SetToTargetPositionWithoutChangeChildren()
    {
        Vector3 oldPosition = this.transform.position;

        this.transform.localPosition = targetPosition;

        // The world shift caused by the move is subtracted from each direct child, so a parent
        // moving by (2,0,0) pushes every child back by (-2,0,0).
        Vector3 offsetPosition = this.transform.position - oldPosition;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            Transform childOb = this.transform.GetChild(i);
            childOb.transform.position -= offsetPosition;
        }
    }
}
