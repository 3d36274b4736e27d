/*
 * Converts nowColor into a text field from an Inspector context-menu action, either as
 * comma-separated 0–255 channels or as Unity's Color string. An apostrophe can optionally be put
 * in front.
 */
using UnityEngine;

public class GetColorData : MonoBehaviour {
    public Color nowColor;

    public string colordata;

    public bool addSemicolon;

    public bool isConvert = true;

    [ContextMenu("获取颜色")]
    public void GetColor()
    {
        Color _color = nowColor;
        if (addSemicolon)
            colordata = "'";
        else
            colordata = string.Empty;

        if (isConvert)
            colordata += GetColor255(nowColor);
        else
            colordata += nowColor.ToString();
    }

    public static string GetColor255(Color color)
    {
        string data = string.Empty;
        // The cast truncates, so 0.5 gives 127 (from 127.5), and 1.0 gives 255.
        data += ((int)(color.r * 255)) + ",";

        data += ((int)(color.g * 255)) + ",";
        data += ((int)(color.b * 255)) + ",";
        // Alpha is always written as 255, whatever color.a is.
        data += "255";
        return data;
    }

}
