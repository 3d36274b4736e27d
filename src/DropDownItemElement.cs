/*
 * A dropdown entry whose toggle reports user clicks to its DropDownItem. SetToggleWithoutEvent
 * lets code set the toggle without sending that report.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DropDownItem 的选项 (也用作显示当前值的框); 选项的开关被点击时通知 DropDownItem.OnElementToggle
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class DropDownItemElement : MonoBehaviour
{
    public Text label;
    public Toggle toggle;
    /// <summary>
    /// 所属的下拉框, 显示当前值的框不设
    /// </summary>
    public DropDownItem dropDownItem;
    bool ignoreToggle;

    public RectTransform elementRect
    {
        get { return GetComponent<RectTransform>(); }
    }

    public Vector2 size
    {
        get { return elementRect.rect.size; }
    }

    public string text
    {
        get { return label.text; }
        set { label.text = value; }
    }

    void Awake()
    {
        // The current-value box has no dropDownItem, so it never subscribes.
        if (dropDownItem != null)
        {
            toggle.onValueChanged.AddListener(OnToggle);
        }
    }

    void OnToggle(bool isOn)
    {
        if (!ignoreToggle)
        {
            dropDownItem.OnElementToggle(this);
        }
    }

    public void SetToggleWithoutEvent(bool isOn)
    {
        // The flag wraps the assignment because setting isOn raises onValueChanged at once;
        // OnToggle sees the flag and stays quiet.
        ignoreToggle = true;
        toggle.isOn = isOn;
        ignoreToggle = false;
    }
}
