/// <summary>
/// 战斗中的游戏状态（GameState）
/// </summary>
public class mGameState
{
    public const byte eRun = GameState.GS_PLAYING;
    public const byte eMap_pass = GameState.GS_SUCCESS;
    public const byte eGameOver = GameState.GS_RESURRECTION;
}
