/// <summary>
/// 截面的朝向：控制点自身的方向，或者由前后控制点计算出的方向
/// </summary>
public enum PointDirectionType
{
    ControlPointDirection,
    CaculateDirection,
}
