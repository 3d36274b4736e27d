/*
 * Watches a ScrollRect each frame and raises requestMoreContensEvent once the content has been
 * pulled past the far end of its scrollable range for longer than minOutRangeDuration. Separately,
 * it fades an optional scrollbar CanvasGroup after a period without ResetAutoHideTimeLeft calls.
 * Update drives both: CheckAutoHideScrollBar runs first and needs no ScrollRect. CheckOutRange
 * then recomputes the allowed anchoredPosition range for each enabled axis through the static
 * CheckAnchorPositionRange, which writes its intermediate values back into this component's fields
 * by reference. The event fires once per overshoot, and returning inside the range re-arms it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class ScrollRectAdjust : MonoBehaviour 
{
    public UnityEngine.UI.ScrollRect scrollRect;
    public RectTransform scrollRectRectTransform;
    public RectTransform contentRectTransform;

    /// <summary>
    /// Latches after the event fires so it is sent only once per overshoot; Update clears it as
    /// soon as the content is back in range.
    /// </summary>
    private bool hasSendEvent = false;
    public UnityEvent requestMoreContensEvent = new UnityEvent();
    /// <summary>
    /// Being public, an outside call also sets the latch, which suppresses the automatic event
    /// until the content next returns in range.
    /// </summary>
    public void InvokeRequestMoreContensEvent()
    {
        hasSendEvent = true;
        requestMoreContensEvent.Invoke();
    }

    [Header("Position Range")]

    public bool inOutRangeState = false;

    /// <summary>
    /// The overshoot must last longer than this many seconds of unscaled time, and must exceed
    /// minOutRangeOffset units past the range end, before the event is raised.
    /// </summary>
    public float minOutRangeDuration = 0.5f;
    public float minOutRangeOffset = 10;
    /// <summary>
    /// Accumulated unscaled time of the current overshoot; reset to zero whenever CheckOutRange
    /// reports the content in range.
    /// </summary>
    private float currentOutRangeRangeTime = 0f;

    private Vector2 scrollRectSize = Vector2.zero;
    private Vector2 contentSize = Vector2.zero;
    private Vector2 contentSizeOffset = Vector2.zero;

    /// <summary>
    /// Computed bounds of the content's anchoredPosition per axis (x = lower end, y = upper end),
    /// filled by CheckAnchorPositionRange and serialized so they can be inspected.
    /// </summary>
    [SerializeField]
    private Vector2 contentHorizontalPositionRange = Vector2.zero;
    [SerializeField]
    private Vector2 contentVerticalPositionRange = Vector2.zero;

    [SerializeField]
    private Vector2 currentContentPosition = Vector2.zero;

    private Vector2 anchorPositionOffset = Vector2.zero;
    private Vector2 pivotPositionOffset = Vector2.zero;

    [Header("Auto Hide Scroll Bar")]

    [SerializeField]
    private float autoHideFadeTime = 1;
    /// <summary>
    /// Seconds the scrollbar stays visible after ResetAutoHideTimeLeft; the last autoHideFadeTime
    /// seconds of that are a fade to zero alpha.
    /// </summary>
    [SerializeField]
    private float autoHideScrollInterval = 5;
    private float autoHideScrollIntervalTimeLeft = 0;

    [SerializeField]
    private CanvasGroup autoHideScrollbarCanvasGroup;

    public void ResetAutoHideTimeLeft()
    {
        autoHideScrollIntervalTimeLeft = autoHideScrollInterval;
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so the references get
    /// filled in automatically.
    /// </summary>
    public void Reset()
    {
        GetItems();
    }

    [ContextMenu("GetItems")]
    void GetItems()
    {
        if (scrollRect == null)
        {
            scrollRect = this.gameObject.GetComponent<ScrollRect>();
        }

        if (scrollRect != null)
        {
            // If either transform is missing, both are re-read, which also overwrites one that was
            // set by hand.
            if (scrollRectRectTransform == null || contentRectTransform == null)
            {
                scrollRectRectTransform = scrollRect.GetComponent<RectTransform>();
                contentRectTransform = scrollRect.content;
            }
        }
    }

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
        CheckAutoHideScrollBar();

        if (scrollRect == null)
        {
            return;
        }

        currentContentPosition = scrollRect.content.anchoredPosition;
        inOutRangeState = CheckOutRange();
        if (inOutRangeState == true)
        {
            // Unscaled time keeps the timer running even when Time.timeScale is zero.
            currentOutRangeRangeTime += Time.unscaledDeltaTime;
            if (hasSendEvent == false)
            {
                if (currentOutRangeRangeTime > minOutRangeDuration)
                {
                    InvokeRequestMoreContensEvent();
                }
            }
        }
        else
        {
            hasSendEvent = false;
            currentOutRangeRangeTime = 0;
        }
	}

    void CheckAutoHideScrollBar()
    {
        if (autoHideScrollbarCanvasGroup != null)
        {
            // Counts down only while time is left; once it reaches zero or below, the alpha is not
            // touched again until ResetAutoHideTimeLeft is called.
            if (autoHideScrollIntervalTimeLeft > 0)
            {
                autoHideScrollIntervalTimeLeft -= Time.unscaledDeltaTime;

                if (autoHideScrollIntervalTimeLeft > autoHideFadeTime)
                {
                    autoHideScrollbarCanvasGroup.alpha = 1;
                }
                else if (autoHideFadeTime <= 0)
                {
                    autoHideScrollbarCanvasGroup.alpha = 0;
                }
                else
                {
                    // Linear fade by the ratio of remaining time to fade time. With interval 5 and
                    // fade time 1, alpha stays 1 for four seconds and is 0.5 with half a second
                    // left; the Max clamp makes the frame that overshoots zero land on exactly 0.
                    autoHideScrollbarCanvasGroup.alpha = Mathf.Lerp(0, 1, Mathf.Max(0, (autoHideScrollIntervalTimeLeft / autoHideFadeTime)));
                }
            }
        }
    }

    /// <summary>
    /// Returns true if any enabled axis is past its upper bound by more than minOutRangeOffset. It
    /// reads scrollRectRectTransform and contentRectTransform, so GetItems must have filled them.
    /// </summary>
    public bool CheckOutRange()
    {
        bool outRange = false;

        scrollRectSize = scrollRectRectTransform.rect.size;
        contentSize = contentRectTransform.rect.size;
        contentSizeOffset = contentSize - scrollRectSize;
        currentContentPosition = scrollRect.content.anchoredPosition;

        if (scrollRect.horizontal == true)
        {
            bool result = CheckAnchorPositionRange(
                                    ref contentHorizontalPositionRange, 
                                    ref contentSizeOffset.x, 
                                    ref anchorPositionOffset.x, 
                                    ref pivotPositionOffset.x, 
                                    currentContentPosition.x, 
                                    minOutRangeOffset, 
                                    scrollRectSize.x, 
                                    contentSize.x, 
                                    contentRectTransform.anchorMin.x, 
                                    contentRectTransform.anchorMax.x, 
                                    contentRectTransform.pivot.x);

            if (result == true)
            {
                outRange = true;
            }
        }

        if (scrollRect.vertical == true)
        {
            bool result = CheckAnchorPositionRange(
                                    ref contentVerticalPositionRange, 
                                    ref contentSizeOffset.y, 
                                    ref anchorPositionOffset.y, 
                                    ref pivotPositionOffset.y, 
                                    currentContentPosition.y, 
                                    minOutRangeOffset, 
                                    scrollRectSize.y, 
                                    contentSize.y, 
                                    contentRectTransform.anchorMin.y, 
                                    contentRectTransform.anchorMax.y, 
                                    contentRectTransform.pivot.y);

            if (result == true)
            {
                outRange = true;
            }
        }

        return outRange;
    }

    /// <summary>
    /// Computes the allowed anchoredPosition range on one axis into range and reports whether
    /// currentPosition exceeds its upper end by more than maxOffset. Only the upper end is tested,
    /// so an overshoot below range.x never returns true. The ref outputs are stored by the caller
    /// in its fields.
    /// </summary>
    public static bool CheckAnchorPositionRange(
                                ref Vector2 range, 
                                ref float freeMoveSizeOffset, 
                                ref float anchorPositionOffset, 
                                ref float pivotPositionOffset, 
                                float currentPosition, 
                                float maxOffset, 
                                float scrollRectSizeValue, 
                                float contentSizeValue, 
                                float contentAnchorMin, 
                                float contentAnchorMax, 
                                float contentPivot)
    {
        freeMoveSizeOffset = contentSizeValue - scrollRectSizeValue;

        // Content smaller than the viewport cannot scroll, so the range collapses to a single
        // point instead of inverting.
        if (freeMoveSizeOffset < 0)
        {
            freeMoveSizeOffset = 0;
        }
        
        range.x = -freeMoveSizeOffset * 0.5f;
        range.y = freeMoveSizeOffset * 0.5f;

        // The centred range is shifted by anchor and pivot terms. Example: viewport 100, content
        // 300, anchors and pivot at 1. The free length 200 gives [-100, 100]; the anchor term is
        // 100 × (1 × (0.5 − 1)) = −50 and the pivot term is 300 × 0.5 = 150. The range becomes [0,
        // 200], and position 215 returns true with maxOffset 10.
        anchorPositionOffset = scrollRectSizeValue * ((1 - contentPivot) * (0.5f - contentAnchorMin) + contentPivot * (0.5f - contentAnchorMax));
        pivotPositionOffset = contentSizeValue * (contentPivot - 0.5f);

        range = range + Vector2.one * (anchorPositionOffset + pivotPositionOffset);


        if ((currentPosition - range.y) > maxOffset)
        {
            return true;
        }

        return false;
    }
}
