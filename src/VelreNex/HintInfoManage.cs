/*
 * Runs a pooled on-screen notice system on a canvas that is created the first time it is needed.
 * ShowHint takes a recycled text panel from BackInfo or builds a new one, fills it, and appends it
 * to showhintList so the newest is always last. It then shifts every older panel that is not fixed
 * by the newest panel's height. RecoverInfo takes a panel out of that list, hides it and puts it
 * back in the pool. Fade effects use a similar pool of HintBlackScreen objects, while
 * ShowBlackScreen and HideBlackScreen toggle one dedicated mask. All state is static, and every
 * object is parented under Instance, so the first use of any of it creates the canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 信息提示面板
/// </summary>
namespace VelreNex
{
    public class HintInfoManage : MonoBehaviour
    {

        public static Vector2 InitShowPosition = new Vector2(50, 90);
        /// <summary>
        /// When false, every ShowHint overload returns without showing anything, and the overload
        /// that takes a colour returns null, so callers must check its result.
        /// </summary>
        public static bool isShowHint = true;
        private static HintInfoManage _Instance;
        public static float eachRowMaxLengthWidth = 180;
        /// <summary>
        /// Resources path of the hint font, loaded anew in CreateInfo, so a change only reaches
        /// panels built after it.
        /// </summary>
        public static string HintFontPath = "HintFont";
        /// <summary>
        /// Pool of idle fade screens; a screen taken by GetBlackScreen stays out of this list until
        /// it is handed back through RecoverBlackScreen.
        /// </summary>
        private static List<HintBlackScreen> _blackScreen = new List<HintBlackScreen>();
        public static void RecoverBlackScreen(HintBlackScreen bs)
        {
            _blackScreen.Add(bs);
        }
        /// <summary>
        /// Takes the first pooled screen and builds one first when the pool is empty, so it never
        /// returns null; with two screens pooled, the first is removed and one stays.
        /// </summary>
        private static HintBlackScreen GetBlackScreen()
        {
            if (_blackScreen.Count == 0)
            {
                _blackScreen.Add(InitCreateBlackScreen());
            }
            HintBlackScreen bs = _blackScreen[0];
            _blackScreen.Remove(bs);
            return bs;
        }
        /// <summary>
        /// Counts every fade screen built, named or not, and numbers the generated names; if the
        /// named mask is built first it takes 0, and the first pooled screen is numbered 1.
        /// </summary>
        private static int blackScreenNumber = 0;
        /// <summary>
        /// Works on the single blackScreen mask, which is kept apart from the pool and built on the
        /// first call; a second call while it is active only logs an error and does not pass
        /// blackevent on.
        /// </summary>
        public static void ShowBlackScreen(System.Action blackevent = null)
        {
            if (blackScreen == null)
            {
                blackScreen = InitCreateBlackScreen("黑幕遮罩");
            }
            if (blackScreen.isActivate)
            {
                Debug.LogError("黑屏已经显示!");
                return;
            }
            blackScreen.ShowBlack(blackevent);
        }
        /// <summary>
        /// Needs an earlier ShowBlackScreen; when no mask exists yet, or the mask is not active, it
        /// only logs an error.
        /// </summary>
        public static void HideBlackScreen()
        {
            if (blackScreen == null || !blackScreen.isActivate)
            {
                Debug.LogError("还没有显示的黑屏!");
                return;
            }
            blackScreen.HideBlack();
        }
        /// <summary>
        /// Each fade overload draws its own screen from the pool, so overlapping effects use
        /// separate objects; the times are passed straight to PlayBlack.
        /// </summary>
        public static void PlayBlackEffect(float time = 1, float fadetime = 0.5f)
        {
            GetBlackScreen().PlayBlack(time, fadetime);
        }
        public static void PlayBlackEffect(System.Action blackevent, System.Action blackeventLate, float time = 1, float fadetime = 0.5f)
        {
            GetBlackScreen().PlayBlack(blackevent, blackeventLate, time, fadetime);
        }
        public static void PlayBlackEffect(System.Action blackevent, bool bol = false, float time = 1, float fadetime = 0.5f)
        {
            GetBlackScreen().PlayBlack(blackevent, bol, time, fadetime);
        }
        private static bool blackInit = false;
        /// <summary>
        /// Builds a fade screen as an Image under the canvas; anchors at 0 and 1 with a zero size
        /// delta stretch it over the whole canvas.
        /// </summary>
        private static HintBlackScreen InitCreateBlackScreen(string sname="")
        {
            if (sname == string.Empty)
            {
                sname = "黑屏特效_" + blackScreenNumber;
            }
            GameObject gameblack = new GameObject(sname);
            blackScreenNumber++;
            gameblack.transform.SetParent(Instance.transform);
            HintBlackScreen hbs = gameblack.AddComponent<HintBlackScreen>();
            gameblack.transform.localScale = Vector3.one;
            Image blackimg = gameblack.AddComponent<Image>();
            RectTransform rect = gameblack.GetComponent<RectTransform>();
            rect.anchorMax = Vector2.one;
            rect.anchorMin = Vector2.zero;
            rect.anchoredPosition = Vector2.zero;
            rect.sizeDelta = Vector2.zero;
            hbs.InitData(blackimg);
            // Index 0 places it before its siblings, so hint panels added later are drawn over it.
            rect.SetSiblingIndex(0);//第一个位置显示
            DontDestroyOnLoad(gameblack);
            blackInit = true;//初始化
            return hbs;
        }
        /// <summary>
		/// 这个方法会将内容以  5s 的范围放到显示
		/// </summary>
		/// <param name="info"></param>
        public static void ShowHint(string info)
        {
            if (!isShowHint)
            {
                return;
            }
            ShowHint(info, Color.white, 5);
        }
        /// <summary>
        /// 这个方法会将内容以是定义的时间 显示
        /// </summary>
        /// <param name="info"></param>
        /// <param name="time"></param>
        public static void ShowHint(string info, float time)
        {
            if (!isShowHint)
            {
                return;
            }
            ShowHint(info, Color.white, time);
        }
        private static List<HintInfo> showhintList = new List<HintInfo>();

        /// <summary>
        /// 这个方法将显示信息面板
        /// </summary>
        /// <param name="info">显示信息</param>
        /// <param name="color">字体颜色</param>
        /// <param name="time">显示时间 默认 5 秒</param>
        public static HintInfo ShowHint(string info, Color color, float time = 5)
        {
            if (!isShowHint)
            {
                return null;
            }
            // Reuses the oldest recycled panel when the pool has one, and otherwise builds a new
            // panel.
            HintInfo selectInfo = null;
            if (BackInfo.Count > 0)
            {
                selectInfo = ExtractInfo();
            }
            else
            {
                selectInfo = CreateInfo();
            }
            selectInfo.InitData(info, color, time, false);
            // Appending keeps the newest panel last, which UpdateHintInfoPosition relies on.
            showhintList.Add(selectInfo);
            UpdateHintInfoPosition();
            return selectInfo;
        }
        private static List<string> historyInfo = new List<string>();

        private static List<HintInfo> BackInfo = new List<HintInfo>();//回收池中的面板    
        private static int HintNum = 0;
        /// <summary>
        /// 创建一个信息面板
        /// </summary>
        /// <returns>The info.</returns>
        private static HintInfo CreateInfo()
        {
            // HintNum only numbers names; a reused panel keeps the name it was built with.
            GameObject gameobject = new GameObject("Hint_［" + HintNum + "]");
            Text text = gameobject.AddComponent<Text>();
            text.font = Resources.Load<Font>(HintFontPath);
            gameobject.transform.SetParent(Instance.transform);
            HintInfo showinfo = gameobject.AddComponent<HintInfo>();
            RectTransform rect = gameobject.GetComponent<RectTransform>();
            // The pivot sits at the top-left corner and both anchors at the canvas's bottom-left
            // corner, so positions are measured from the bottom-left of the screen.
            rect.pivot = new Vector2(0, 1);
            rect.anchorMax = Vector2.zero;//以最左下方作为锚点 ，提示信息显示从做下方显示
            rect.anchorMin = Vector2.zero;
            HintNum++;
            return showinfo;
        }
        /// <summary>
        /// 从回收池中取出一个提示的面板
        /// </summary>
        /// <returns>The info.</returns>
        private static HintInfo ExtractInfo()
        {
            // Only called when BackInfo is not empty, because ShowHint checks that first.
            HintInfo result = BackInfo[0];
            BackInfo.Remove(result);
            return result;
        }
        /// <summary>
        /// 根据正在显示的面板信息，更新位置
        /// </summary>
        public static void UpdateHintInfoPosition()
        {
            // The Count - 1 bound leaves out the newest panel, and each older panel that is not
            // fixed is moved by the newest panel's height. With three panels shown and a newest
            // panel 30 high, the first two each get MovePosition((0,30)). With zero or one panel
            // shown, nothing moves.
            for (int i = 0; i < showhintList.Count - 1; i++)
            {
                //最新的不动,不是固定的需要移动
                if (!showhintList[i].isFixedlocation)
                {
                    showhintList[i].MovePosition(new Vector2(0, showhintList[showhintList.Count - 1].nowInfoSize.y));
                }
            }
        }
        /// <summary>
        /// 清除所有提示面板
        /// </summary>
        public static void CleanHint()
        {
            // Each Clear must take its entry out of showhintList, as RecoverInfo does, because the
            // loop ends only when the list is empty.
            while (showhintList.Count>0)
            {
                showhintList[0].Clear();
            }
        }
        /// <summary>
        /// 回收提示面板，以便重复使用
        /// </summary>
        /// <param name="info">Info.</param>
        public static void RecoverInfo(HintInfo info)
        {
            // The shown text is recorded in historyInfo before the panel goes back to the pool.
            historyInfo.Add(info.showinfo.text);
            showhintList.Remove(info);
            info.gameObject.SetActive(false);
            BackInfo.Add(info);
        }
        private static HintBlackScreen blackScreen;

        /// <summary>
        /// 获取单例.
        /// </summary>
        public static HintInfoManage Instance
        {
            get
            {
                // The first access builds a screen-space overlay canvas with sorting order 99,
                // scaled from an 800 by 480 reference resolution, and keeps it across scene loads.
                if (_Instance == null)
                {
                    GameObject hintParent = new GameObject("信息提示面板");
                    _Instance = hintParent.AddComponent<HintInfoManage>();
                    hintParent.transform.localScale = Vector3.one;
                    Canvas canvas = hintParent.AddComponent<Canvas>();
                    hintParent.AddComponent<GraphicRaycaster>();
                    CanvasScaler canvasScaler = hintParent.AddComponent<CanvasScaler>();
                    canvas.renderMode = RenderMode.ScreenSpaceOverlay;
                    canvas.sortingOrder = 99;
                    canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                    canvasScaler.referenceResolution = new Vector2(800, 480);
                    DontDestroyOnLoad(hintParent);
                }
                return _Instance;
            }
        }
    }
}
