/*
 * Draws a mini map of registered MiniMapPoint markers, projecting world x/z onto UI x/y through
 * centeroffset and a zoom scale. It switches between a small and an enlarged view with DOTween
 * animations. Markers register through AddPoint and RemovePoint, and block icons through
 * AddMapKuai, using the static single reference set in Awake. Each Update repositions and rotates
 * every marker and clamps always-visible markers to the limits rectangle or a radius. While
 * following, it scrolls the map so the player marker sits at the origin and may rotate the map to
 * the player's heading. inTweening blocks a new open or close until the running size and position
 * tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;

public class MiniMap : MonoBehaviour,IPointerDownHandler
{
	public List<MiniMapPoint> points;
	public float scale = 1f;

	public float closeMapScale =.5f;
	public Vector2 closeMapSize = new Vector2 (160,160);
	public Vector2 closeMapAnchorPosition = new Vector2(90,-90);

	public float openMapScale =1;
	public Vector2 openMapSize = new Vector2 (600,350);
	public Vector2 openMapAnchorPosition = new Vector2(400,-240);

	/// <summary>
	/// Indexed by side: [0] is the top edge (max y), [1] the bottom (min y), [2] the left (min x)
	/// and [3] the right (max x).
	/// </summary>
	public Transform[] limits;
	public RectTransform mapImageRoot;
	public Vector3 mapImageRootScale;
	public RectTransform map;
	public RectTransform center;
	public ScrollRect drager;
	public float tweenDuration = 0.5f;
	public Vector2 centeroffset;
	public bool followPlayer;
	public bool isAngleFollowPlayer;
	/// <summary>
	/// Saved by OpenBigMap and restored by CloseBigMap, because the open view always forces
	/// north-up.
	/// </summary>
	bool oldAngleFollowPlayer;
	bool inTweening;

	public bool setTimeScale;
	public  static MiniMap single;
	public bool useRange;

	public Transform rangePoint;
	/// <summary>
	/// With useRange set, FreshRange overwrites this with the vertical world distance from
	/// rangePoint to this object.
	/// </summary>
	public float range = 1;

	public Button closeButton;
	public GameObject[] closeFlags;

	public Button openButton;
	public GameObject[] openFlags;

	Vector2 oldPos;
	Vector2 oldSize;
	bool isOpen;
	/// <summary>
	/// Caches the RectTransform and publishes this instance for markers that register later.
	/// </summary>
	void Awake(){
		_rectTransform = GetComponent<RectTransform> ();
		MiniMap.single = this;
		drager.enabled = false;
		if (closeButton!=null) {
			closeButton.onClick.AddListener (OnClose);
			closeButton.gameObject.SetActive (false);
		}

		oldPos = GetRectTransform.anchoredPosition;
		oldSize = GetRectTransform.sizeDelta;


		// The closed size and position are taken from the current layout, replacing the defaults
		// declared above.
		scale = closeMapScale;
		closeMapSize = GetRectTransform.sizeDelta;
		closeMapAnchorPosition = GetRectTransform.anchoredPosition;
	}

	void Start(){
		FreshRange ();
		FreshMapScrollArea();
		// Starts closed, so the open flags are shown and the close flags hidden.
		ToggleMapState (false);
	}


	/// <summary>
	/// The scroll content matches the scaled image, e.g. 1000×800 at scale 0.5 gives 500×400.
	/// </summary>
	void FreshMapScrollArea(){
		map.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, mapImageRoot.rect.size.x*scale);
		map.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, mapImageRoot.rect.size.y*scale);
	}

	[ContextMenu("FreshRange")]
	public void FreshRange(){
		if (useRange) {
			range = rangePoint.position.y - transform.position.y;
		}
	}

	void Update(){
		FreashPoints ();
	}

	[ContextMenu("Open")]
	public void OpenBigMap(){
		if (inTweening)
			return;

		inTweening = true;

		// Kills tweens on center, on this RectTransform and on this component so an earlier
		// animation cannot keep running against the new one.
		center.DOKill ();
		GetRectTransform.DOKill ();
		this.DOKill ();
		// Animates the zoom; SetUpdate(true) makes the tween ignore Unity's timeScale.
		DOTween.To (()=>scale,x=>scale = x,openMapScale,tweenDuration).SetUpdate(true);
		oldAngleFollowPlayer = isAngleFollowPlayer;
		isOpen = true;
		isAngleFollowPlayer = false;
		map.anchoredPosition = Vector2.zero;
		center.anchoredPosition = Vector2.zero;
		center.DORotate (Vector3.zero,tweenDuration,RotateMode.Fast).SetUpdate(true);
		drager.enabled = true;

		// The size and anchor tweens run together; OpenOver fires when the anchor tween completes.
		GetRectTransform.DOSizeDelta (openMapSize, tweenDuration).SetUpdate(true);
		GetRectTransform.DOAnchorPos (openMapAnchorPosition,tweenDuration).SetUpdate(true).OnComplete (OpenOver);
		if(setTimeScale)
		   TimeManager.scale = 0;
		
		ToggleCloseFlag (isOpen);
		ToggleOpenFlag (!isOpen);
	}
	/// <summary>
	/// Clears followPlayer so the enlarged map can be dragged freely, and shows the close button.
	/// </summary>
	void OpenOver(){
		inTweening = false;
		followPlayer = false;
		if (closeButton!=null) {
			closeButton.gameObject.SetActive (true);
		}
		if (setTimeScale) {
			TimeManager.scale = 0;
		}
	}


	public void ToggleMapState(bool openStateFalg){
		ToggleCloseFlag (openStateFalg);
		ToggleOpenFlag (!openStateFalg);
	
	}

	void ToggleOpenFlag(bool flag){//关于open的flag操作
		if (openButton!=null) {
			ToggleButton (openButton.gameObject, flag);
		}
		for (int i = 0, size = openFlags.Length; i < size; i++) {
			ToggleButton (openFlags [i], flag);
		}
	}

	void ToggleCloseFlag(bool flag){//关于close的flag操作
		if (closeButton!=null) {
			ToggleButton (closeButton.gameObject, flag);
		}
		for (int i = 0, size = closeFlags.Length; i < size; i++) {
			ToggleButton (closeFlags [i], flag);
		}
	}
	/// <summary>
	/// Null targets are ignored, and SetActive is only called when the state actually changes.
	/// </summary>
	public void ToggleButton(GameObject target, bool flag){
		if (target!=null && target.activeSelf!=flag) {
			target.SetActive (flag);
		}
	}

	[ContextMenu("Close")]
	public void CloseBigMap(){
		if (inTweening)
			return;
		
		inTweening = true;
		center.DOKill ();
		GetRectTransform.DOKill ();
		this.DOKill ();
		DOTween.To (()=>scale,x=>scale = x,closeMapScale,tweenDuration).SetUpdate(true);
		isAngleFollowPlayer = oldAngleFollowPlayer;
		drager.enabled = false;
		isOpen = false;

		GetRectTransform.DOSizeDelta (closeMapSize, tweenDuration).SetUpdate(true);
		GetRectTransform.DOAnchorPos (closeMapAnchorPosition,tweenDuration).SetUpdate(true).OnComplete (CloseBigMapOver);

		map.anchoredPosition = Vector2.zero;
		center.anchoredPosition = Vector2.zero;
		// When rotation-follow is restored, rotates the map to the negative of the player icon's
		// rotation so the player points up.
		if (isAngleFollowPlayer) {
			for (int i = 0, size = points.Count; i < size; i++) {
				if (points [i].type == MiniMapPoint.MiniPointType.Player) {
					center.DORotate (-points [i].inMiniMapUI.transform.localEulerAngles, tweenDuration,RotateMode.Fast).SetUpdate(true);
				}
			}
		} else {
			center.DORotate (Vector3.zero,tweenDuration,RotateMode.Fast).SetUpdate(true);
		}

		followPlayer = true;
		if (closeButton!=null) {
			closeButton.gameObject.SetActive (false);
		}
		// Resets TimeManager.scale to 1 whether or not setTimeScale is set.
		TimeManager.scale = 1;
		// Close flags are hidden at once, while the open flags appear only in CloseBigMapOver
		// after the tween.
		ToggleCloseFlag (isOpen);
	}

	public void CloseBigMapOver(){
		inTweening = false;

		ToggleOpenFlag (!isOpen);
	}

	/// <summary>
	/// Uses the same mapping as the marker refresh: world (10, 0, 20) with offset (5, −5) at scale
	/// 0.5 gives (7.5, 7.5, 0).
	/// </summary>
	public Vector3 WorldToMapPosition (Vector3 position)
	{
		var result = Vector3.zero;
		result.x =  position.x + centeroffset.x;
		result.y =  position.z + centeroffset.y;
		return result *= scale;
	}

	/// <summary>
	/// Points target along the direction to read its world yaw, then sets the UI rotation to the
	/// negative yaw about z.
	/// </summary>
	public void WorldForwardToMapUp(Transform target,Vector3 worldforward){
		target.forward = worldforward.normalized;
		var saveang = target.eulerAngles;
		target.localEulerAngles = Vector3.forward *-saveang.y;//设定自己的UI图标指向前方
	}
	/// <summary>
	/// Returns the world angles read before the rotation is overwritten.
	/// </summary>
	public Vector3 WorldForwardToMapUp(Transform target){
		var saveang = target.eulerAngles;
		target.localEulerAngles = Vector3.forward *-saveang.y;//设定自己的UI图标指向前方
		return saveang;
	}

	/// <summary>
	/// Refreshes the scroll area and the image scale first, then places each marker so clamping
	/// uses the current layout.
	/// </summary>
	void FreashPoints(){
		FreshMapScrollArea();
		mapImageRoot.localScale = Vector3.one*scale;
		for (int i = 0, size = points.Count; i < size; i++) {
			positionSave.x = points [i].transform.position.x;
			positionSave.y = points [i].transform.position.z;
			points[i].inMiniMapUI.rectTransform.anchoredPosition = (centeroffset + positionSave) * scale ;//自身点的刷新位置坐标

			points[i].inMiniMapUI.transform.localEulerAngles = new Vector3 (0, 0, -points [i].transform.eulerAngles.y);//自身旋转朝向角度
			if (points[i].alwaysShow) {
				vec3Save = points[i].inMiniMapUI.transform.position;
				// A rectangle clamp applies when range mode is off or the map is open; otherwise a
				// circle around center applies.
				if (!useRange || isOpen) {
					if (vec3Save.y > limits [0].position.y) {
						vec3Save.y = limits [0].position.y;
					}
					if (vec3Save.y < limits [1].position.y) {
						vec3Save.y = limits [1].position.y;
					}
					if (vec3Save.x < limits [2].position.x) {
						vec3Save.x = limits [2].position.x;
					}
					if (vec3Save.x > limits [3].position.x) {
						vec3Save.x = limits [3].position.x;
					}
				} else {
					FreshRange ();
					if (Vector3.Distance (vec3Save, center.position) > range) {
						// Pulls the icon onto the circle, e.g. at distance 150 with a range of 100
						// it is placed 100 away in the same direction.
						vec3Save = center.position + (vec3Save - center.position).normalized * range;
					}
				}
				// Applied only to alwaysShow markers, which stay visible at the edge instead of
				// leaving the map.
				points [i].inMiniMapUI.transform.position = vec3Save;//无论位置超出屏幕图标始终显示
			}


			if (followPlayer && points [i].type == MiniMapPoint.MiniPointType.Player) {
				// The map is shifted by the negative of the player icon's position, which puts the
				// player at the map's origin.
				map.anchoredPosition = -points [i].inMiniMapUI.rectTransform.anchoredPosition;//跟随物体
			}

			if (isAngleFollowPlayer && !isOpen && points [i].type == MiniMapPoint.MiniPointType.Player) {
				center.localEulerAngles = -points [i].inMiniMapUI.transform.localEulerAngles;//地图旋转
			}
		}

	}

	/// <summary>
	/// AddPoint refuses duplicates, so at most one entry matches and its icon is destroyed with it.
	/// </summary>
	public void RemovePoint(MiniMapPoint miniPoint){
		for (int i = 0; i < points.Count; i++) {
			if(points[i] == miniPoint){
				Destroy (points[i].inMiniMapUI.gameObject);
				points.RemoveAt (i);
			}
		}
	}

	/// <summary>
	/// Not added to points, so Update never moves the icon. It is placed from raw world x/z without
	/// offset or scale, and SetAsFirstSibling draws it beneath the markers.
	/// </summary>
	public void AddMapKuai(MiniMapKuai miniMapKuai){
		var newPoint = new GameObject ();
		newPoint.name = miniMapKuai.gameObject.name;
		miniMapKuai.inMiniMapUI = newPoint.AddComponent<Image> ();
		miniMapKuai.inMiniMapUI.sprite = miniMapKuai.mapSprite;
		newPoint.transform.SetParent (map);
		miniMapKuai.inMiniMapUI.rectTransform.sizeDelta = new Vector2 (miniMapKuai.size, miniMapKuai.size);
		newPoint.transform.localScale = Vector3.one;
		newPoint.transform.localPosition = new Vector3 (miniMapKuai.transform.position.x,miniMapKuai.transform.position.z, 0);
		newPoint.transform.localEulerAngles = new Vector3 (0, 0, -miniMapKuai.transform.eulerAngles.y);
		newPoint.transform.SetAsFirstSibling ();
		miniMapKuai.inMiniMapUI.color = miniMapKuai.uiColor;
	}

	/// <summary>
	/// Registering an already listed marker does nothing, which makes the repeated calls from Start
	/// and OnEnable harmless.
	/// </summary>
	public void AddPoint(MiniMapPoint miniPoint){
		for (int i = 0, size = points.Count; i < size; i++) {
			if(points[i] == miniPoint){
				return;
			}
		}
		var newPoint = new GameObject ();
		newPoint.name = miniPoint.gameObject.name;
		miniPoint.inMiniMapUI = newPoint.AddComponent<Image> ();
		miniPoint.inMiniMapUI.sprite = miniPoint.pointSptite;
		newPoint.transform.SetParent (map);
		miniPoint.inMiniMapUI.rectTransform.sizeDelta = new Vector2 (miniPoint.width, miniPoint.height);
		newPoint.transform.localScale = Vector3.one;
		miniPoint.inMiniMapUI.color = miniPoint.uiColor;
		points.Add (miniPoint);
	}




	/// <summary>
	/// Static scratch vectors shared by all instances to avoid per-frame allocations.
	/// </summary>
	private static Vector2 positionSave = Vector2.zero;

	/// <summary>
	/// A press on the small map opens it; a press on the open map does nothing.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		if (!isOpen) {
			OpenBigMap ();
		}

	}

	/// <summary>
	/// Lazily fetches the RectTransform in case it is used before Awake.
	/// </summary>
	RectTransform GetRectTransform {
		get {
			if (_rectTransform == null) {
				_rectTransform = GetComponent<RectTransform> ();
			}
			return _rectTransform;
		}
	}

	private static  Vector3 vec3Save = Vector3.zero;
	private static float angleSave = 0;
	RectTransform _rectTransform;

	/// <summary>
	/// Listener bound to the close button in Awake.
	/// </summary>
	public void OnClose(){
		CloseBigMap ();
	}
}
