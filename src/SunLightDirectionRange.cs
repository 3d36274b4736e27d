/*
 * One span of hours across which the sun angle sweeps linearly from angleLimit.x to angleLimit.y.
 * Both ends of the span count as inside.
 */
using UnityEngine;
using System;

[Serializable]
public class SunLightDirectionRange
{
    public Vector2 timeRange = new Vector2(0, 24);
    public Vector2 angleLimit = new Vector2(-90, 270);

    public bool IsInTimeRange(float nowTime)
    {
        if (timeRange.x <= nowTime && nowTime <= timeRange.y)
        {
            return true;
        }
        return false;
    }
    public float GetAngle(float nowTime)
    {
        // For example, a span of 6–18 with angles 0–180 gives 90 at hour 12.
        return Mathf.Lerp(angleLimit.x, angleLimit.y, (nowTime - timeRange.x) / (timeRange.y - timeRange.x));
    }
}
