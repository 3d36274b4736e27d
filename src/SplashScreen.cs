/*
 * Fades logos in over copies of one template Image, one copy per configured sprite, while a
 * coroutine started one second later loads the next scene in the background. The two run in
 * parallel and meet through hasFinishLogo: when the tween sequence completes, its callback sets
 * the flag through ChangeScene. The loader holds scene activation until the load reaches 0.9
 * progress and that flag is true. PlayerPrefs records whether the first-start-up scene has been
 * loaded, so it is chosen only once.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 启动展示.
/// </summary>
public class SplashScreen : MonoBehaviour
{
	//这个数组存放Splash动画相关信息（每个数组顺序动画会依次处理）
	public SplashImage[] splashAnims;
	//需要动画的那一个Image
	public Image splashImage;
	
	//缓存AsyncOperation，用于切换场景时激活
	private AsyncOperation async = null;
	//判断是否结束Logo显示
	public bool hasFinishLogo = false;
	//最后一个动画展示的Image（方便处理）
	private Image lastLogo;
	//是否隐藏Logo（用于协程判断等待结束）
	private bool haveHideLastLogo;

	//---添加预读场景变量---
	//是否Logo动画结束
	private bool showLogoAnimOver;
	//是否读取资源结束
	private bool loadAssetOver;

	//预读场景后进入首场景前的预留时间
	public float additionPreloadSceneDelay = 1.0f;
	//预读场景名字
	public string preloadScene = string.Empty;
	//首次启动场景名字
	public string firstStartUpScene = string.Empty;

	//保存PlayerPrefs相对应的Key
	public string prefsKey_hasStartUpBefore = "hasStartUpBefore";
	//是否已经启动过游戏
	public bool hasStartUpBefore
	{
		get
		{
			// A missing key reads as 0, so a fresh install counts as never started.
			return PlayerPrefs.GetInt(prefsKey_hasStartUpBefore, 0) == 1;
		}

		set
		{
			PlayerPrefs.SetInt(prefsKey_hasStartUpBefore, (value == true) ? 1 : 0);
		}
	}
	
	void Start ()
	{

		TimeManager.scale = 1f;

		//Logo展示方法（回调内容处理切换场景）
		ShowLogo(delegate 
		         { 
			// This only raises the flag; the actual switch happens in LoadScene once loading has
			// also reached its holding point.
			ChangeScene(); 
		});

		//---修改预读场景方式---
		Invoke("Load_Scene",1);

	}
	
	/// <summary>
	/// Logo的Tween动画展示方法.
	/// </summary>
	public void ShowLogo(System.Action _callBack = null)
	{
		//防止hasFinishLogo=true无法等到返回再加载场景
		hasFinishLogo = false;

        // Scale tweens go into their own sequence, so they play alongside the fade sequence
        // instead of lengthening it; several useScale entries scale one after another.
        var _Scale = DOTween.Sequence();
        //所有组（渐显渐隐会依次处理）
        Sequence seq = DOTween.Sequence();
		// Groups are appended in order, so each copy starts fading only after the previous group's
		// fade and hold. For example, two entries with 0.5 show and 0.5 keep make the sequence
		// last 2 seconds.
		for (int c = 0; c < splashAnims.Length; c++)
		{
			//每个动画组
			Sequence _Seq = DOTween.Sequence();
			//复制Image并赋予相应的Sprite
			GameObject goCopy = CopyObj(splashImage.gameObject, splashImage.transform.parent);
			Image img  = goCopy.GetComponent<Image>();
			img.sprite = splashAnims[c].splashSprite;
			//设置为透明
			img.color = Color.clear;

			//tween动画
			Tween doFadeIn = img.DOColor(Color.white, splashAnims[c].showDuration);
            // With useScale, grows the copy to 110% over show plus keep plus hide, for example
            // 0.5 + 0.5 + 0.5 = 1.5 seconds.
            Tween Scale_In = splashAnims[c].useScale ? goCopy.transform.DOScale(goCopy.transform.localScale * 1.1f, splashAnims[c].showDuration + splashAnims[c].keepDuration + splashAnims[c].hideDuration) : null;

            //组合动画
            _Seq.Append(doFadeIn);
            _Seq.AppendInterval(splashAnims[c].keepDuration);

            if (splashAnims[c].useScale)
            {
                _Scale.Append(Scale_In);
            }
            seq.Append(_Seq);
		}
		
		//开始播放动画
		seq.PlayForward();
        _Scale.PlayForward();
		//动画组结束相应处理（回调等）
		seq.OnComplete(delegate {
			if (_callBack != null)
			{
				_callBack();
			}
		});
	}

	/// <summary>
	/// 隐藏展示完成的Logo.
	/// </summary>
	public void HideLastLogo(System.Action _callBack = null)
	{
		// The flag makes repeat calls do nothing, so the hide tween and its callback run at most
		// once; the tween uses the last entry's hideDuration.
		if (!haveHideLastLogo)
		{
			haveHideLastLogo = true;
			
			Tweener hideLogo = lastLogo.DOColor(Color.clear, splashAnims[splashAnims.Length - 1].hideDuration);
			
			//展示完成的回调处理
			hideLogo.OnComplete(delegate {
				if (_callBack != null)
				{
					_callBack();
				}
			});
		}
	}
	
	public void Load_Scene()
	{
		// Called through Invoke one second after Start, so loading begins after the logos have
		// started.
		StartCoroutine(LoadScene());
	}
	/// <summary>
	/// 场景加载协程.
	/// </summary>
	/// <returns>The scene.</returns>
	IEnumerator LoadScene()
	{
		//添加预载场景
		var sceneAsync = string.IsNullOrEmpty(preloadScene) ? null : Application.LoadLevelAdditiveAsync(preloadScene);
		if (sceneAsync != null)
		{
			// Progress is polled once per second against 0.8, so the wait can overshoot by up to a
			// second before additionPreloadSceneDelay is added.
			while (sceneAsync.progress < 0.8f) 
			{ 
				yield return new WaitForSeconds(1f); 
			}

			//预载场景后进入首场景前的预留时间
			yield return new WaitForSeconds(additionPreloadSceneDelay);
		}
		
		//首次启动选择
		if (!string.IsNullOrEmpty(firstStartUpScene) && !hasStartUpBefore)
		{
			//首次启动场景
			async = Application.LoadLevelAsync(firstStartUpScene);
			//不是第一次启动游戏
			hasStartUpBefore = true;
		}
		else
		{
			//默认首场景
			async = Application.LoadLevelAsync(1);
		}
		//读取完毕后返回，系统不会进行场景切换
		async.allowSceneActivation = false;

		//此处不要使用async.isDone，offi说isDone在allowSceneActivation = false时一直返回false
		while (async.progress < 0.9f)
		{
			// While activation is held, Unity stops progress at 0.9, so this is the point where
			// the scene is loaded but not yet shown.
			yield return new WaitForEndOfFrame();
		}

		//等待logo动画展示结束后切换场景
		while (!hasFinishLogo)
		{
		    // If the logos finished first, this passes at once; otherwise activation waits for the
		    // tween callback.
		    yield return new WaitForEndOfFrame();
		}

		//激活，切换场景
		async.allowSceneActivation = true;

		loadAssetOver = true;

		yield return new WaitForEndOfFrame();
	}
	
	/// <summary>
	/// 更改场景.
	/// </summary>
	public void ChangeScene()
	{
		hasFinishLogo = true;
	}
	

	/// <summary>
	/// 复制GameObject
	/// </summary>
	///
	public GameObject CopyObj(GameObject _Prefab, Transform _parent)
	{

		// SetParent keeps the world transform, so local scale and position are copied back from
		// the template. This makes the copy sit where the template does, and SetActive lets the
		// template itself stay inactive.
		GameObject _Object = Instantiate(_Prefab);
		_Object.transform.SetParent(_parent);
		_Object.SetActive(true);
		_Object.transform.localScale = _Prefab.transform.localScale;
		_Object.transform.localPosition = _Prefab.transform.localPosition;
		return _Object;
	}


	//用于存放Splash动画参数
	[System.Serializable]
	public class SplashImage
	{public Sprite splashSprite;
		
		/// <summary>
		/// Each phase is limited to 0.5–3 seconds, so one group's fade plus hold lasts between 1
		/// and 6 seconds.
		/// </summary>
		[Range(0.5f, 3.0f)]
		public float showDuration = 0.5f;
		[Range(0.5f, 3.0f)]
		public float keepDuration = 0.5f;
		[Range(0.5f, 3.0f)]
		public float hideDuration = 0.5f;

        /// <summary>
        /// When true, this logo also gets the 110% scale tween.
        /// </summary>
        public bool useScale;
        }
}
