/// <summary>
/// 界面状态（GameState）
/// </summary>
public class Macros
{
    public const byte GAME_MENU = GameState.GS_GAME_MENU;
    public const byte GAMEPOPTXT_BUYROLE = 3;
    public const byte GAME_ROLE_UPGRAD = GameState.GS_ATTRIBUTEUPGRADE;
    public const byte GAME_MAPS = GameState.GS_GAME_MAPS;
    public const byte GAME_RUN_PLAY = GameState.GS_PLAYING;
    public const byte GAMEPOPPAUSE = GameState.GS_PAUSE;
}
