/*
 * Holds a source and target point plus the route between them, and draws that route as pooled
 * items in world space and on a minimap. CaculatePath(TrafficCrossPath, bool) installs an
 * intersection chain. CaculatePath(bool) then has that chain compute its segments from this
 * object's points and options, and FreshPathNavigation redraws. Each drawing target is used only
 * when its NavigationOption flag is set and its parent or map and straight prefab exist; otherwise
 * its items are clamped to zero. The two item holder classes pair prefab settings with pools, and
 * their copy constructors take the settings but start with empty pools.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine.UI;

[System.Serializable]
public class TrafficWorldNavigationItems {
    public Transform itemParent;
    public GameObject straightItemPrefab;
    public GameObject dotItemPrefab;
    /// <summary>
    /// Spacing unit handed to the drawing helper when laying items along the route.
    /// </summary>
    public float itemUnit = 10f;

    /// <summary>
    /// Pools kept between redraws and passed by ref so the drawing helper can grow or shrink them.
    /// </summary>
    public List<GameObject> straightItems = new List<GameObject>();
    public List<GameObject> dotItems = new List<GameObject>();
    public TrafficWorldNavigationItems() {

    }
    /// <summary>
    /// Copies settings only; the item lists come from the field initializers and start empty.
    /// </summary>
    public TrafficWorldNavigationItems(TrafficWorldNavigationItems prefab) {
        this.itemUnit = prefab.itemUnit;
        this.itemParent = prefab.itemParent;
        this.straightItemPrefab = prefab.straightItemPrefab;
        this.dotItemPrefab = prefab.dotItemPrefab;
    }
}

[System.Serializable]
public class TrafficMapNavigationItems {
    public MiniMap map;
    public Image straightItemPrefab;
    public Image dotItemPrefab;
    public float itemUnit = 10f;

    public List<Image> straightItems = new List<Image>();
    public List<Image> dotItems = new List<Image>();
    public TrafficMapNavigationItems() {

    }
    /// <summary>
    /// Copies settings only; the image pools start empty.
    /// </summary>
    public TrafficMapNavigationItems(TrafficMapNavigationItems prefab) {
        this.itemUnit = prefab.itemUnit;
        this.map = prefab.map;
        this.straightItemPrefab = prefab.straightItemPrefab;
        this.dotItemPrefab = prefab.dotItemPrefab;
    }

}

[System.Serializable]
public class TrafficNavigationPath {


    public NavigationOption navigationOption;
    public TrafficWorldNavigationItems worldNavigation;
    public TrafficMapNavigationItems mapNavigation;

    //起始点
    public TrafficNavigationPoint sourcePoint;
    //目标点
    public TrafficNavigationPoint targetPoint;
    //是否支持逆行
    public bool supportInverse;
    //是否前向
    public bool useForwardDirection = false;

    /// <summary>
    /// Read by TrafficCrossPath.CaculatePath to decide whether world points are culled.
    /// </summary>
    public bool cullInversePointFlag = true;

    /// <summary>
    /// Starts as an empty chain so FreshPathNavigation has world points to read before any route is
    /// installed.
    /// </summary>
    public TrafficCrossPath crossPath = new TrafficCrossPath();
    //缓存数据信息
    //可能匹配到路线的数量
    public int matchPathCount = 5;
    public List<TrafficCrossPath> matchPaths = new List<TrafficCrossPath>();

    /// <summary>
    /// Only the transforms are stored. The nearest cross, road and control point fields stay null
    /// until set, and route calculation dereferences them.
    /// </summary>
    public TrafficNavigationPath(Transform sourceTransform, Transform targetTransform) {
        sourcePoint = new TrafficNavigationPoint(sourceTransform);
        targetPoint = new TrafficNavigationPoint(targetTransform);
    }

    /// <summary>
    /// True when either endpoint has no cross or has changed cross since its last FreshInfo.
    /// </summary>
    public bool CheckNavigationCrossChange() {
        return this.sourcePoint.CheckNavigationCrossChange() || this.targetPoint.CheckNavigationCrossChange();
    }
    /// <summary>
    /// True when either endpoint has no road or has changed road since its last FreshInfo.
    /// </summary>
    public bool CheckNavigationRoadChange() {
        return this.sourcePoint.CheckNavigationRoadChange() || this.targetPoint.CheckNavigationRoadChange();
    }
    /// <summary>
    /// True when the installed chain's ends no longer match the points' nearest crosses. An empty
    /// chain never counts as an error.
    /// </summary>
    public bool CheckPointCrossError() {
        bool returnValue = false;

        if (this.crossPath.path.Count > 0) {
            if(sourcePoint.nearstCross != this.crossPath.path[0]
                || targetPoint.nearstCross != this.crossPath.path[this.crossPath.path.Count - 1]) {
                returnValue = true;
            }
        }
        return returnValue;
    }
    public void CaculatePath(TrafficCrossPath targetCrossPath,bool caculateRoad=false) {

        // A null argument is replaced by an empty chain, so crossPath is never null after this
        // call.
        this.crossPath = targetCrossPath ?? new TrafficCrossPath();
        if (targetCrossPath == null || targetCrossPath.path.Count == 0) {
            Debug.LogError("Empty Cross Path");
            return;
        }
        // When computing here, roadPathChanged is always true, so the trimming and middle-segment
        // rebuild both run.
        if (caculateRoad) {
            CaculatePath(true);
        }
    }

    public void CaculatePath(bool roadPathChanged = false) {
        // Segments must be computed before drawing, because drawing reads
        // crossPath.worldPathPoints.
        crossPath.CaculatePath(this, roadPathChanged);
        FreshPathNavigation();
    }

    public void FreshPathNavigation() {
        //到时候应该还会设置绘制型路线方式；就是一段一条绘制的路线，要给予选择
        //因为如果是固定了长度的路线、会有比较强的视觉感受
        if (((navigationOption & NavigationOption.World) != 0) && worldNavigation.itemParent != null && worldNavigation.straightItemPrefab != null) {
            // The final true selects straight items and false selects dot items.
            TrafficNavigation.DrawNavigiationPathItems(crossPath.worldPathPoints, worldNavigation.itemParent, ref worldNavigation.straightItems, worldNavigation.straightItemPrefab,
                worldNavigation.itemUnit, true);
            //存在点的预设的话、需要更改（比如车辆场景的导航点的反选方式是点选且不用缩放，需要不同的预设）
            if (worldNavigation.dotItemPrefab != null) {
                TrafficNavigation.DrawNavigiationPathItems(crossPath.worldPathPoints, worldNavigation.itemParent, ref worldNavigation.dotItems,
                    worldNavigation.dotItemPrefab, worldNavigation.itemUnit, false);
            }
            else {
                // A count of zero leaves none of the existing dot items shown.
                TrafficNavigation.ClampNavigiationPathWorldItems(0, ref worldNavigation.dotItems, false, false);
            }
        }
        else {
            //如果不存在世界空间对象应该范型路径或点对象
            TrafficNavigation.ClampNavigiationPathWorldItems(0, ref worldNavigation.straightItems, true, false);
            TrafficNavigation.ClampNavigiationPathWorldItems(0, ref worldNavigation.dotItems, false, false);
        }

        //范型路径不允许比数字大（如果业务上需要比数字大的话、再行考虑）
        if (((navigationOption & NavigationOption.Map) != 0) && mapNavigation.map != null && mapNavigation.straightItemPrefab != null) {
            // The same world points feed the minimap, with the map supplying the placement.
            TrafficNavigation.DrawNavigiationPathItems(crossPath.worldPathPoints, mapNavigation.map, ref mapNavigation.straightItems, mapNavigation.straightItemPrefab.gameObject,
               mapNavigation.itemUnit, true);
            //存在点的预设的话、需要更改
            if (mapNavigation.dotItemPrefab != null) {
                TrafficNavigation.DrawNavigiationPathItems(crossPath.worldPathPoints, mapNavigation.map, ref mapNavigation.dotItems,
                   mapNavigation.dotItemPrefab.gameObject, mapNavigation.itemUnit, false);
            }
            else {
                TrafficNavigation.ClampNavigiationPathItems(0, ref mapNavigation.dotItems, false, false);
            }
        }
        else {
            //如果不存在世界空间对象应该范型路径或点对象
            TrafficNavigation.ClampNavigiationPathItems(0, ref mapNavigation.straightItems, true, false);
            TrafficNavigation.ClampNavigiationPathItems(0, ref mapNavigation.dotItems, false, false);
        }
       

    }

    /// <summary>
    /// Hides all four pools with a count of zero, whatever the navigation options are.
    /// </summary>
    public void ClearNavigationPath() {
        int showCount = 0;
        //世界空间路径
        TrafficNavigation.ClampNavigiationPathWorldItems(showCount, ref worldNavigation.straightItems, true, false);
        TrafficNavigation.ClampNavigiationPathWorldItems(showCount, ref worldNavigation.dotItems, false, false);
        //地图路径
        TrafficNavigation.ClampNavigiationPathItems(showCount, ref mapNavigation.straightItems, true, false);
        TrafficNavigation.ClampNavigiationPathItems(showCount, ref mapNavigation.dotItems, false, false);
    }
    //判断是否存在空点
    public bool IsNullPoint() {
        // True when either endpoint has lost its transform.
        return sourcePoint.point == null || targetPoint.point == null;
    }

}
