/// <summary>
/// 两条曲线相接的端点：尾接头、头接头、尾接尾
/// </summary>
public enum CurvySplineConnectorType
{
    LastConnectFirst,
    FirstConnectFirst,
    LastConnectLast,
}
