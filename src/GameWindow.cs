/// <summary>
/// 游戏窗口枚举 (GameWindowInterface 的窗口键)
/// </summary>
public enum GameWindow
{
    None,
    Shop,
    DailyBonus,
    LevelSelect,
    Setting,
    Help,
}
