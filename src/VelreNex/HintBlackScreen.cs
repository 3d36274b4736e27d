/*
 * Fades a full-screen Image to black and back on unscaled time. PlayBlack starts a cycle, and
 * Update then raises alpha at 1/fadeTime per second. At full opacity it fires and clears
 * playblackevent, holds for showtime seconds, and fades out. CloseblackAnim then fires
 * playblackEnd_Event and returns the component to HintInfoManage unless isNoRecover is set. Calls
 * made while a cycle is active only lengthen the hold and queue callbacks. ShowBlack keeps the
 * screen black until HideBlack.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace VelreNex
{
		public class HintBlackScreen : MonoBehaviour {

				Image blackimage;
				float showtime;
				float startShowTime = 0.5f;
				float startHideTime = 0.5f;
				float fadeTime = 0.5f;
				public bool isActivate;
				bool isNoRecover;
				bool isDurationBlack;
				public bool isHideing;
				public bool isShowing;
				public float fadePre;
				Color nowcolor;
				float nowtime;
				event Action playblackevent;
				event Action playblackEnd_Event;
				void SetWaitTime(float t)
				{
						showtime = t;
				}
				/// <summary>
				/// Must be called before any PlayBlack overload, since they all dereference
				/// blackimage.
				/// </summary>
				public void InitData(Image image)
				{
						blackimage = image;
						this.gameObject.SetActive(true);
				}
				public bool PlayBlack(float time=1, float fadetime = 0.5f)
				{
						Debug.Log("Play Black -" + Time.time);
						if (isActivate)
						{
								// During an active cycle, the time is added to the hold and false
								// is returned. For example, a 1 s call during a 1 s cycle makes
								// showtime 2, still counted from the moment the screen turned
								// opaque.
								SetWaitTime(showtime += time);
								return false;
						}
						isActivate = true;
						fadePre = 0;
						blackimage.enabled = true;
						blackimage.color = Color.clear;
						nowcolor = Color.black;
						SetWaitTime(time);
						isShowing = true;
						isHideing = false;
						fadeTime = fadetime;
						return true;	
				}
				/// <summary>
				/// Callbacks are queued before the active check, so during a running cycle they
				/// join that cycle.
				/// </summary>
				public bool PlayBlack(Action blackevent = null, Action blakeEndEvent = null, float time = 1, float fadetime = 0.5f)
				{
						Debug.Log("Play Black -" + Time.time);
						if (blakeEndEvent != null)
						{
								playblackEnd_Event += blakeEndEvent;
						}
						if (blackevent != null)
						{
								playblackevent += blackevent;
						}
						if (isActivate)
						{
						
								SetWaitTime(showtime += time);
								return false;
						}
						fadePre = 0;
						isActivate = true;
						blackimage.enabled = true;
						blackimage.color = Color.clear;
						nowcolor = Color.black;
						fadeTime = fadetime;
						SetWaitTime(time);
						isShowing = true;
						isHideing = false;
						return true;
				}
				/// <summary>
				/// blackbol picks the queue: true adds blackevent to the end-of-cycle event, and
				/// false adds it to the fully-black event.
				/// </summary>
				public bool PlayBlack(Action blackevent, bool blackbol=false, float time = 1, float fadetime = 0.5f)
				{
						Debug.Log("Play Black -" + Time.time);
						if (blackbol)
						{
								playblackEnd_Event += blackevent;
						}
						if (!blackbol)
						{
								playblackevent += blackevent;
						}
						if (isActivate)
						{
								Debug.Log("已经启动？-<");
								SetWaitTime(showtime += time);
								return false;
						}
						fadePre = 0;
						fadeTime = fadetime;
						isActivate = true;
						blackimage.enabled = true;
						blackimage.color = Color.clear;
						nowcolor = Color.black;
						SetWaitTime(time);
						isShowing = true;
						isHideing = false;
						return true;
				}

				/// <summary>
				/// Queues only while a cycle is active; otherwise the action is discarded.
				/// </summary>
				public void AddEvent(Action blackevent)
				{
						if (isActivate)
						{
								playblackEnd_Event += blackevent;
						}
				}
				/// <summary>
				/// 播放黑屏，但是需要HideBlack去停止。用于淡出淡入屏幕
				/// </summary>
				/// <param name="blackevent">Blackevent.</param>
				public void ShowBlack(Action blackevent=null)
				{
						// The fade-in runs as usual, but Update's fade-out branch waits while
						// isDurationBlack is true.
						isNoRecover = true;
						isDurationBlack = true;
						PlayBlack (blackevent, false, 1f, 0.5f);
				}
				public void HideBlack()
				{
						isDurationBlack = false;
				}
				/// <summary>
				/// Clearing after the invoke makes each queued callback fire once per cycle.
				/// </summary>
				void RunBlackEvent()
				{
						if (playblackevent != null)
						{
								playblackevent();
								//运行黑屏消息后清除
								playblackevent = null;
						}
				}
				void RunBlackEndEvent()
				{
						if (playblackEnd_Event != null)
						{
								playblackEnd_Event();
								playblackEnd_Event = null;
						}
				}
	
				void CloseblackAnim()
				{ 		
						isActivate = false;
						blackimage.enabled = false;
						RunBlackEndEvent();
						if (!isNoRecover)
						{
								HintInfoManage.RecoverBlackScreen(this);
						}
				}

		void Update()
		{
				if (!isActivate)
				{
						return;
				}
				// nowtime is stamped when the screen reaches full black, so the hold lasts
				// showtime seconds from that moment.
				if (!isShowing && !isHideing && nowtime + showtime < Time.unscaledTime )
				{
						isHideing = true;
				}
				if (isShowing)
				{
						
						// For example, with fadeTime 0.5 at 60 fps, about 0.033 is added per frame
						// and alpha reaches 1 in about 30 frames.
						fadePre += 1f/ fadeTime * Time.unscaledDeltaTime;
						blackimage.color = new Color(blackimage.color.r, blackimage.color.b, blackimage.color.g, fadePre);
						if (fadePre >= 1)
						{
								fadePre = 1;
								nowtime = Time.unscaledTime;
								blackimage.color = Color.black;
								isShowing = false;
								isHideing = false;
								RunBlackEvent();
								nowcolor = Color.clear;

						}
				}
				else if (isHideing&&!isDurationBlack)
				{
						
						// Same rate in reverse; reaching 0 ends the cycle through CloseblackAnim.
						fadePre -= 1f / fadeTime * Time.unscaledDeltaTime;
						blackimage.color = new Color(blackimage.color.r, blackimage.color.b, blackimage.color.g, fadePre);
						if (fadePre <= 0)
						{
								fadePre = 0;
								CloseblackAnim();

						}

				}
		}
	}
}
