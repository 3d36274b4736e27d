/*
 * When autoSet is on, lowers the rendering resolution at Awake. SetMobileResolutionScale stretches
 * the design size to the device's aspect ratio and switches to it in full screen if it is narrower
 * than the device. The result is cached in scaleWidth and scaleHeight, so later calls reuse it.
 */
using UnityEngine;

//屏幕缩放
public class SetScreen : MonoBehaviour
{
    public enum SetScreenType
    {
        DontSet,
        SetMobileResolutionScale,
        SetDesignResolutionScale
    }

    public SetScreenType setType = SetScreenType.SetMobileResolutionScale;

    public int designedWidth = 1280;

    public int designedHight = 768;

    private int scaleWidth = 0;

    private int scaleHeight = 0;

    public bool autoSet = true;

    void Awake()
    {
        if (autoSet)
        {
            Set();
        }
    }

    public void Set()
    {
        if (setType == SetScreenType.SetDesignResolutionScale)
        {
            SetDesignResolutionScale();
        }
        else if (setType == SetScreenType.SetMobileResolutionScale)
        {
            SetMobileResolutionScale();
        }
        else
        {
            Debug.Log("Don't Set Screen Resolution!");
        }
    }

    public void SetMobileResolutionScale()
    {
        if (scaleWidth == 0 && scaleHeight == 0)
        {
            int w = Screen.currentResolution.width;//2048
            int h = Screen.currentResolution.height;//1536
            int dw = designedWidth;
            int dh = designedHight;
            float designAspect = (float)dw / (float)dh;//4/3
            float screenAspect = (float)w / (float)h;//4/3

            // For example, a 1920x1080 screen against the 1280x768 design widens the width to
            // floor(768 * 1.778) = 1365.
            if (designAspect < screenAspect)
            {
                dw = Mathf.FloorToInt(dh * screenAspect);
            }
            else if (designAspect > screenAspect)
            {
                dh = Mathf.FloorToInt(dw / screenAspect);
            }
            float dr = (float)dw / (float)w;//1536/2048

            // If the adjusted design width is not below the device width, nothing is cached and
            // the resolution stays as it is.
            if (dr < 1)
            {
                scaleWidth = dw;//1280
                scaleHeight = dh;
            }
        }
        if (scaleWidth > 0 && scaleHeight > 0)
        {
            // The width moves by one to the other parity, e.g. 1365 becomes 1364; the cached value
            // changes in place, so each call flips it again.
            if (scaleWidth % 2 == 0)
            {
                scaleWidth++;
            }
            else
            {
                scaleWidth--;
            }
            Debug.Log("SetMobileResolutionScale:" + scaleWidth + ":" + scaleHeight);
            Screen.SetResolution(scaleWidth, scaleHeight, true);
        }
    }

    public void SetDesignResolutionScale()
    {
        //设计分辨率 未测试
    }

    void OnApplicationPause(bool paused)
    {
    }
}
