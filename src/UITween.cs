/*
 * Animates one property of its GameObject with DOTween among three configured states, start,
 * target and hide, and lets named groups of these components trigger each other. tweenType,
 * isTransfromPosition and isSprite pick the property. Show tweens toward the target and Hide
 * toward the hide value, each first snapping to its starting state unless isRelated, while
 * SetShow, SetTarget and SetHide jump there at once. Each tween reports to TweenOver, which clears
 * isTweening, raises OnOver and may start the next named group. Static methods find active
 * components by tweenName and call the same method on each match.
 */
using UnityEngine;
using System;

using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class UITween : MonoBehaviour {

    public static bool ShowDebug = true;

    /// <summary>
    /// Chooses the animated property: uiPosition moves the anchored or local position, uiScale
    /// localScale, uiRotate localEulerAngles, uiRectTransfrom sizeDelta (equal to width and height
    /// only with unstretched anchors), and uiColor a Graphic or SpriteRenderer color.
    /// </summary>
    public enum UITweenType {
        uiPosition,
        uiScale,
        uiRotate,
        uiRectTransfrom,
        uiColor,
    }
    /// <summary>
    /// UI动画类型
    /// </summary>
    public UITweenType tweenType;
    /// <summary>
    /// 动画名
    /// </summary>
    public string tweenName;

    /// <summary>
    /// Seconds for one loop of the show or hide tween; the matching delay runs once before the
    /// first loop, not between loops, so a 0.2 s delay, 0.5 s time and two loops finish after 1.2
    /// s.
    /// </summary>
    public float showTime = 0.5f;
    public float hideTime = 0.5f;
    /// <summary>
    /// Also delays the YILIUIShow or YILIUIHide message that Show and Hide send, so message and
    /// tween start together.
    /// </summary>
    public float showDelayTime;
    public float hideDelayTime;
    /// <summary>
    /// Used only while useShowAnmation is false; otherwise showAnimationCurve sets the easing.
    /// </summary>
    public Ease showEase = Ease.Linear;
    /// <summary>
    /// 出现动画曲线
    /// </summary>
    public AnimationCurve showAnimationCurve =new AnimationCurve();
    /// <summary>
    /// 隐藏动画曲线
    /// </summary>
    public AnimationCurve hideAnimationgCurve = new AnimationCurve();
    /// <summary>
    /// 是否使用出现过渡动效
    /// </summary>
    public bool useShowAnmation;
    /// <summary>
    /// 是否使用隐藏过渡动效
    /// </summary>
    public bool useHideAnmation;
    /// <summary>
    /// Used only while useHideAnmation is false; otherwise hideAnimationgCurve sets the easing.
    /// </summary>
    public Ease hideEase = Ease.Linear;
    /// <summary>
    /// Passed to SetUpdate on every tween and to each DelayedCall, so when true the animations,
    /// messages and chained groups keep running while Time.timeScale is 0.
    /// </summary>
    public bool ignoreTimeScale = true;

    public LoopType showLoopType = LoopType.Restart;
    public LoopType hideLoopType = LoopType.Restart;
    /// <summary>
    /// Loop counts: 1 plays once; 2 with LoopType.Yoyo reaches the end value and returns before
    /// TweenOver runs. DOTween treats -1 as endless, in which case OnComplete, and so TweenOver,
    /// never fires and isTweening stays true.
    /// </summary>
    public int showLoopTime = 1;
    public int hideLoopTime = 1;

    /// <summary>
    /// 自动激活动画
    /// </summary>
    public bool autoPlay=false;
    /// <summary>
    /// 自动激活该动画名的动画，用于自动触发场景上事件
    /// </summary>
    public bool autoPlayThisID = false;

    /// <summary>
    /// 播放动画中
    /// </summary>
    public bool isTweening;
    /// <summary>
    /// 是否相对播放
    /// </summary>
    public bool isRelated;
    /// <summary>
    /// For uiPosition, true tweens transform.localPosition instead of the RectTransform's
    /// anchoredPosition3D, so this path needs no RectTransform.
    /// </summary>
    public bool isTransfromPosition;
    /// <summary>
    /// For uiColor, true tweens a SpriteRenderer's color instead of a UGUI Graphic's.
    /// </summary>
    public bool isSprite;

    /// <summary>
    /// 展示或隐藏标志
    /// </summary>
    public bool isShow, isHide;
    /// <summary>
    /// 是否激活播放唤起下个动画动画
    /// </summary>
    public bool useTweenOverCall;
    /// <summary>
    /// 开启后ID，唤起下个动画名
    /// </summary>
    public string ShowOverNextIDToPlayer = string.Empty;
    /// <summary>
    /// 开启后唤起动画的等待时间
    /// </summary>
    public float ShowOverNextIDToPlayerDelay = 0.0f;
    /// <summary>
    /// 开启后唤起动画使用出现动画还是隐藏动画
    /// </summary>
    public bool showOverIsUseShow = true;

    /// <summary>
    /// Hide-side counterparts of the three fields above: after a Hide finishes, TweenOver waits
    /// HideOverNextIDToPlayerDelay seconds and then shows the group named here if HideOverIsUseShow
    /// is true, or hides it otherwise.
    /// </summary>
    public string HideOverNextIDToPlayer = string.Empty;
    public float HideOverNextIDToPlayerDelay = 0.0f;
    public bool HideOverIsUseShow = true;

    /// <summary>
    /// UI动画播放完成调用
    /// </summary>
    public TweenOverEvent OnOver = new TweenOverEvent();
    /// <summary>
    /// A concrete serializable event type so listeners for OnOver can be assigned in the Inspector.
    /// </summary>
    [Serializable]
    public class TweenOverEvent : UnityEvent { };

    //字段
    private RectTransform rectTransform;
    /// <summary>
    /// Cached by GetImage; Graphic is the base of UGUI Image, RawImage and Text, so uiColor works
    /// on any of them.
    /// </summary>
    private Graphic image;


    /// <summary>
    /// UI出现的过渡位置
    /// </summary>
    public Vector3 showStartPosition;
    /// <summary>
    /// UI出现的最终位置
    /// </summary>
    public Vector3 showTargetPosition;
    /// <summary>
    /// UI隐藏的过渡位置
    /// </summary>
    public Vector3 hidePosition;

    /// <summary>
    /// Per-property start, target and hide values; only the set matching tweenType is read, e.g.
    /// uiScale reads showStartScale, showTargetScale and hideScale. With isRelated the start value
    /// is ignored and the other two are offsets from the current value.
    /// </summary>
    public Vector3 showStartAngle;
    public Vector3 showTargetAngle;
    public Vector3 hideAngle;
    public Vector3 showStartScale;
    public Vector3 showTargetScale;
    public Vector3 hideScale;
    public Vector2 showStartSize;
    public Vector2 showTargetSize;
    public Vector2 hideSize;
    public Color showStartColor;
    public Color showTargetColor;
    public Color hideColor;
    /// <summary>
    /// 临时保存初始值的变量
    /// </summary>
    public UITween saveInPlay;
    //-------------------------函数部分开始---------------------//
    void Awake() {
        // isTweening is a serialized public field, so it is cleared here in case a true value was
        // saved with the scene or prefab.
        isTweening = false;
        rectTransform = this.GetComponent<RectTransform>();
    }

    void Start() {
        // autoPlay shows only this component, while autoPlayThisID shows every active component
        // sharing tweenName, this one included; with both set, Show runs twice here and the second
        // call's DOKill replaces the first tween.
        if(this.autoPlay)
        {
            this.Show();
        }
        if(this.autoPlayThisID)
        {
            UITween.ShowTween(tweenName);
        }
    }

    /// <summary>
    /// Lazy getter so callers work even if they run before Awake cached the reference; returns null
    /// on objects without a RectTransform.
    /// </summary>
    public RectTransform GetRectTrandform() {
        if(rectTransform == null) {
            rectTransform = this.GetComponent<RectTransform>();
        }
        return rectTransform;
    }
    public Graphic GetImage() {
        if(image == null) {
            image = this.GetComponent<Graphic>();
        }
        return image;
    }
    public SpriteRenderer GetSpriteRender() {
        return this.GetComponent<SpriteRenderer>();
    }
    #region MyReg
    /// <summary>
    /// Shows the whole named group only if this instance is not flagged as shown; the other
    /// members' flags are not checked, and those already shown restart.
    /// </summary>
    public void ShowAllThisName()
    {
        if(isShow ==false)
        {
            UITween.ShowTween(tweenName);
        }
    }
    public void HideAllThisName()
    {
        if(isHide ==false)
        {
            UITween.HideTween(tweenName);
        }
        
    }
    public void Show()
    {
        // Flags are set before the tween is built so that TweenOver, running at completion,
        // follows the show-over chain rather than the hide-over one.
        isShow = true;
        isHide = false;
        //先停掉本组件还在播的动画, 免得两个动画抢同一属性, 旧动画的完成回调提前触发
        this.DOKill(false);

        // Sends YILIUIShow to every component on this GameObject once the show delay passes;
        // DontRequireReceiver keeps it silent when none defines it. The call has no id, so the
        // DOKill of a later Show or Hide does not cancel it.
        DOVirtual.DelayedCall(showDelayTime, delegate () {
            SendMessage("YILIUIShow", SendMessageOptions.DontRequireReceiver);
        }, ignoreTimeScale);
        Tweener tween = null;
        switch(tweenType)
        {
            case UITweenType.uiPosition:
                if(isTransfromPosition ==false)
                {
                    // Absolute mode snaps to the start value so every Show replays the same path;
                    // relative mode skips this and continues from wherever the element is.
                    if(isRelated == false)
                    {
                        // Applied immediately, so during showDelayTime the element already sits at
                        // its start value.
                        GetRectTrandform().anchoredPosition3D = showStartPosition;
                    }
                    // SetRelative(true) adds the end value to the current one: from anchored
                    // (100,0,0) with showTargetPosition (50,0,0) the tween ends at (150,0,0), and
                    // each further Show moves another 50.
                    tween = GetRectTrandform().DOAnchorPos3D(showTargetPosition, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                }
                else
                {
                    if(isRelated == false)
                    {
                        this.transform.localPosition = showStartPosition;
                    }
                    tween = this.transform.DOLocalMove(showTargetPosition, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                }    
                break;
            case UITweenType.uiRotate:
                // DOLocalRotate uses RotateMode.Fast by default, which takes the shortest path, so
                // a start of (0,0,0) and a target of (0,0,270) turn 90 degrees backwards instead
                // of 270 forwards.
                if(isRelated == false)
                {
                    this.transform.localEulerAngles = showStartAngle;
                }
                   
                tween = this.transform.DOLocalRotate(showTargetAngle, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                isTweening = true;
                break;
            case UITweenType.uiScale:
                if(isRelated == false)
                {
                    this.transform.localScale = showStartScale;
                }
                    
                tween = this.transform.DOScale(showTargetScale, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                isTweening = true;
                break;
            case UITweenType.uiRectTransfrom:
                if(isRelated == false)
                {
                    GetRectTrandform().sizeDelta = showStartSize;
                }
                    
                tween = GetRectTrandform().DOSizeDelta(showTargetSize, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                isTweening = true;
                break;
            case UITweenType.uiColor:
                if(isSprite == false)
                {
                    if(isRelated == false)
                    {
                        GetImage().color = showStartColor;
                    }
                        
                    tween = GetImage().DOColor(showTargetColor,showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                }
                else
                {
                    if(isRelated == false)
                    {
                        GetSpriteRender().color = showStartColor;
                    }
                        
                    tween = GetSpriteRender().DOColor(showTargetColor, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                }
                
                break;
        }

        // Every case above assigns a tween, so it is null only for a tweenType value outside the
        // enum.
        if(tween != null)
        {
            // Tagging with this component lets the DOKill(false) at the top of the next Show or
            // Hide find and stop this tween, since DOTween kills by target or id.
            tween.SetId(this);
            if(useShowAnmation == true)
            {
                tween.SetEase(showAnimationCurve);
            }
            else
            {
                tween.SetEase(showEase);
            }
        }

    }
    /// <summary>
    /// Mirror of Show using the hide fields. In absolute mode it first snaps to the show target
    /// values, not the current ones, so a Hide issued mid-Show jumps to the fully shown state
    /// before animating toward the hide value.
    /// </summary>
    public void Hide()
    {
        isShow = false;
        isHide = true;
        this.DOKill(false);
        DOVirtual.DelayedCall(hideDelayTime, delegate () {
            SendMessage("YILIUIHide", SendMessageOptions.DontRequireReceiver);
        }, ignoreTimeScale);
        Tweener tween = null;
        switch(tweenType)
        {
            case UITweenType.uiPosition:
                if(isTransfromPosition == false)
                {
                    if(isRelated == false)
                    {
                        GetRectTrandform().anchoredPosition3D = showTargetPosition;
                    }
                    // With isRelated the hide value is an offset: hidePosition (0,-200,0) moves
                    // the element 200 units down from wherever it stands.
                    tween = GetRectTrandform().DOAnchorPos3D(hidePosition, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                }
                else
                {
                    if(isRelated == false)
                    {
                        this.transform.localPosition = showTargetPosition;
                    }
                    tween = this.transform.DOLocalMove(hidePosition, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                }               
                break;
            case UITweenType.uiRotate:
                if(isRelated == false)
                {
                    this.transform.localEulerAngles = showTargetAngle;
                }
                    
                tween = this.transform.DOLocalRotate(hideAngle, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                isTweening = true;
                break;
            case UITweenType.uiScale:
                if(isRelated == false)
                {
                    this.transform.localScale = showTargetScale;
                }
                    
                tween = this.transform.DOScale(hideScale, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                isTweening = true;
                break;
            case UITweenType.uiRectTransfrom:
                if(isRelated == false)
                {
                    GetRectTrandform().sizeDelta = showTargetSize;
                }
                    
                tween = GetRectTrandform().DOSizeDelta(hideSize, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                isTweening = true;
                break;
            case UITweenType.uiColor:
                if(isSprite == false)
                {
                    if(isRelated == false)
                    {
                        GetImage().color = showTargetColor;
                    }
                        
                    tween = GetImage().DOColor(hideColor, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                }
                else
                {
                    if(isRelated == false)
                    {
                        GetSpriteRender().color = showTargetColor;
                    }
                        
                    tween = GetSpriteRender().DOColor(hideColor, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                }
                break;

        }
        // Tagged and eased the same way as in Show, so a following Show can kill it.
        if(tween != null)
        {
            tween.SetId(this);
            if(useHideAnmation == true)
            {
                tween.SetEase(hideAnimationgCurve);
            }
            else
            {
                tween.SetEase(hideEase);
            }
        }

    }

    /// <summary>
    /// 直接设置动画表现到开始的效果
    /// </summary>
    public void SetShow()
    {
        // Unlike Show, this leaves isShow and isHide untouched and kills by the animated object
        // rather than by this component; killing without completion skips OnComplete, so TweenOver
        // and OnOver do not run and isTweening is cleared by hand.
        switch(tweenType)
        {
            case UITweenType.uiPosition:
                // Killing by transform also stops tweens other components started on it, such as a
                // second UITween scaling the object while this one moves it.
                this.transform.DOKill(false);
                if(isTransfromPosition == false)
                {
                    GetRectTrandform().anchoredPosition3D = showStartPosition;
                }
                else
                {
                    this.transform.localPosition = showStartPosition;
                }
                isTweening = false;
                break;
            case UITweenType.uiRotate:
                this.transform.DOKill(false);
                this.transform.localEulerAngles = showStartAngle;
                isTweening = false;
                break;
            case UITweenType.uiScale:
                this.transform.DOKill(false);
                this.transform.localScale = showStartScale;
                isTweening = false;
                break;
            case UITweenType.uiRectTransfrom:
                GetRectTrandform().DOKill(false);
                GetRectTrandform().sizeDelta = showStartSize;
                isTweening = false;
                break;
            case UITweenType.uiColor:
                if(isSprite == false)
                {
                    GetImage().DOKill(false);
                    GetImage().color = showStartColor;
                    isTweening = false;
                }
                else
                {
                    GetSpriteRender().DOKill(false);
                    GetSpriteRender().color = showStartColor;
                    isTweening = false;
                }
                
                break;


        }
    }
    /// <summary>
    /// 直接设置动画表现到参考的效果
    /// </summary>
    public void SetTarget()
    {
        // Marks the state as shown like a finished Show, so ShowAllThisName on this instance then
        // does nothing.
        isShow = true;
        isHide = false;
        switch(tweenType)
        {
            case UITweenType.uiPosition:
                this.transform.DOKill(false);
                if(isTransfromPosition == false)
                {
                    GetRectTrandform().anchoredPosition3D = showTargetPosition;
                }
                else
                {
                    this.transform.localPosition = showTargetPosition;
                }
                isTweening = false;
                break;
            case UITweenType.uiRotate:
                this.transform.DOKill(false);
                this.transform.localEulerAngles = showTargetAngle;
                isTweening = false;
                break;
            case UITweenType.uiScale:
                this.transform.DOKill(false);
                this.transform.localScale = showTargetScale;
                isTweening = false;
                break;
            case UITweenType.uiRectTransfrom:
                GetRectTrandform().DOKill(false);
                GetRectTrandform().sizeDelta = showTargetSize;
                isTweening = false;
                break;
            case UITweenType.uiColor:
                if(isSprite == false)
                {
                    GetImage().DOKill(false);
                    GetImage().color = showTargetColor;
                    isTweening = false;
                }
                else
                {
                    GetSpriteRender().DOKill(false);
                    GetSpriteRender().color = showTargetColor;
                    isTweening = false;
                }
                break;

        }
    }
    /// <summary>
    /// 直接设置动画表现到隐藏的效果
    /// </summary>
    public void SetHide()
    {
        // Marks the state as hidden, so HideAllThisName on this instance does nothing until Show
        // or SetTarget clears the flag.
        isShow = false;
        isHide = true;
        switch(tweenType)
        {
            case UITweenType.uiPosition:
                this.transform.DOKill(false);
                if(isTransfromPosition == false)
                {
                    GetRectTrandform().anchoredPosition3D = hidePosition;
                }
                else
                {
                    this.transform.localPosition = hidePosition;
                }
                isTweening = false;
                break;
            case UITweenType.uiRotate:
                this.transform.DOKill(false);
                this.transform.localEulerAngles = hideAngle;
                isTweening = false;
                break;
            case UITweenType.uiScale:
                this.transform.DOKill(false);
                this.transform.localScale = hideScale;
                isTweening = false;
                break;
            case UITweenType.uiRectTransfrom:
                GetRectTrandform().DOKill(false);
                GetRectTrandform().sizeDelta = hideSize;
                isTweening = false;
                break;
            case UITweenType.uiColor:
                if(isSprite == false)
                {
                    GetImage().DOKill(false);
                    GetImage().color = hideColor;
                    isTweening = false;
                }
                else
                {
                    GetSpriteRender().DOKill(false);
                    GetSpriteRender().color = hideColor;
                    isTweening = false;
                }
                break;
        }
    }
    /// <summary>
    /// 方便UI EVENT调用
    /// </summary>
    public void ShowUIByName()
    {
        // Affects every active component sharing tweenName, including this one, not just this
        // instance.
        UITween.ShowTween(tweenName);
    }
    /// <summary>
    /// 方便UI EVENT调用
    /// </summary>
    public void HideUIByName()
    {
        UITween.HideTween(tweenName);
    }

    /// <summary>
    /// Runs once after the tween and all its loops finish; a killed tween never reaches it, so a
    /// Show interrupted by a Hide reports only the Hide's completion.
    /// </summary>
    private void TweenOver()
    {
        isTweening = false;

        if(OnOver != null)
            OnOver.Invoke();

        // The Show or Hide that started this tween set isShow and isHide opposite each other, so
        // after a Show only the first branch can match and after a Hide only the second.
        if(useTweenOverCall == true)
        {
            if(isShow == true &&  ShowOverNextIDToPlayer !=string.Empty)
            {
                // A delay of exactly 0 starts the next group straight away inside this callback;
                // any other value schedules it in the same time-scale mode as the tweens.
                if(ShowOverNextIDToPlayerDelay != 0.0f)
                {
                    DOVirtual.DelayedCall(ShowOverNextIDToPlayerDelay, ShowOverPlayNextTween, ignoreTimeScale);
                }
                else
                {
                    ShowOverPlayNextTween();
                }
            }
            if(isHide == true && HideOverNextIDToPlayer != string.Empty)
            {
                if(HideOverNextIDToPlayerDelay != 0.0f)
                {
                    DOVirtual.DelayedCall(HideOverNextIDToPlayerDelay, HideOverPlayNextTween, ignoreTimeScale);
                }
                else
                {
                    HideOverPlayNextTween();
                }
            }
        }
    }

    /// <summary>
    /// Runs ShowTween or HideTween for every active component named ShowOverNextIDToPlayer; if that
    /// name is this component's own and showOverIsUseShow is true, each finished Show starts
    /// another, so the group keeps replaying.
    /// </summary>
    private void ShowOverPlayNextTween()
    {
        if(showOverIsUseShow == true)
        {
            ShowTween(ShowOverNextIDToPlayer);
        }
        else
        {
            HideTween(ShowOverNextIDToPlayer);
        }
    }
    private void HideOverPlayNextTween()
    {
        if(HideOverIsUseShow == true)
        {
            ShowTween(HideOverNextIDToPlayer);
        }
        else
        {
            HideTween(HideOverNextIDToPlayer);
        }
    }
    #endregion
    //--------------------静态方法---------------------//
    #region StaticRegion
    static public void ShowTween(string tweenId)
    {
        // FindObjectsOfType scans the loaded scenes on every call and skips components on inactive
        // GameObjects, so an inactive panel is not reached this way; names match by exact,
        // case-sensitive comparison.
        UITween[] tweens = FindObjectsOfType<UITween>();
        for(int i = 0; i < tweens.Length; i++)
        {
            if(tweens[i].tweenName == tweenId)
            {
                tweens[i].Show();
            }
        }
    }
    static public void HideTween(string tweenId)
    {
        UITween[] tweens = FindObjectsOfType<UITween>();
        for(int i = 0; i < tweens.Length; i++)
        {
            if(tweens[i].tweenName == tweenId)
            {
                tweens[i].Hide();
            }
        }
    }
    /// <summary>
    /// Returns true at the first match that is still animating, false when none is or no component
    /// has that name.
    /// </summary>
    static public bool GetIsTweening(string tweenId)
    {
        UITween[] tweens = FindObjectsOfType<UITween>();
        for(int i = 0; i < tweens.Length; i++)
        {
            if(tweens[i].tweenName == tweenId)
            {
                if(tweens[i].isTweening == true)
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// 直接设置动画表现到开始的效果
    /// </summary>
    static public void SetTweenShow(string tweenId)
    {
        UITween[] tweens = FindObjectsOfType<UITween>();
        for(int i = 0; i < tweens.Length; i++)
        {
            if(tweens[i].tweenName == tweenId)
            {
                tweens[i].SetShow();
            }
        }
    }
    /// <summary>
    /// 直接设置动画表现到参考的效果
    /// </summary>
    static public void SetTweenTarget(string tweenId)
    {
        UITween[] tweens = FindObjectsOfType<UITween>();
        for(int i = 0; i < tweens.Length; i++)
        {
            if(tweens[i].tweenName == tweenId)
            {
                tweens[i].SetTarget();
            }
        }
    }
    /// <summary>
    /// 直接设置动画表现到隐藏的效果
    /// </summary>
    static public void SetTweenHide(string tweenId)
    {
        UITween[] tweens = FindObjectsOfType<UITween>();
        for(int i = 0; i < tweens.Length; i++)
        {
            if(tweens[i].tweenName == tweenId)
            {
                tweens[i].SetHide();
            }
        }
    }

    #endregion


}
