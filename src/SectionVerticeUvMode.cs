/// <summary>
/// 截面顶点的uv沿路径的累计方式：按顶点走过的距离、按控制点走过的距离，或者二者的平均
/// </summary>
public enum SectionVerticeUvMode
{
    /// <summary>
    /// This is the first member, so it is the enum's default value 0.
    /// </summary>
    VerticsPosition,
    ControlPointPosition,
    VerticsAndControlPointPosition,
}
