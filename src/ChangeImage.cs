/*
 * Shows one button image at a time within a named group. Every instance with a TypeName adds
 * itself in Awake to a static dictionary of lists keyed by that name. ChangeImageState walks a
 * group, activates the entries whose ImageName matches and deactivates the rest. SetImage swaps
 * the sprite and plays the show or hide tween named by UiAimaName.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 改变图片状态
/// </summary>
public class ChangeImage : MonoBehaviour {

    public string TypeName;
    public string ImageName;
    public string UiAimaName;

    public Image _image;
    public Sprite ActivateImage;
    public Sprite NoActivateImage;

    Button button;

    public bool isActivate;
    public bool isImageChange;

    public UnityEvent ClickEvent;

    /// <summary>
    /// The registry is static, so groups are shared by every instance in every scene.
    /// </summary>
    static Dictionary<string, List<ChangeImage>> allChangeImage = new Dictionary<string, List<ChangeImage>>();

    /// <summary>
    /// 向某一类型添加某图片
    /// </summary>
    /// <param name="typename"></param>
    /// <param name="changeImage"></param>
    public static void AddChangeImage(string typename, ChangeImage changeImage)
    {
        if (!allChangeImage.ContainsKey(typename))
        {
            allChangeImage.Add(typename, new List<ChangeImage>());
        }

        allChangeImage[typename].Add(changeImage);

    }

    /// <summary>
    /// 激活某一类型的一个图片 其他的全部失效
    /// </summary>
    /// <param name="typename"></param>
    /// <param name="showName"></param>
    public static void ChangeImageState(string typename, string showName)
    {
        Debug.Log("变化状态" + showName);
        if (!allChangeImage.ContainsKey(typename))
        {
            Debug.LogError("不存在该类型--->" + typename);
            return;
        }
        // Matching is by ImageName. If several entries share the name, all of them activate; if
        // none match, the whole group deactivates.
        for (int i = 0; i < allChangeImage[typename].Count; i++)
        {
            if (showName == allChangeImage[typename][i].ImageName)
            {
                allChangeImage[typename][i].SetImage(true);
            }
            else
            {
                allChangeImage[typename][i].SetImage(false);
            }
        }
    }


    void Awake()
    {
        // Registration happens in Awake so that groups are filled before any Start code calls
        // ChangeImageState.
        if (TypeName != string.Empty)
            AddToGroupChangeImage();


        // A missing Image or Button is added at runtime, so the component works on a bare
        // GameObject.
        _image = GetComponent<Image>();

        if (_image == null)
        {
            _image = gameObject.AddComponent<Image>();
        }

        button = GetComponent<Button>();

        if (button == null)
        {
            button = gameObject.AddComponent<Button>();
        }
    }


    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// 进行加入到类型组
    /// </summary>
    public void AddToGroupChangeImage()
    {
       AddChangeImage(TypeName,this);
    }

    /// <summary>
    /// 设置图片的状态
    /// </summary>
    /// <param name="bol"></param>
    public void SetImage(bool bol)
    {
        // Returning when the state is unchanged keeps the tween from replaying on repeated calls.
        if (bol == isActivate)
            return;

        if (bol == false)
        {
            isActivate = false;

            // The sprite only changes when isImageChange is set; the tween plays either way.
            if (_image != null && isImageChange)
            {
                _image.sprite = NoActivateImage;
                // SetNativeSize resizes the Image to the new sprite's pixel size.
                _image.SetNativeSize();
            }

            UITween.HideTween(UiAimaName);
        }
        else
        {
            isActivate = true;

            if (_image != null && isImageChange)
            {
                _image.sprite = ActivateImage;
                _image.SetNativeSize();
            }
            UITween.ShowTween(UiAimaName);
        }
        isActivate = bol;
    }


}
