/*
 * Builds a foldable selection list: Init fills itemList, clones the hidden itemPrefab into
 * itemButtons under itemButtonRoot, and calls UpdateSizeInfo to stack them away from selectValue
 * in the chosen direction. The selection lives in _value; the Value setter validates it against
 * itemList, raises ValueChangeEvent on change and refreshes the label. ToggleFold opens or closes
 * the list by tweening the root's scale, an optional CanvasGroup alpha and the arrow rotation, and
 * it calls SetSortOrder so that the open menu is moved to the end of the root canvas, drawn above
 * other UI, and put back on close. Clicks come in through OnElementToggle.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class DropDownItem : MonoBehaviour
{

    private const string emptyValue = "";
    /// <summary>
    /// When true, Start builds the menu from the serialized itemList without any outside call.
    /// </summary>
    public bool AutoInit = false;
    public RectTransform foldArrowFlag;
    public enum DropDownDirction
    {
        Up, Down, Left, Right
    }
    public DropDownItemElement selectValue;
    public DropDownItemElement itemPrefab;
    public bool alignElementWithContent=true;
    public RectTransform itemButtonRoot;
    [SerializeField]
    Transform _menuRoot;
    /// <summary>
    /// Falls back to this object's own transform; this is the transform moved to the root canvas
    /// while the list is open.
    /// </summary>
    public Transform menuRoot {
        get { 
            if (_menuRoot == null) {
                _menuRoot=transform;
            }
            return _menuRoot;
        }
    }
    public RectTransform menuBgMask;

    /// <summary>
    /// True means closed; Init uses it to choose the starting scale before it folds the list.
    /// </summary>
    public bool foldFlag = true;
    private const float foldTweenTime = 0.5f;
    /// <summary>
    /// Collapsed along the axis the list grows on; UpdateSizeInfo switches it to (1,0,1) for Up and
    /// Down or (0,1,1) for Left and Right.
    /// </summary>
    Vector3 foldScale = new Vector3 (1, 0, 1);
    Vector3 unfoldScale = new Vector3 (1, 1, 1);
    public  DropDownDirction direction = DropDownDirction.Down;

    /// <summary>
    /// Filled by UpdateSizeInfo: offset is the first item's position just past selectValue,
    /// interval the step between items, both signed by direction.
    /// </summary>
    Vector3 offset;
    Vector3 interval;

    /// <summary>
    /// The 90-degree gap between these two also serves as the full span when the arrow tween
    /// duration is scaled.
    /// </summary>
    Vector3 foldArrowRotation=new Vector3(0,0,90);
    Vector3 unfoldArrowRotation = new Vector3(0,0,0);

    public List<string> itemList = new List<string> ();
    public List<DropDownItemElement> itemButtons = new List<DropDownItemElement> ();

    [System.Serializable]
    public class ItemValueChangeEvent:UnityEngine.Events.UnityEvent<DropDownItem>
    {
    }
    public ItemValueChangeEvent ValueChangeEvent = new ItemValueChangeEvent ();
    Canvas _rootCanvas;

    public Canvas rootCanvas {
        // Looks first for a Canvas on the hierarchy root, then in its children, and caches the
        // result.
        get {
            if (_rootCanvas == null) {
                _rootCanvas = gameObject.transform.root.GetComponent<Canvas> ();
                
            }
            if (_rootCanvas == null) {
                _rootCanvas = gameObject.transform.root.GetComponentInChildren<Canvas> ();
            }
            return _rootCanvas;
        }
    }
    /// <summary>
    /// -1 marks that the original sibling index and parent have not been recorded yet.
    /// </summary>
    int oldSiblingIndex = -1;
    Transform oldParent;
    string _value=string.Empty;
    public string Value {
        get {
            return _value;
        }
        set {
            // An unknown value is logged and replaced with an empty string; the event and label
            // update run only when the stored value actually changes, so assigning the current
            // value does nothing.
            if(!itemList.Contains(value))
            {
               Debug.LogError(gameObject.name+" didn't have a selection of "+value);
                value=string.Empty;
            }
            if (value != _value) {
                _value = value;
                if (ValueChangeEvent != null) {
                    ValueChangeEvent.Invoke (this);
                }
                UpdateSelectText ();
            }
        }
    }
    public EnumType GetEnumValue<EnumType>()
    {
        // Enum.Parse throws when Value is empty or not a member name of EnumType.
        return (EnumType)System.Enum.Parse (typeof(EnumType),Value);
    }

    // Use this for initialization
    void Start ()
    {
        if (AutoInit) {
            Init ();
        }
    }
    [ContextMenu("Init")]
    public void Init ()
    {
        Init (itemList);
    }
    public void Init (string selectItem)
    {
        Init (itemList, selectItem);
    }
    public void Init (List<string> targetList)
    {
        // Keeps the current selection if the new list still holds it, otherwise selects the first
        // entry; an empty list leaves _value untouched.
        if (!targetList.Contains (_value) && targetList.Count > 0) {
            _value = targetList [0];
        }

        Init (targetList, _value);
    }
    public void Init<EnumType> (EnumType selectItem)
    {
        // Entries are the enum's names in declaration order, and the selection is matched by
        // ToString, so DropDownDirction.Left selects "Left".
        List<string> tempList = new List<string> ();
        tempList.AddRange (System.Enum.GetNames (typeof(EnumType)));
        Init (tempList, selectItem.ToString ());

    }
    public void Init (List<string> targetList, string selectItem)
    {
        itemList = targetList;
        // The prefab stays inactive as a template; clones start inactive too until UpdateSizeInfo
        // turns them on.
        itemPrefab.gameObject.SetActive (false);
        var itemRect = itemPrefab.GetComponent<RectTransform> ();
        // Along the cross axis, the item root and the prefab take selectValue's width (Up/Down) or
        // height (Left/Right) so the list lines up with the box.
        if ( alignElementWithContent) {
            if (direction == DropDownDirction.Up || direction == DropDownDirction.Down) {
                itemButtonRoot.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, selectValue.size.x);
                itemRect.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, selectValue.size.x);
            } else {
                itemButtonRoot.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, selectValue.size.y);
                itemRect.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, selectValue.size.y);
            }
        }
        if (itemButtons.Count != targetList.Count) {
            //如果不等于 按button按钮的个数显示，小于的创建并调节父节点，大于的清理多余的
            //清理 空对象
            for (int i = 0; i < itemButtons.Count; i++) {
                if (itemButtons [i] == null) {
                    // Stepping i back after RemoveAt keeps the next element from being skipped.
                    itemButtons.RemoveAt (i);
                    i--;
                }
            }

            for (int i = 0; i < itemButtons.Count; i++) {
                // Surplus buttons at the end are destroyed, e.g. with 5 buttons and 3 entries,
                // indices 3 and 4 go.
                if (i >= targetList.Count) {
                    Destroy (itemButtons [i].gameObject);
                    itemButtons.RemoveAt (i);
                    i--;
                }
            }
        }
        // Names and texts are written on every Init, so a new list of the same length shows too.
        for (int i = 0; i < targetList.Count; i++) {
            DropDownItemElement item;
            if (itemButtons.Count <= i) {
                item = Instantiate (itemPrefab) as DropDownItemElement;
                item.SetToggleWithoutEvent(false);
                // SetParent keeps the world transform by default, so the prefab's local scale
                // is copied back afterwards.
                item.transform.SetParent (itemButtonRoot);
                item.transform.localScale = itemPrefab.transform.localScale;
                itemButtons.Add (item);
            }
            item = itemButtons [i];
            item.name = targetList [i];
            item.text = targetList [i];
        }
        UpdateSizeInfo ();
        // Any running fold tween is killed first so it cannot overwrite the scale set here.
        itemButtonRoot.DOKill ();
        itemButtonRoot.localScale = foldFlag ? foldScale : unfoldScale;
        // Setting _value first makes the setter see no change, so a valid selection raises no
        // ValueChangeEvent during Init; an invalid one is still replaced with an empty string, and
        // the event fires if that differs from the selection.
        _value = selectItem;
        Value = _value;
        // Called directly because the setter skips the label refresh when the value is unchanged.
        UpdateSelectText ();
        // Init always ends closed, tweening from the scale just set.
        ToggleFold (true);

    }

    public void SetSortOrder (bool topFlag)
    {
        // Only the first call records where the menu belongs, so later calls always restore the
        // same original place.
        if (oldSiblingIndex == -1) {
            oldSiblingIndex = transform.GetSiblingIndex ();
            if (menuRoot == transform) {
                oldParent = transform.parent;
            } else {
                oldParent = transform;
            }

        }

        // The background mask is shown only while the menu is lifted, sitting just behind menuRoot
        // at the end of the canvas.
        menuBgMask.gameObject.SetActive (topFlag);
        if (topFlag) {
            menuBgMask.SetParent (rootCanvas.transform, true);
            menuBgMask.transform.SetAsLastSibling ();

            menuRoot.SetParent (rootCanvas.transform, true);
            menuRoot.SetAsLastSibling ();
        } else {
            menuBgMask.SetParent (transform, true);
            menuBgMask.transform.SetAsFirstSibling ();
            menuRoot.SetParent (oldParent, true);
            menuRoot.SetSiblingIndex (oldSiblingIndex);
        }
        // Whichever parent it now has, the mask is stretched to fill it with zero margins.
        menuBgMask.anchoredPosition = Vector2.zero;
        menuBgMask.anchorMax = Vector2.one;
        menuBgMask.anchorMin = Vector2.zero;
        menuBgMask.offsetMax = Vector2.zero;
        menuBgMask.offsetMin = Vector2.zero;

    }

    void UpdateSelectText ()
    {
        selectValue.text = Value;
        for (int i = 0; i < itemButtons.Count; i++) {
            itemButtons [i].SetToggleWithoutEvent(itemButtons [i].text == Value);
        }
    }

    [ContextMenu("UpdateSizeInfo")]
    public void UpdateSizeInfo ()
    {
        UpdateSizeInfo(direction);
    }
    public void UpdateSizeInfo (DropDownDirction targetDirection)
    {
        direction = targetDirection;
        // Example, direction Down, selectValue height 40, item height 30, three buttons: the root
        // gets height |-40 + -30*3| = 130 and items sit at y -40, -70 and -100 from its top-center
        // pivot.
        offset = selectValue.size;
        interval=itemPrefab.size;
        if (direction == DropDownDirction.Up) {
            offset = Vector3.up * offset.y;
            interval = Vector3.up * interval.y;
            foldScale = new Vector3( 1,0,1);
        } else if (direction == DropDownDirction.Down) {
            offset = Vector3.down * offset.y;
            interval = Vector3.down*interval.y;
            foldScale = new Vector3( 1,0,1);
        } else if (direction == DropDownDirction.Left) {
            offset = Vector3.left * offset.x;
            interval = Vector3.left*interval.x;
            foldScale =new Vector3(  0,1,1);
        } else if (direction == DropDownDirction.Right) {
            offset = Vector3.right * offset.x;
            interval=Vector3.right*interval.x;
            foldScale = new Vector3(  0, 1,1);
        }

        Vector2 tempAnchoredVector = Vector2.one; 
        // Anchor and pivot go on the edge the list grows away from, e.g. top center (0.5,1) for
        // Down, so resizing extends the list outward.
        if (direction == DropDownDirction.Up || direction == DropDownDirction.Down) {
            //宽度已经横向拉伸，只需要扩大高
            itemButtonRoot.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Mathf.Abs(offset.y+interval.y*itemButtons.Count));
            if (direction == DropDownDirction.Up) {
                tempAnchoredVector =new Vector2(0.5f,0);
                SetAnchorAndPivot (itemButtonRoot, new Vector2 (0.5f, 0));
            } else {
                tempAnchoredVector =new Vector2(0.5f,1);
                SetAnchorAndPivot (itemButtonRoot, new Vector2 (0.5f, 1));
            }
        } else {
            itemButtonRoot.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Mathf.Abs (offset.x+interval.x*itemButtons.Count));
            if (direction == DropDownDirction.Left) {
                tempAnchoredVector =new Vector2(1,0.5f);
                SetAnchorAndPivot (itemButtonRoot, new Vector2 (1, 0.5f));
            } else {
                tempAnchoredVector =new Vector2(0,0.5f);
                SetAnchorAndPivot (itemButtonRoot, new Vector2 ( 0, 0.5f));
            }
        }
        itemButtonRoot.anchoredPosition3D = Vector3.zero;
        // The prefab gets the same anchors so later clones line up with the rest.
        var itemRect = itemPrefab.GetComponent<RectTransform> ();
        itemRect.anchoredPosition3D = Vector3.zero;
        SetAnchorAndPivot ( itemRect,tempAnchoredVector);

        for (int i = 0; i < itemButtons.Count; i++) {
            itemRect = itemButtons [i].elementRect;
            SetAnchorAndPivot ( itemRect,tempAnchoredVector);
            itemRect.anchoredPosition3D =offset + interval * i;
            // Buttons are activated here because clones come from the inactive prefab.
            itemButtons [i].gameObject.SetActive (true);
        }
    }
    private void SetAnchorAndPivot(RectTransform targetRectTransform,Vector3 targetVector)
    {
        targetRectTransform.anchorMin = targetVector;
        targetRectTransform.anchorMax = targetVector;
        targetRectTransform.pivot = targetVector;
    }
    public void ToggleFold ()
    {
        ToggleFold (!foldFlag);
    }

    public void ToggleFold (bool flag)
    {
        // Opening lifts the menu above other UI at once, and closing restores its place at the
        // start of the fold, not after the tween.
        SetSortOrder(!flag);
        foldFlag = flag;
        itemButtonRoot.DOKill ();
        Vector3 tempFlag= flag?foldScale:unfoldScale;
        // Duration is proportional to the distance still left, so a full fold from (1,1,1) to
        // (1,0,1) takes 0.5 s and reversing halfway takes about 0.25 s.
        var duration=(itemButtonRoot.localScale-tempFlag).magnitude* DropDownItem.foldTweenTime;
        itemButtonRoot.DOScale (tempFlag, duration);
        var canvasGroup= itemButtonRoot.GetComponent<CanvasGroup>();
        if(canvasGroup!=null)
        {
            canvasGroup.DOKill();
            float alphaValue=flag?0:1;
            canvasGroup.DOFade(alphaValue,Mathf.Abs(canvasGroup.alpha-alphaValue)* DropDownItem.foldTweenTime);
        }
        foldArrowFlag.DOKill();
        tempFlag= flag?foldArrowRotation:unfoldArrowRotation;
        // Arrow time is the remaining angle over the 90-degree span times 0.5 s, e.g. 45 degrees
        // left takes 0.25 s.
        duration=(foldArrowFlag.localEulerAngles-tempFlag).magnitude/(foldArrowRotation-unfoldArrowRotation).magnitude* DropDownItem.foldTweenTime;
        foldArrowFlag.DORotate(tempFlag,duration,DG.Tweening.RotateMode.Fast);
    }
    public void OnElementToggle (DropDownItemElement clickItem)
    {
        // Acts like a radio group: only the clicked element stays on, and a click from an element
        // not in itemButtons clears the selection.
        int index = itemButtons.IndexOf (clickItem);
        for (int i = 0; i < itemButtons.Count; i++) {
            itemButtons [i].SetToggleWithoutEvent(i == index);
        }
        if (index != -1) {
            Value = itemList [index];
        } else {
            Value = string.Empty;
        }
    }
}
