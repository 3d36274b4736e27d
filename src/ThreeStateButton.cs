/*
 * Drives a button's selected look and its red dot. SetChoosed shows the selected image, can hide
 * the button's own Image, and disables the dot's Image while the button is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateButton : MonoBehaviour
{
    public Button _button;

    public Image redPoint;

    public GameObject selectedObj;

    public bool choosed;

    public bool hideOwnSelfWhenChosse;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; it fills the fields
    /// from the children named "RedPoint" and "SelectedImage".
    /// </summary>
    public void Reset()
    {
        _button = GetComponent<Button>();
        redPoint = transform.FindChild("RedPoint").GetComponent<Image>();
        selectedObj = transform.FindChild("SelectedImage").gameObject;
    }

    [ContextMenu("SetChoosed")]
    public void SetChoosed(bool setChoosed = true)
    {
        selectedObj.SetActive(setChoosed);    
        if (hideOwnSelfWhenChosse)
        {
            gameObject.GetComponent<Image>().enabled = !setChoosed;
        }
        if (redPoint)
        {
            redPoint.enabled = !setChoosed;
        }
        choosed = setChoosed;
    }

    public void SetResPoint(bool setEnable)
    {
        // This toggles the dot's GameObject, which is separate from the Image switch in
        // SetChoosed, so the dot shows only when both allow it.
        if (redPoint)
        {
            redPoint.gameObject.SetActive(setEnable);
        }
    }

    public void SetLight(bool isLight = true)
    {
        if (isLight == true)
        {
            if (redPoint.gameObject.activeSelf == false)
            {
                redPoint.gameObject.SetActive(isLight);
            }
        }
        else
        {
            if (redPoint.gameObject.activeSelf == true)
            {
                redPoint.gameObject.SetActive(isLight);
            }
        }
    }
}
