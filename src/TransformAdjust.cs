/*
 * Helper run from the component's context menu: reads position, rotation or scale in world or
 * local space, then adds adjustValue to it or replaces it with adjustValue, and writes the result
 * back to the same property.
 */
using UnityEngine;

public enum TransformAdjustSpace
{
    World,
    Local,
}

public enum TransformProperties
{
    Position,
    Rotation,
    Scale,
}

public enum TransformAdjustCalculation
{
    Addition,
    Replace,
}

/// <summary>
/// 按选定的空间和运算，把 adjustValue 作用到位置、旋转或缩放上
/// </summary>
public class TransformAdjust : MonoBehaviour
{
    public TransformAdjustSpace targetSpace = TransformAdjustSpace.World;
    public TransformProperties targetProperties = TransformProperties.Position;
    public TransformAdjustCalculation targetCaculation = TransformAdjustCalculation.Addition;
    public Vector3 adjustValue;

    [ContextMenu("Adjust")]
    public void Adjust()
    {
        bool world = targetSpace == TransformAdjustSpace.World;
        Vector3 value;
        switch (targetProperties)
        {
            case TransformProperties.Position:
                value = world ? transform.position : transform.localPosition;
                break;
            case TransformProperties.Rotation:
                // Rotation is handled as Euler angles, so adding (0, 90, 0) increases the reported
                // y angle by 90 degrees.
                value = world ? transform.eulerAngles : transform.localEulerAngles;
                break;
            default:
                // lossyScale is the current world scale; it stays in value because the scale write
                // below needs it for the ratio.
                value = world ? transform.lossyScale : transform.localScale;
                break;
        }
        Vector3 result = targetCaculation == TransformAdjustCalculation.Addition ? value + adjustValue : adjustValue;
        switch (targetProperties)
        {
            case TransformProperties.Position:
                if (world) transform.position = result; else transform.localPosition = result;
                break;
            case TransformProperties.Rotation:
                if (world) transform.eulerAngles = result; else transform.localEulerAngles = result;
                break;
            default:
                // 世界缩放不能直接设置，按比例换算到本地缩放
                Vector3 local = transform.localScale;
                // World scale is reached through local scale, axis by axis. For example, with
                // local x 2, world x 4 and a target of 8, local x becomes 2 * 8 / 4 = 4.
                transform.localScale = world ? new Vector3(local.x * result.x / value.x, local.y * result.y / value.y, local.z * result.z / value.z) : result;
                break;
        }
    }
}
