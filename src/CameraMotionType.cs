/// <summary>
/// 摄像机旋转跟随方式：三个轴分别插值，或整体插值
/// </summary>
public enum CameraMotionType
{
    AxleLerpMode,
    AxleSingleLerpMode
}
