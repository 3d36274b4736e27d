/// <summary>
/// 网格面的朝向，Both 为正反两面
/// </summary>
[System.Flags]
public enum NormalDirection
{
    Front = 1,
    Back = 2,
    Both = Front | Back,
}
