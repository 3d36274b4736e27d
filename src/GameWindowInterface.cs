/*
 * Manages game windows as lazily created singletons. WindowInfo maps each GameWindow to a prefab
 * under Resources/Window, and Instance caches live windows by name. OpenWindow closes the current
 * window and remembers a predecessor in lastWindow. CloseWindow hands LastWindow back to that
 * predecessor. A window is hidden either by deactivating its object or by scaling it to zero,
 * depending on isHide.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 游戏窗口统一接口
/// </summary>
public class GameWindowInterface : MonoBehaviour {

    /// <summary>
    /// LastWindow is the window currently treated as on top, or None.
    /// </summary>
    static GameWindow LastWindow = GameWindow.None;

    public static bool isInit = false;

    /// <summary>
    /// Keys are the enum names, because both RegiseWindow and GameWindowInfo use
    /// GameWindow.ToString.
    /// </summary>
    public static Dictionary<string, GameWindowInterface> Instance = new Dictionary<string, GameWindowInterface>();

    public static Dictionary<GameWindow, GameWindowInfo> WindowInfo = new Dictionary<GameWindow, GameWindowInfo>();

    static List<GameWindowInterface> allWindow = new List<GameWindowInterface>();

  

    /// <summary>
    /// Order of opening, with the most recent at the end. AddList moves a reopened window to the
    /// end.
    /// </summary>
    public static List<GameWindowInterface> openList = new List<GameWindowInterface>();

    public GameWindow windowType;
    public GameWindow lastWindow;

    /// <summary>
    /// 数据是否存在 如果存在就直接绑定 否则自动创建
    /// </summary>
    public bool isInitLive;
    public bool isActivate;

    /// <summary>
    /// 关闭此窗口触发的事件
    /// </summary>
   public Action CloseEvent;

    /// <summary>
    /// 打开此窗口触发的事件
    /// </summary>
   public Action OpenEvent;

    /// <summary>
    /// 隐藏 还是 off
    /// </summary>
    public bool isHide = false;

    /// <summary>
    /// 初始化场景所有窗口资讯
    /// </summary>
    public static void InitializeWindowData()
    {
        // Dictionary.Add throws on a repeated key, so this must run once; every public entry point
        // guards it with isInit.
        WindowInfo.Add(GameWindow.Shop, new GameWindowInfo(GameWindow.Shop.ToString(), "ShopWindow", false));
        WindowInfo.Add(GameWindow.DailyBonus, new GameWindowInfo(GameWindow.DailyBonus.ToString(), "DailyBonusWindow", false));

        WindowInfo.Add(GameWindow.LevelSelect, new GameWindowInfo(GameWindow.LevelSelect.ToString(), "LevelWindow", false));

        WindowInfo.Add(GameWindow.Setting, new GameWindowInfo(GameWindow.Setting.ToString(), "SettingWindow", false));

        isInit = true;

    }


    public static GameWindow nowWindow
    {
        get { return LastWindow; }
    }

    public static void ChangeLastWindow(GameWindow window)
    {
        LastWindow = window;
    }

    public static GameWindowInterface GetSingle(GameWindowInfo info)
    {
        if (!isInit)
            InitializeWindowData();

        // Unity's null check also catches a destroyed window. These four entries are not
        // DontDestroyOnLoad, so after a scene load they are destroyed and rebuilt here.
        if (Instance.ContainsKey(info.Name) && Instance[info.Name] != null)
            return Instance[info.Name];
        else
        {
            return CreateWindow(info);
        }
    }


    public static void RegiseWindow(GameWindow info, GameWindowInterface wind)
    {
        // Only a stale destroyed entry is cleared. A second live window under the same name makes
        // the Add below throw.
        if (Instance.ContainsKey(info.ToString()) && Instance[info.ToString()] == null)
        {
            Instance.Remove(info.ToString());
            allWindow.Remove(wind);
        }

        Instance.Add(info.ToString(), wind);
        allWindow.Add(wind);

        Debug.Log("注册:" + info);
    }

    public static GameWindowInterface GetWindow(GameWindow wind)
    {
        if (!isInit)
            InitializeWindowData();

        return GetSingle(WindowInfo[wind]);


    }



    static GameWindowInterface CreateWindow(GameWindowInfo info)
    {
        if (Instance.ContainsKey(info.Name))
            Instance.Remove(info.Name);


        // The prefab path is "Window/" plus LoadPath, for example Window/ShopWindow.
        GameObject setobj = Instantiate(Resources.Load<GameObject>("Window/" + info.LoadPath));

        if (info.isDontDestory)
            DontDestroyOnLoad(setobj);

        GameWindowInterface wind = setobj.GetComponent<GameWindowInterface>();

        // A new window starts closed, so the caller's OpenWindow call decides when it appears.
        wind.CloseWindow();
        Instance.Add(info.Name, wind);
        allWindow.Add(wind);
        return wind;
    }

    public static void AddList(GameWindowInterface wind)
    {
        if (!openList.Contains(wind))
        {
            openList.Add(wind);
        }
        else
        {
            openList.Remove(wind);
            openList.Add(wind);
        }
    }

    public static void RemoveList(GameWindowInterface wind)
    {
        openList.Remove(wind);
    }

   public static bool CloseLastWindow()
    {
        Debug.Log("关闭最后窗口" + LastWindow);
        if (LastWindow != GameWindow.None)
        {
            GameWindowInterface wind = CloseWindow(LastWindow);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 开启一个窗口
    /// </summary>
    /// <param name="wind">窗口的枚举</param>
    /// <param name="closeEvent">窗口关闭的回调</param>
    /// <param name="openEvent">当前窗口开启</param>
    /// <returns></returns>
    public static GameWindowInterface OpenWindow(GameWindow wind ,bool bol = false , Action closeEvent = null ,Action openEvent = null)
    {
        if (!isInit)
            InitializeWindowData();

        // Reopening the window already on top skips the close. Otherwise closing it moves
        // LastWindow back to its predecessor first. For example, opening Setting over a Shop that
        // came from None closes Shop and sets Setting.lastWindow to None.
        if(LastWindow != wind)
        CloseLastWindow();

        GameWindowInterface setpan = GetSingle(WindowInfo[wind]);
        //再次打开当前窗口时保留它原来的上一个窗口, 否则它会指向自己
        if (LastWindow != wind)
        setpan.lastWindow = LastWindow;
        // The callbacks are replaced on every call, including when the window is already active.
        setpan.OpenEvent = openEvent;
        setpan.CloseEvent = closeEvent;
        ChangeLastWindow(wind);
        AddList(setpan);

        if (setpan.isActivate)
        {
            // When bol is true, opening a window that is already active acts as a toggle and
            // closes it.
            if (bol)
            {
                CloseWindow(wind);
            }
            return setpan;
        }

        setpan.OpenWindow();

        return setpan;
    }

    static void  CheckCloseWindow(GameWindowInterface mainWindow)
    {
        for(int i = 0; i < allWindow.Count;i++)
        {
            if(allWindow[i] != mainWindow && allWindow[i].isActivate)
            {
                allWindow[i].CloseWindow();
            }

        }
    }




    public static GameWindowInterface CloseWindow(GameWindow wind, Action openEvent = null)
    {
        if (!isInit)
            InitializeWindowData();

        GameWindowInterface setpan = GetSingle(WindowInfo[wind]);

        // LastWindow goes back to this window's predecessor, even if this window was not the one
        // on top.
        ChangeLastWindow(setpan.lastWindow);
       
        setpan.lastWindow = GameWindow.None;

        // The argument named openEvent replaces OpenEvent. CloseEvent stays set and runs in the
        // instance CloseWindow below.
        setpan.OpenEvent = openEvent;
        RemoveList(setpan);



        setpan.CloseWindow();
        return setpan;
    }

    protected void Awake()
    {
        // Windows placed in the scene with isInitLive register themselves, so GetSingle returns
        // them instead of loading a prefab.
        if(isInitLive)
        {
            RegiseWindow(windowType, this);
        }
    }

    public virtual void OpenWindow()
    {
        isActivate = true;

        if (isHide)
            gameObject.SetActive(true);
        else
             transform.localScale = Vector3.one;


        // OpenEvent runs after the window is shown.
        if (OpenEvent != null)
        {

            OpenEvent();
        }
      
    }

    public virtual void CloseWindow()
    {
        // CloseEvent runs before the window is hidden, while it is still visible.
        if (CloseEvent != null)
        {
            CloseEvent();

        }
        isActivate = false;
        if (isHide)
            gameObject.SetActive(false);
        else
            transform.localScale = Vector3.zero;
    }
}
