/// <summary>
/// 导航点查找路口的范围：附近的路口或全部路口
/// </summary>
public enum TrafficCrossSearchOption
{
    NearCross,
    AllCross
}
