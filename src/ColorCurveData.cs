/*
 * Stores a colour over time as three curves for red, green and blue. Keys are added, removed and
 * read on all three together, so the curves stay aligned. Alpha is not stored, and GetColor always
 * returns an alpha of 1.
 */
using UnityEngine;
using System;


[Serializable]
public class ColorCurveData
{
    public AnimationCurve R = new AnimationCurve();
    public AnimationCurve G = new AnimationCurve();
    public AnimationCurve B = new AnimationCurve();

    public void Clear()
    {
        R = new AnimationCurve();
        B = new AnimationCurve();
        G = new AnimationCurve();
    }
    public void AddColor(Color inputColor, float time)
    {
        DayTimeData.AnimationCurveAddKey(ref R, time, inputColor.r);
        DayTimeData.AnimationCurveAddKey(ref G, time, inputColor.g);
        DayTimeData.AnimationCurveAddKey(ref B, time, inputColor.b);
    }
    public void DeleteColor(float time)
    {
        DayTimeData.AnimationCurveDeleteKey(ref R, time);
        DayTimeData.AnimationCurveDeleteKey(ref G, time);
        DayTimeData.AnimationCurveDeleteKey(ref B, time);
    }
    public Color GetColor(float time)
    {
        return new Color(R.Evaluate(time), G.Evaluate(time), B.Evaluate(time));
    }
}
