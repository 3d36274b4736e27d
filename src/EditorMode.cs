/// <summary>
/// AnimationInfo 的曲线编辑方式：Only 位置和旋转共用一条曲线，Both 各用一条，Details 每个轴一条
/// </summary>
public enum EditorMode
{
    Only,
    Both,
    Details,
}
