/*
 * Backs an HSB/RGB color picker. A hue strip and a saturation-brightness square are drawn into
 * textures, an arrow and a dot mark the current position on each, and six input fields show hue,
 * saturation, brightness, red, green and blue. Changes go through SetColorValue, whose ColorValue
 * setter stores the color and recomputes all six cached channels from its RGB, so hue, saturation
 * and brightness are not kept exactly as typed. While inChangeSlotFlag is set, the hue follows the
 * mouse each frame and the square is redrawn for the new hue.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using PromotSystem;

public class ColorSlot : MonoBehaviour {

    [SerializeField]
    int _h;
    public InputField hInputField;
    public int h
    {
        get
        {
            return _h;
        }
        set
        {
            // The hue setter never writes _h directly; _h is derived back from the RGB, so with s
            // or v at 0 the hue reads back as 0. It redraws the square for the new hue but leaves
            // the arrow and dot where they are.
            SetColorValue(HSB2Color32(value, s, v), false, true);
        }
    }

    public void SetH(InputField targetInput)
    {
        // Hue input is clamped to 0..maxH instead of the 0..255 range used for the other fields.
        h = GetIntValue(targetInput, h, maxH);
    }

    public Vector3 hArrowBeginPositon;
    public Vector3 hArrowEndPosition;
    public RectTransform hArrowTransform;


    public Vector3 svDotBeginPositon;
    public Vector3 svDotEndPosition;
    public RectTransform svDotTransform;

    [SerializeField]
    int _s;
    public InputField sInputField;
    public int s
    {
        get
        {
            return _s;
        }
        set
        {
            SetColorValue(HSB2Color32(h, value, v));
        }
    }
    public void SetS(InputField targetInput)
    {
        s = GetIntValue(targetInput, s);
    }

    
    [SerializeField]
    int _v;
    public InputField vInputField;
    public int v
    {
        get
        {
            return _v;
        }
        set
        {
            SetColorValue(HSB2Color32(h, s, value));
        }
    }
    public void SetV(InputField targetInput)
    {
        v = GetIntValue(targetInput, v);
    }




    [SerializeField]
    int _r;
    public InputField rInputField;
    public int r
    {
        get
        {
            return _r;
        }
        set
        {
            // RGB edits move the arrow and dot to the derived hue, saturation and brightness, but
            // they do not redraw the square.
            SetColorValue(RGB2Color32(value, g, b), true, false);
        }
    }



    public void SetR(InputField targetInput)
    {
        r = GetIntValue(targetInput, r);
    }




    [SerializeField]
    int _g;
    public InputField gInputField;
    public int g
    {
        get
        {
            return _g;
        }
        set
        {
            SetColorValue(RGB2Color32(r, value, b), true, false);
        }
    }
    public void SetG(InputField targetInput)
    {
        g = GetIntValue(targetInput, g);
    }




    [SerializeField]
    int _b;
    public InputField bInputField;
    public int b
    {
        get
        {
            return _b;
        }
        set
        {
            SetColorValue(RGB2Color32(r, g, value), true, false);
        }
    }
    public void SetB(InputField targetInput)
    {
        b = GetIntValue(targetInput, b);
    }






    /// <summary>
    /// Empty text or "0" gives 0, text that parses gives its number, and anything else keeps
    /// defaultValue. The result is then clamped to 0..maxValue, or to 0..maxRgb when maxValue is
    /// negative. For example, "300" for red gives 255, and "abc" keeps the current value.
    /// </summary>
    public int GetIntValue(InputField targetInput, int defaultValue, int maxValue = -1)
    {
        if (targetInput != null)
        {
            int tempValue = defaultValue;
            if(targetInput.text.Length == 0 || targetInput.text == "0")
            {
                defaultValue = 0;
            }
            else if (int.TryParse(targetInput.text, out tempValue))
            {
                defaultValue = tempValue;
            }
            
            defaultValue = Mathf.Clamp(defaultValue, 0, maxValue < 0 ? maxRgb : maxValue);
        }
        return defaultValue;
    }

    public void SetIntValue(InputField targetInput, int targetValue)
    {
        // The field is written only when its text differs from the value's digits, so "07" against
        // 7 is rewritten to "7".
        if (targetInput != null && targetInput.text.CompareTo(targetValue.ToString()) != 0)
        {
            targetInput.text = targetValue.ToString();
        }
    }


    [SerializeField]
    bool _inChangeSlotFlag;
    public bool inChangeSlotFlag
    {
        get
        {
            return _inChangeSlotFlag;
        }
        set
        {    
            _inChangeSlotFlag = value;
        }
    }

    [SerializeField]
    bool _inChangeColorFlag;
    public bool inChangeColorFlag
    {
        get
        {
            return _inChangeColorFlag;
        }
        set
        {
            _inChangeColorFlag = value;
        }
    }

    [SerializeField]
    Color32 _ColorValue;
    public Color32 ColorValue
    {
        get
        {
            return _ColorValue;
        }
        set
        {
            _ColorValue = value;
            if (ColorImage != null)
            {
                ColorImage.color = _ColorValue;
            }
            // All six cached channels are derived again from the new color. For example, (255,
            // 128, 0) gives h 30, s 100 and v 100, because rgb2hsb returns hue in degrees and
            // saturation and brightness as fractions, which are scaled by 100 and truncated here.
            _r = _ColorValue.r;
            _g = _ColorValue.g;
            _b = _ColorValue.b;
            float[] hsbColor = rgb2hsb(r, g, b);
            _h = (int)(hsbColor[0]);
            _s = (int)(hsbColor[1] * 100);
            _v = (int)(hsbColor[2] * 100);
        }
    }

    /// <summary>
    /// maxH is the highest hue in degrees, and the hue strip is maxH + 1 pixels tall.
    /// </summary>
    [SerializeField]
    int maxH = 359;
    public int maxRgb = 255;

    public Image ColorImage;

    public Texture2D colorTexture;
    public Texture2D slotTexture;

    public Image colorTextureImage;
    public Image slotTextureImage;


    public Color32 SetColorValue(Color32 newColorValue , bool updateDotTransform = true , bool updateColorTextureFlag = false)
    {
        ColorValue = newColorValue;

        if (updateDotTransform)
        {
            // The arrow sits at h/maxH along its line, so h 180 is about halfway. The dot's x
            // follows saturation and its y follows brightness, each as a fraction of 100.
            hArrowTransform.anchoredPosition = Vector3.Lerp(hArrowBeginPositon, hArrowEndPosition, h * 1f / maxH);

            svDotTransform.anchoredPosition = new Vector3(Mathf.Lerp(svDotBeginPositon.x, svDotEndPosition.x, s / 100.0f),
                                              Mathf.Lerp(svDotBeginPositon.y, svDotEndPosition.y, v / 100.0f), 0);
        }
        //calculate color texture with h


        if (updateColorTextureFlag)
        {
            GetColorTexture();
        }
        // Input fields are refreshed last so they show the derived values.
        UpdateInputField();

        return ColorValue;
    }

    public void UpdateInputField()
    {
        SetIntValue(hInputField, h);
        SetIntValue(sInputField, s);
        SetIntValue(vInputField, v);
        SetIntValue(rInputField, r);
        SetIntValue(gInputField, g);
        SetIntValue(bInputField, b);
    }

    // Use this for initialization
    void Start () {
        // The hue strip is built before the first color is applied; applying it also draws the
        // square and places the arrow and dot.
        GetSlotTexture();
        SetColorValue(ColorValue, true, true);
    }

   

    // Update is called once per frame
    void Update()
    {
        if (inChangeSlotFlag)
        {
            OnUpdateHueColorTransform();
        }
    }

    [ContextMenu("GetColorTexture")]
    //输出彩色图片
    public void GetColorTexture()
    {
        // The square is maxRgb + 1 pixels per side, which is 256 with the default.
        int texSize = maxRgb;
        //拖动色相时每帧都会重画, 只在第一次新建图片和精灵, 之后重画同一张
        bool newTexture = colorTexture == null;
        if (newTexture)
        {
            colorTexture = new Texture2D(texSize + 1, texSize + 1);
        }
        for (int i = 0; i <= texSize; i++)
        {
            for (int j = 0; j <= texSize; j++)
            {
                int s = j * 100 / texSize;//纵坐标映射0-100
                int v = i * 100 / texSize;//横坐标映射0-100
                // Because of the argument order, the horizontal index i becomes the saturation and
                // the vertical index j the brightness, matching the dot, whose x follows s and y
                // follows v. With a size of 255, i = 128 maps to 50.
                colorTexture.SetPixel(i, j, HSB2Color32(h, v, s));
            }
        }
        colorTexture.Apply();
        if (newTexture && colorTextureImage != null)
        {
            colorTextureImage.sprite = Texture2DefaultSprite(colorTexture);
        }
    }

    //输出彩色图片
    [ContextMenu("GetSlotTexture")]
    public void GetSlotTexture()
    {
        int h = 0;
        int currentTextIndex = 0;
        // A new strip 6 pixels wide is built on each call, with one row per whole hue degree from
        // 0 to maxH.
        slotTexture = new Texture2D(6, maxH + 1);

        while (true)
        {
            SetSlotTextureIndex(currentTextIndex, HSB2Color32(h, 100, 100));
            // The break is tested after the row is written, so row maxH is filled too.
            if (h >= maxH)
            {
                break;
            }
            ++h;
            ++currentTextIndex;
        }
        slotTexture.Apply();
        if (slotTextureImage != null)
        {
            slotTextureImage.sprite = Texture2DefaultSprite(slotTexture);
        }
    }

    public static Sprite Texture2DefaultSprite(Texture2D targetTexture)
    {
        return Sprite.Create(targetTexture, new Rect(0, 0, targetTexture.width, targetTexture.height), Vector2.one * 0.5f);
    }

    public void SetSlotTextureIndex(int index,Color32 color)
    {
        for (int x = 0; x < slotTexture.width; x++)
        {
            slotTexture.SetPixel(x, index, color);
        }
    }

    public float[] rgb2hsb(int rgbR, int rgbG, int rgbB)
    {
        rgbR = Mathf.Clamp(rgbR, 0, 255);
        rgbG = Mathf.Clamp(rgbG, 0, 255);
        rgbB = Mathf.Clamp(rgbB, 0, 255);
        List<int> rgbs = new List<int>
        {
            rgbR,
            rgbG,
            rgbB
        };
        // Sorting a copy gives the largest and smallest channel without changing the inputs.
        rgbs.Sort();

        int MAX = rgbs[2];
        int MIN = rgbs[0];

        float v = MAX / (float)255;
        float s = (MAX == 0) ? 0 : (MAX - MIN) / (float)MAX;
        float h = 0;

        // Greys, where all channels are equal, get hue 0. When two channels tie for largest, the
        // earlier branch wins, red before green before blue. For example, (0, 0, 255) reaches the
        // blue branch: (0-0)*60/255 + 240 = 240.
        if (MAX == MIN)
        {
            h = 0;
        }
        else if (MAX == rgbR && rgbG >= rgbB)
        {
            h = (rgbG - rgbB) * 60f / (MAX - MIN);
        }
        else if (MAX == rgbR && rgbG < rgbB)
        {
            // Adding 360 keeps the hue in the red sector positive when blue exceeds green; for
            // example, (255, 0, 51) gives -12 + 360 = 348.
            h = (rgbG - rgbB) * 60f / (MAX - MIN) + 360;
        }
        else if (MAX == rgbG)
        {
            h = (rgbB - rgbR) * 60f / (MAX - MIN) + 120;
        }
        else if (MAX == rgbB)
        {
            h = (rgbR - rgbG) * 60f / (MAX - MIN) + 240;
        }

        return new float[] { h, s, v }; //色相、饱和度、明度
    }


    public Color32 RGB2Color32(int rgbR, int rgbG, int rgbB)
    {
        // Alpha is fixed at 255. The byte casts keep only the low eight bits, so out-of-range
        // inputs wrap, for example 256 becomes 0.
        return new Color32((byte)rgbR, (byte)rgbG, (byte)rgbB, 255);
    }

    public int[] hsb2rgb(float h, float s, float v)
    {
        h = Mathf.Clamp(h, 0, maxH);
        s = Mathf.Clamp01(s);
        v = Mathf.Clamp01(v);

        float r = 0;
        float g = 0;
        float b = 0;

        // Clamping h to 0..maxH keeps the sector i in 0..5 (359/60 gives 5), and f is the position
        // inside that sector. For example, h 30, s 1, v 1 gives i 0, f 0.5, p 0 and t 0.5, which
        // becomes RGB (255, 127, 0) after truncation.
        int i = (int)(h / 60 % 6);//H：origin色相
        float f = h / 60 - i;
        float p = v * (1 - s);
        float q = v * (1 - f * s);
        float t = v * (1 - (1 - f) * s);

        switch (i)
        {
            case 0:
                {
                    r = v;//V：origin亮度
                    g = t;
                    b = p;
                    break;
                }
            case 1:
                {
                    r = q;//q
                    g = v;
                    b = p;
                    break;
                }
            case 2:
                {
                    r = p;
                    g = v;
                    b = t;
                    break;
                }
            case 3:
                {
                    r = p;
                    g = q;
                    b = v;
                    break;
                }
            case 4:
                {
                    r = t;//t
                    g = p;//p
                    b = v;
                    break;
                }
            case 5:
                {
                    r = v;
                    g = p;
                    b = q;//q
                    break;
                }
        };

        return new int[] { (int)(r * 255), (int)(g * 255), (int)(b * 255) };//转化为rgb(0-255)
    }

    public Color32 HSB2Color32(int h ,int s , int v)
    {
        return HSB2Color32(h, s / 100.0f, v / 100.0f);
    }

    public Color32 HSB2Color32(float h, float s, float v)
    {
        int[] rgb = hsb2rgb(h, s, v);
        return RGB2Color32(rgb[0], rgb[1], rgb[2]);
    }

    public void OnUpdateHueColorTransform()
    {
        CheckRectTransformPosition(hArrowTransform, Input.mousePosition, hArrowBeginPositon, hArrowEndPosition);
        // The arrow's clamped y is mapped linearly to 0..maxH and set through the hue setter,
        // which redraws the square without moving the arrow away from the mouse.
        h = (int)(((hArrowTransform.anchoredPosition.y - hArrowBeginPositon.y) / (hArrowEndPosition.y - hArrowBeginPositon.y)) * maxH);
    }

    public void OnUpdateColorTransform()
    {
        CheckRectTransformPosition(svDotTransform, Input.mousePosition, svDotBeginPositon, svDotEndPosition);
        // Saturation and brightness are written to the backing fields so that only one
        // SetColorValue call runs. Dot placement is off so the dot stays under the mouse, and the
        // values are then derived again from the resulting RGB.
        _s = (int)(((svDotTransform.anchoredPosition.x - svDotBeginPositon.x) / (svDotEndPosition.x - svDotBeginPositon.x)) * 100);
        _v = (int)(((svDotTransform.anchoredPosition.y - svDotBeginPositon.y) / (svDotEndPosition.y - svDotBeginPositon.y)) * 100);
        SetColorValue(HSB2Color32(h, s, v) , false, false);
    }



    public void CheckRectTransformPosition(RectTransform targetTransform , Vector3 targetWorldPosition , Vector3 beginLimit , Vector3 endLimit)
    {
        // The transform is first moved to the given world position, then each anchored coordinate
        // is clamped between the matching begin and end limits.
        targetTransform.position = targetWorldPosition;
        Vector3 ap = targetTransform.anchoredPosition;
        ap.x = Mathf.Clamp(ap.x, beginLimit.x, endLimit.x);
        ap.y = Mathf.Clamp(ap.y, beginLimit.y, endLimit.y);
        ap.z = Mathf.Clamp(ap.z, beginLimit.z, endLimit.z);
        targetTransform.anchoredPosition = ap;
    }

    public void PickColorResult(Color32 result)
    {
    }

    public IEnumerator GetPixelColor(Action<Color32> callback)
    {
        // Waiting for the end of the frame lets ReadPixels capture the fully rendered screen,
        // which is then sampled at the mouse position.
        yield return new WaitForEndOfFrame();

        var rect = new Rect(0, 0, Screen.width, Screen.height);

        var screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        var pixelColor = (Color32)screenShot.GetPixel((int)Input.mousePosition.x, (int)Input.mousePosition.y);

        if (callback != null)
        {
            callback(pixelColor);
        }
    }
}
