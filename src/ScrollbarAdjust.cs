/*
 * Replaces a Scrollbar's own handle with a visible clone anchored at the bar's centre, plus an
 * invisible, optionally thicker clone that widens the area a pointer can press. While not
 * dragging, Update places the clone from scrollbar.value. While drag is set by a pointer press,
 * Update works the other way and converts the clone's position into scrollbar.value, so the
 * Scrollbar follows the pointer. The pointer handlers move the clone to the pointer, and
 * ClampHandle keeps it on the bar's axis within the span the handle can reach. Start builds the
 * clones through CloneHandle; if the clone, scrollbar or bar rect is missing, Update disables the
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ScrollbarAdjust : MonoBehaviour, IPointerUpHandler, IDragHandler, IPointerDownHandler, IEndDragHandler {
    public Scrollbar scrollbar;
    public ScrollRect scrollRect;

    public RectTransform scrollBarRect;

    public RectTransform handle;
    public RectTransform targetCloneHandle;
    public Vector2 targetAnchorPosition;
    public RectTransform expandArea;
    /// <summary>
    /// True between a pointer press and its release; it selects which direction Update converts
    /// between value and position.
    /// </summary>
    public bool drag;
    /// <summary>
    /// Multiplier on the bar's thickness, not its length, for the invisible press area; 1 keeps it
    /// the bar's own size.
    /// </summary>
    public float expandScrollBarAreaValue = 1;

    public void Reset()
    {
        scrollbar = this.gameObject.GetComponent<Scrollbar>();
        if (scrollbar)
        {
            handle = scrollbar.handleRect;
            scrollBarRect = scrollbar.GetComponent<RectTransform>();
        }
    }

    void Awake()
    {
    }

	// Use this for initialization
	void Start () 
    {
        CloneHandle();
	}

    [ContextMenu("CloneHandle")]
    void CloneHandle()
    {
        if (handle != null)
        {
            // The original handle's Image is hidden but the object is kept, and its parent is
            // reused as the parent of both clones.
            handle.gameObject.GetComponent<Image>().enabled = false;

            SetExpandArea();
            SetAnchor();
        }
    }

    void SetExpandArea()
    {
        if (expandArea == null)
        {
            GameObject go = GameObject.Instantiate(handle.gameObject);
            expandArea = go.GetComponent<RectTransform>();
            // Enabled with zero alpha so the copy is invisible yet can still be hit by UI raycasts
            // and receive presses.
            expandArea.GetComponent<Image>().enabled = true;
            expandArea.GetComponent<Image>().color = new Color(1, 1, 1, 0f);
            expandArea.SetParent(handle.parent, false);
            expandArea.name = "ExpandScrollArea";
        }

        // Centre anchors and pivot make anchoredPosition an offset from the middle of the sliding
        // area, which OffsetPercent and ClampHandle rely on.
        expandArea.anchorMin = new Vector2(0.5f, 0.5f);
        expandArea.anchorMax = new Vector2(0.5f, 0.5f);
        expandArea.pivot = new Vector2(0.5f, 0.5f);
        expandArea.anchoredPosition = Vector3.zero;
        expandArea.rotation = Quaternion.identity;
        expandArea.localScale = Vector3.one;

        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.rect.size.x, scrollBarRect.rect.size.y * expandScrollBarAreaValue);
        }
        else if (scrollbar.direction == Scrollbar.Direction.BottomToTop || scrollbar.direction == Scrollbar.Direction.TopToBottom)
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.rect.size.x * expandScrollBarAreaValue, scrollBarRect.rect.size.y);
        }
    }

    [ContextMenu("SetAnchor")]
    void SetAnchor()
    {
        if (targetCloneHandle == null)
        {
            // Created only once; the clone's Image becomes the Scrollbar's targetGraphic, so
            // colour transitions show on the visible copy instead of the hidden handle.
            GameObject go = GameObject.Instantiate(handle.gameObject);
            targetCloneHandle = go.GetComponent<RectTransform>();
            targetCloneHandle.GetComponent<Image>().enabled = true;
            targetCloneHandle.SetParent(handle.parent, false);
            scrollbar.targetGraphic = targetCloneHandle.GetComponent<Image>();
        }

        targetCloneHandle.anchorMin = new Vector2(0.5f, 0.5f);
        targetCloneHandle.anchorMax = new Vector2(0.5f, 0.5f);
        targetCloneHandle.pivot = new Vector2(0.5f, 0.5f);
        targetCloneHandle.rotation = Quaternion.identity;
        targetCloneHandle.localScale = Vector3.one;

        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            // The handle length follows scrollbar.size: size 0.2 on a 500-unit bar gives a
            // 100-unit handle. Because SetAnchor runs every frame, it tracks changes in content
            // size.
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.rect.size.x * scrollbar.size, scrollBarRect.rect.size.y);
        }
        else if (scrollbar.direction == Scrollbar.Direction.BottomToTop || scrollbar.direction == Scrollbar.Direction.TopToBottom)
        {
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.rect.size.x, scrollBarRect.rect.size.y * scrollbar.size);
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (!drag)
        {
            AdjustRect();
        }
        else
        {
            AdjustScrollValue();
        }
	}

    /// <summary>
    /// The inverse of AdjustRect while dragging: it reads the clamped clone offset and writes the
    /// matching scrollbar.value, negating the offset for the two reversed directions.
    /// </summary>
    void AdjustScrollValue()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            SetAnchor();

            targetAnchorPosition = targetCloneHandle.anchoredPosition;

            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
            {
                scrollbar.value = OffsetValue(targetAnchorPosition.y, scrollBarRect.rect.size.y);
            }
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
            {
                scrollbar.value = OffsetValue(-targetAnchorPosition.y, scrollBarRect.rect.size.y);
            }
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
            {
                scrollbar.value = OffsetValue(targetAnchorPosition.x, scrollBarRect.rect.size.x);
            }
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
            {
                scrollbar.value = OffsetValue(-targetAnchorPosition.x, scrollBarRect.rect.size.x);
            }
        }
        else
        {
            // Missing references stop all further Update calls.
            this.enabled = false;
        }
    }
    /// <summary>
    /// Places the clone from scrollbar.value, so scrolling done elsewhere, such as by the
    /// ScrollRect, moves the visible handle.
    /// </summary>
    [ContextMenu("AdjustRect")]
    void AdjustRect()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            SetAnchor();

            targetAnchorPosition = targetCloneHandle.anchoredPosition;

            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
            {
                targetAnchorPosition.y = OffsetPercent() * scrollBarRect.rect.size.y;
            }
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
            {
                targetAnchorPosition.y = -OffsetPercent() * scrollBarRect.rect.size.y;
            }
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
            {
                targetAnchorPosition.x = OffsetPercent() * scrollBarRect.rect.size.x;
            }
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
            {
                targetAnchorPosition.x = -OffsetPercent() * scrollBarRect.rect.size.x;
            }

            targetCloneHandle.anchoredPosition = targetAnchorPosition;
        }
        else
        {
            this.enabled = false;
        }
    }

    /// <summary>
    /// 返回从滚动中心开始的偏移位置
    /// </summary>
    public float OffsetPercent()
    {
        float currentValue = 0;

        // Example: value 1 and size 0.2 give 0.4, which is 200 units on a 500-unit bar and puts
        // the 100-unit handle's edge at 250, the bar's end; value 0.5 always gives 0.
        currentValue = (scrollbar.value - 0.5f) * (1-scrollbar.size);

        return currentValue;
    }

    public float OffsetValue(float offset, float length)
    {
        float value = 0;

        //内容放得下 (size 为 1) 时无处可滚, 保持原值
        if (scrollbar.size >= 1)
        {
            return scrollbar.value;
        }
        // Inverts OffsetPercent: offset 200 on length 500 with size 0.2 gives 0.4 / 0.8 + 0.5 = 1.
        value = (offset / length) / (1 - scrollbar.size) + 0.5f;

        return value;
    }

    public float MaxOffsetValue()
    {
        float value = 0;

        // The largest offset as a fraction of bar length; 0.4 for size 0.2, so ClampHandle allows
        // ±200 on a 500-unit bar.
        value = (1 - scrollbar.size) * 0.5f;

        return value;
    }

    public void UpDateScrollRect()
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        targetCloneHandle.position = eventData.position;
        // Cleared after the final move, so the next Update goes back to driving the clone from
        // scrollbar.value.
        drag = false;
        ClampHandle();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Set before moving, so a press jumps the clone to the pointer and the next Update writes
        // the matching value.
        drag = true;
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Assigns the pointer's screen position directly as the clone's world position, then
        // clamps it.
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    [ContextMenu("ClampHandle")]
    public void ClampHandle()
    {
        // Zeroes the cross-axis coordinate so the clone stays on the bar's midline, and clamps the
        // other coordinate to ±length × MaxOffsetValue().
        targetAnchorPosition = targetCloneHandle.anchoredPosition;

        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            targetAnchorPosition.x = Mathf.Clamp(targetAnchorPosition.x, -scrollBarRect.rect.size.x * MaxOffsetValue(), scrollBarRect.rect.size.x * MaxOffsetValue());
            targetAnchorPosition.y = 0;
        }
        else
        {
            targetAnchorPosition.x = 0;
            targetAnchorPosition.y = Mathf.Clamp(targetAnchorPosition.y, -scrollBarRect.rect.size.y * MaxOffsetValue(), scrollBarRect.rect.size.y * MaxOffsetValue());
        }

        targetCloneHandle.anchoredPosition = targetAnchorPosition;
    }
}
