using UnityEngine;

/// <summary>
/// 车道信息点，NPC车辆沿它行驶，TrafficPathAdapter由它生成道路
/// </summary>
public class TrafficInfoPoint : MonoBehaviour
{
    //是否为车道中的点（否则是车道在路口处的终点）
    public bool isIn;
    //路口处连通的其他车道的点
    public TrafficInfoPoint[] connnetPoints = new TrafficInfoPoint[0];
    //车道上的下一个点
    public TrafficInfoPoint nextTrafficPoint;
}
