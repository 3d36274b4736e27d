/*
 * Drags a RectTransform with the pointer, then eases it onto a page once dragging ends. OnDrag
 * tracks the nearest page and the last pointer delta. OnEndDrag may step one page further on a
 * fast flick. Update glides to the chosen page while not dragging. All positions are offsets from
 * the anchored position captured in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class SelectType1 : PageSelect, IPointerUpHandler,IDragHandler,IPointerDownHandler,IEndDragHandler {
	public bool draging = false;
	public RectTransform rectTransfrom;

	public float moveScale = 3 ;
	public float moveSpeed = 5f;
	public float movePageByDragSpeed = 50f;
	public bool moveX = true;
	public bool moveY = false;
	public float pageDistance = 1280f;
	public bool fixLimit = false;
	Vector2 oldPosition;
	Vector2 lastDragDelta = Vector2.zero;
	Vector2 oldAnchoredPosition;
	int oldPage = 0;
	float screenScale;
	// Use this for initialization
	void Awake () {
		// Makes drag distance independent of screen width: at 1600 pixels wide this is 0.5.
		screenScale = 800f / Screen.width;
		oldAnchoredPosition = rectTransfrom.anchoredPosition;
	}

	public void OnPointerUp(PointerEventData eventData) {
	}

	public void OnPointerDown(PointerEventData eventData) {
		// Lets OnEndDrag tell whether the drag itself already reached another page.
		oldPage = nowPage;
	}


	public void OnEndDrag(PointerEventData eventData) {
		draging = false;
		// A drag that already changed page is not pushed one page further by its flick.
		if(nowPage!=oldPage)
			return;
		if(moveX){
			// A rightward flick goes back a page because later pages lie at more negative offsets.
			if (lastDragDelta.x > movePageByDragSpeed) {
				nowPage--;
			}
			if (lastDragDelta.x < -movePageByDragSpeed) {
				nowPage++;
			}
		}
		if(moveY){
			if (lastDragDelta.y > movePageByDragSpeed) {
				nowPage--;
			}
			if (lastDragDelta.y < -movePageByDragSpeed) {
				nowPage++;
			}
		}
		
		if (nowPage < 0) {
			nowPage = 0;
		}
		if (nowPage > maxPage - 1) {
			nowPage = maxPage - 1;
		}
	}


	public void OnDrag(PointerEventData eventData) {
		Vector2 currentPosition = rectTransfrom.anchoredPosition - oldAnchoredPosition;
		if (moveX) {
			// Example: with pageDistance 1280 and an offset of -1900, -1900/1280 is -1.48, which
			// rounds to -1, so nowPage becomes 1. The offset is read before this event's delta is
			// added.
			nowPage = -Mathf.RoundToInt (currentPosition.x / pageDistance);
		}
		if (moveY) {
			nowPage = -Mathf.RoundToInt (currentPosition.y / pageDistance);
		}
		if (nowPage < 0) {
			nowPage = 0;
		}
		if (nowPage > maxPage - 1) {
			nowPage = maxPage - 1;
		}
		currentPosition = eventData.delta * moveScale*screenScale;
		if (!moveX)
			currentPosition.x = 0;
		if (!moveY) {
			currentPosition.y = 0;
		}
		rectTransfrom.anchoredPosition += currentPosition;
		if (fixLimit) {
			if (moveX) {
				// Keeps the offset between -(maxPage-1)*pageDistance and 0, for example -5120 to 0
				// with five pages of 1280.
				if ((rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x) < -(maxPage - 1) * pageDistance) {
					currentPosition = rectTransfrom.anchoredPosition;
					currentPosition.x = -(maxPage - 1) * pageDistance + oldAnchoredPosition.x;
					rectTransfrom.anchoredPosition = currentPosition;
				}
				if ((rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x) > 0) {
					currentPosition = rectTransfrom.anchoredPosition;
					currentPosition.x = 0 + oldAnchoredPosition.x;
					rectTransfrom.anchoredPosition = currentPosition;
				}
			}
			if (moveY) {
				if ((rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y) < -(maxPage - 1) * pageDistance) {
					currentPosition = rectTransfrom.anchoredPosition;
					currentPosition.y = -(maxPage - 1) * pageDistance + oldAnchoredPosition.y;
					rectTransfrom.anchoredPosition = currentPosition;
				}
				if ((rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y) > 0) {
					currentPosition = rectTransfrom.anchoredPosition;
					currentPosition.y = 0 + oldAnchoredPosition.y;
					rectTransfrom.anchoredPosition = currentPosition;
				}
			}
		}
		draging = eventData.dragging;
		lastDragDelta = eventData.delta;
	}

	// Update is called once per frame
	void Update () {
		if (!draging) {
			if (moveX) {
				// Each frame covers the fraction moveSpeed*deltaTime of the remaining gap, about
				// 8% at speed 5 and 60 fps, so the motion slows near the page.
				rectTransfrom.anchoredPosition = Vector2.Lerp (rectTransfrom.anchoredPosition, new Vector2 (-nowPage * pageDistance+oldAnchoredPosition.x, oldAnchoredPosition.y), moveSpeed * Time.deltaTime);
			}
			if (moveY) {
				rectTransfrom.anchoredPosition = Vector2.Lerp (rectTransfrom.anchoredPosition, new Vector2 (oldAnchoredPosition.x, -nowPage * pageDistance+oldAnchoredPosition.y), moveSpeed * Time.deltaTime);
			}
		}
	}

}
