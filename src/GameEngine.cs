/// <summary>
/// Game-wide state shared by the scenes.
/// </summary>
public static class GameEngine
{
    // 今プレイしているステージ番号
    public static int stage_num;
}
