/// <summary>
/// 跟随摄像机在哪个更新里刷新
/// </summary>
public enum SmoothFollowUpdateType
{
    LateUpdate,
    Update,
    FixedUpdate
}
