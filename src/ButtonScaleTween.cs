/*
 * Tweens the object to scaleTarget on press and back to oldScale on release or pointer exit, so
 * sliding off a pressed button also shrinks it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ButtonScaleTween : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler {
	public Vector3 scaleTarget = new Vector3(1.1f,1.1f,1.1f);
	public float tweenTime = 0.3f;
	public Ease ease = Ease.OutExpo;
	public Vector3 oldScale = Vector3.one;
	// Use this for initialization
	void Start () {
	
	}

	public void OnPointerDown(PointerEventData eventData) {
		// SetUpdate(true) makes the tween ignore Time.timeScale, so it still plays while time is
		// paused.
		transform.DOScale (scaleTarget, tweenTime).SetEase (ease).SetUpdate (true);
	}

	public void OnPointerUp(PointerEventData eventData) {
		transform.DOScale (oldScale, tweenTime).SetEase (ease).SetUpdate (true);

	}


	public void OnPointerExit(PointerEventData eventData) {
		transform.DOScale (oldScale, tweenTime).SetEase (ease).SetUpdate (true);
	}
}
