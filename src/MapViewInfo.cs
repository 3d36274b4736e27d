/*
 * Fills a map entry with its name and image. A locked map shows the lock icon and a half-grey
 * image; an unlocked one has a white tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapViewInfo : MonoBehaviour
{
    public Text name;
    public Image view;
    public Image lockImage;
    // Use this for initialization
    void Start()
    {
    }

    public void Show(Sprite image, string map, bool lockmap)
    {
        name.text = map;
        view.sprite = image;
        if (lockmap)
        {
            lockImage.enabled = true;
            view.color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
        else
        {
            lockImage.enabled = false;
            view.color = Color.white;
        }
    }
}
