/// <summary>
/// 导航路线的显示位置（世界空间、小地图或两者）
/// </summary>
[System.Flags]
public enum NavigationOption
{
    World = 1,
    Map = 2,
    Both = World | Map
}
