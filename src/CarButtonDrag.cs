/*
 * Drags a paged UI strip along x or y and snaps it to whole pages. While a drag runs, OnDrag moves
 * the RectTransform by the scaled pointer delta and works out nowPage from the offset against the
 * position saved in Awake. OnEndDrag may add one page for a fast flick, clamps the page and
 * reports it through SendDragEnd, and between drags Update eases the strip toward that page.
 * OnPointerDown has to run before OnEndDrag so oldPage holds the page the touch started on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//页面摇杆
public class CarButtonDrag : PageSelect, IPointerUpHandler, IDragHandler, IPointerDownHandler, IEndDragHandler
{
    //摇杆偏移量
    public bool draging;
    //移动速度
    public float moveSpeed = 5;
    public RectTransform rectTransfrom;
    public float moveScale = 3;
    //用拖动页面的速度
    public float movePageByDragSpeed = 50;
    public bool moveY = false;
    //限制拖动
    public bool fixLimit;

    //原始坐标
    private Vector2 oldPosition;
    private Vector2 oldAnchoredPosition;
    //当前移动到第几个格子
    public int oldPage;

    public bool moveX = true;

    public float pageDistance = 1280;

    float screenScale;

    Vector2 vec = Vector2.zero;

    public bool useSendMessageUpwards = false;


    /// <summary>
    /// Name of the method that gets the final page index; the default matches
    /// CarListView.DragEnd(int).
    /// </summary>
    public string SendMessageUpwards = "DragEnd";

    public Vector2 _movePosition;


    public void SendDragEnd()
    {

        if (useSendMessageUpwards)
        {
            // DontRequireReceiver means a missing handler raises no error, and the upward variant
            // also calls matching methods on parent objects.
            gameObject.SendMessageUpwards(SendMessageUpwards, nowPage, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            gameObject.SendMessage(SendMessageUpwards, nowPage, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Awake()
    {
        // Scales pointer deltas to an 800-unit width, e.g. 1.0 at 800 pixels wide and 0.5 at 1600.
        screenScale = 800.0f / Screen.width;
        // Every page position is measured from this anchored position, so page 0 sits where the
        // strip was at Awake.
        oldAnchoredPosition = rectTransfrom.anchoredPosition;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        oldPage = nowPage;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        draging = false;
        // If the drag itself already moved to another page, that page is kept and no flick step is
        // added.
        if (nowPage != oldPage)
        {
            SendDragEnd();
            return;
        }
        if (moveX)
        {
            // vec holds the last OnDrag delta. A fast final move toward +x goes back a page and
            // toward -x goes forward, e.g. a delta of 80 against the default 50 goes from page 2
            // to page 1.
            if (vec.x > movePageByDragSpeed)
            {
                nowPage--;
            }
            if (vec.x < -movePageByDragSpeed)
            {
                nowPage++;
            }
        }
        if (moveY)
        {
            if (vec.y > movePageByDragSpeed)
            {
                nowPage--;
            }
            if (vec.y < -movePageByDragSpeed)
            {
                nowPage++;
            }
        }


        if (nowPage < 0)
        {
            nowPage = 0;
        }
        if (nowPage > maxPage - 1)
        {
            nowPage = maxPage - 1;
        }
        SendDragEnd();
    }
    public void OnDrag(PointerEventData eventData)
    {
        // The page comes from the offset before this event's delta is added. With pageDistance
        // 1280, an offset of -1900 gives -round(-1.48) = page 1.
        Vector2 localMousePos = (rectTransfrom.anchoredPosition - oldAnchoredPosition);

        _movePosition = localMousePos;

        if (moveX)
            nowPage = -Mathf.RoundToInt(localMousePos.x / pageDistance);
        // The half-page shift makes vertical pages switch at whole multiples of pageDistance
        // instead of halfway, so an offset of -1900 gives page 1 and -700 gives page 0.
        if (moveY)
            nowPage = -Mathf.RoundToInt((localMousePos.y + pageDistance * 0.5f) / pageDistance);

        if (nowPage < 0)
        {
            nowPage = 0;
        }
        if (nowPage > maxPage - 1)
        {
            nowPage = maxPage - 1;
        }
        localMousePos = eventData.delta * moveScale * screenScale;
        if (!moveX)
            localMousePos.x = 0;
        if (!moveY)
            localMousePos.y = 0;
        rectTransfrom.anchoredPosition += localMousePos;

        // Keeps the offset from the start between 0 (page 0) and -(maxPage - 1) * pageDistance
        // (the last page).
        if (fixLimit)
        {
            if (moveX)
            {
                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x < -(maxPage - 1) * pageDistance)
                {
                    localMousePos = rectTransfrom.anchoredPosition;
                    localMousePos.x = -(maxPage - 1) * pageDistance + oldAnchoredPosition.x;
                    rectTransfrom.anchoredPosition = localMousePos;
                }
                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x > 0)
                {
                    localMousePos = rectTransfrom.anchoredPosition;
                    localMousePos.x = 0 + oldAnchoredPosition.x;
                    rectTransfrom.anchoredPosition = localMousePos;
                }
            }

            if (moveY)
            {
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y < -(maxPage - 1) * pageDistance)
                {
                    localMousePos = rectTransfrom.anchoredPosition;
                    localMousePos.y = -(maxPage - 1) * pageDistance + oldAnchoredPosition.y;
                    rectTransfrom.anchoredPosition = localMousePos;
                }
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y > 0)
                {
                    localMousePos = rectTransfrom.anchoredPosition;
                    localMousePos.y = 0 + oldAnchoredPosition.y;
                    rectTransfrom.anchoredPosition = localMousePos;
                }
            }
        }
        draging = eventData.dragging;
        vec = eventData.delta;
    }

    // Update is called once per frame
    void Update()
    {
        // Snapping runs only between drags. Each frame covers moveSpeed * deltaTime of the
        // remaining distance to -nowPage * pageDistance from the start position.
        if (!draging)
        {
            if (moveX)
                rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, new Vector2(-nowPage * pageDistance + oldAnchoredPosition.x, oldAnchoredPosition.y), moveSpeed * Time.deltaTime);

            if (moveY)
                rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, new Vector2(oldAnchoredPosition.x, -nowPage * pageDistance + oldAnchoredPosition.y), moveSpeed * Time.deltaTime);
        }
    }
}
