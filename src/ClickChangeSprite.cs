/*
 * Swaps a button's Image between an active sprite and an inactive sprite, and resizes the Image to
 * the chosen sprite's native size. The Image is looked up in Awake, so these methods rely on Awake
 * having run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 点击改变图片
/// </summary>
[RequireComponent(typeof(Button))]
public class ClickChangeSprite : MonoBehaviour {

    Button button;
    Image _iamge;

    public bool isActivate; //是否开启状态
    public Sprite ActivateSprite; //开启状态图标
    public Sprite NoActivateSprite; //非开启状态图标
    public string ButtonName;

    /// <summary>
    /// Stores the flag and then shows the matching sprite. ActivateState and NoActivateState only
    /// change the sprite and leave isActivate as it is.
    /// </summary>
    public void ChangeState(bool bol)
    {
        isActivate = bol;

        if (isActivate)
        {
            _iamge.sprite = ActivateSprite;
        }
        else
        {
            _iamge.sprite = NoActivateSprite;

        }
        _iamge.SetNativeSize();
    }


    public void ActivateState()
    {
        _iamge.sprite = ActivateSprite;
        _iamge.SetNativeSize();
    }


    public void NoActivateState()
    {
        _iamge.sprite = NoActivateSprite;
        _iamge.SetNativeSize();
    }

    void Awake()
    {
        button = GetComponent<Button>();
        _iamge = GetComponent<Image>();
    }
}
