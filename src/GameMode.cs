/// <summary>
/// 游戏模式（GameConfiguration 保存当前模式）
/// </summary>
public enum GameMode
{
    Normal,
    Treasure_hunt,
}
