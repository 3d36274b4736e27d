/*
 * Show and Hide switch the panel and keep isShow in step with it. Awake stores the object in the
 * static instance so other code can reach it.
 */
using UnityEngine;

/// <summary>
/// 车库里的关卡和地图面板: 返回键在面板打开时先关闭面板
/// </summary>
public class LevelAndScenePanelControl : MonoBehaviour
{
    public static LevelAndScenePanelControl instance;

    public GameObject panel;
    public bool isShow;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        isShow = true;
        panel.SetActive(true);
    }

    public void Hide()
    {
        isShow = false;
        panel.SetActive(false);
    }
}
