/*
 * Marks a special road area as a set of box colliders, with optional renderers that show the area
 * while editing. CheckInArea asks TrafficNavigation.CheckInRange about each collider in list order
 * and stops at the first hit, so an empty list always gives false. The context menu fills both
 * lists from this object and its children. The toggles then switch the renderers and, outside play
 * mode or when hiding, the colliders too. Start hides them all.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 区域数据类
/// 列表 覆盖多个BoxCollider 用于在特殊区内设置红绿灯
/// </summary>
public class TrafficNavigationSpecialAreaRange : MonoBehaviour
{
    [SerializeField]
    public List<BoxCollider> areaRangeList = new List<BoxCollider>();
    [SerializeField]
    public List<Renderer> renderList = new List<Renderer>();

    protected virtual void Start()
    {
        ToggleGizmoItems(false);
    }
    /// <summary>
    /// 车辆坐标是否在区域内
    /// </summary>
    /// <param name="position"></param>
    /// <param name="ignoreUp"></param>
    /// <returns></returns>
    public bool CheckInArea(Vector3 position, bool ignoreUp)
    {
        bool res = false;
        for (int i = 0; i < areaRangeList.Count; i++)
        {
            res = TrafficNavigation.CheckInRange(areaRangeList[i], position, ignoreUp);
            if (res)
            {
                break;
            }
        }
        return res;
    }
    /// <summary>
    /// 编辑器获取区域碰撞体列表
    /// </summary>
    [ContextMenu("GetAreaRangeList")]
    public void GetAreaRangeList()
    {
        areaRangeList.Clear();
        areaRangeList.AddRange(gameObject.GetComponentsInChildren<BoxCollider>());

        renderList.Clear();
        renderList.AddRange(gameObject.GetComponentsInChildren<Renderer>());
    }
    /// <summary>
    /// 切换调试模型显示
    /// </summary>
    [ContextMenu("ToggleGizmoItems")]
    protected void ToggleGizmoItems()
    {
        bool flag = false;
        // The current state comes from the first renderer, then the first collider, and defaults
        // to false, so with both lists empty the call shows everything.
        if (renderList.Count > 0 && renderList[0] != null)
        {
            flag = renderList[0].enabled;
        }
        else if (areaRangeList.Count > 0 && areaRangeList[0] != null)
        {
            flag = areaRangeList[0].enabled;
        }
        ToggleGizmoItems(!flag);
    }
    /// <summary>
    /// 切换调试模型显示
    /// </summary>
    protected void ToggleGizmoItems(bool flag)
    {
        for (int i = 0; i < renderList.Count; i++)
        {
            renderList[i].enabled = flag;
        }
        // 运行下不显示物体 防止冲突
        if (!Application.isPlaying || !flag)
        {
            // 碰撞体开启则产生碰撞
            for (int j = 0; j < areaRangeList.Count; j++)
            {
                areaRangeList[j].enabled = flag;
            }
        }
    }

}
