/*
 * Rounds a transform's local position, rotation angles and scale to multiples of per-axis units,
 * from editor context-menu commands.
 */
using UnityEngine;
using UnityEngine.UI; 

public class SnapTransformValue : MonoBehaviour
{
    public Vector3 localPositionSnapUnit;
    public Vector3 localRotationSnapUnit;
    public Vector3 localScaleSnapUnit;
    [ContextMenu("SnapValue")]
    public void SnapValue()
    {
        SnapLocalPosition();
        SnapLocalRotaiton();
        SnapLocalScale();
    }
    [ContextMenu("SnapLocalPosition")]
    public void SnapLocalPosition()
    {
        transform.localPosition = snapVector3(transform.localPosition, localPositionSnapUnit);
    }

    [ContextMenu("SnapLocalRotaiton")]
    public void SnapLocalRotaiton()
    {
        // Snaps the Euler angles Unity reports, which lie in 0..360, then rebuilds the rotation.
        transform.localRotation = Quaternion.Euler(snapVector3(transform.localRotation.eulerAngles, localRotationSnapUnit));
    }

    [ContextMenu("SnapLocalScale")]
    public void SnapLocalScale()
    {
        transform.localScale = snapVector3(transform.localScale, localScaleSnapUnit);
    }

    public static Vector3 snapVector3(Vector3 targetValue, Vector3 snapVector3Unit)
    {

        targetValue.x = snapFloat(targetValue.x, snapVector3Unit.x);
        targetValue.y = snapFloat(targetValue.y, snapVector3Unit.y);
        targetValue.z = snapFloat(targetValue.z, snapVector3Unit.z);

        return targetValue;
    }
    /// <summary>
    /// Truncates toward zero, then steps one unit away if more than half a unit was cut. With a
    /// unit of 2, 7.4 gives 6 then 8, -7.4 gives -8, and exactly 7 stays 6. A unit of zero or less
    /// leaves the axis unchanged.
    /// </summary>
    public static float snapFloat(float targetValue, float snapFloatUnit)
    {
        if (snapFloatUnit > 0)
        {
            float oldValue = targetValue;
            targetValue = ((int)(targetValue / snapFloatUnit)) * snapFloatUnit;
            if (oldValue - targetValue > snapFloatUnit * 0.5f)
            {
                targetValue += snapFloatUnit;
            }
            if (oldValue - targetValue < -snapFloatUnit * 0.5f)
            {
                targetValue -= snapFloatUnit;
            }
        }
        return targetValue;
    }
}
