/// <summary>
/// 遥控器/手柄按键对应 InputManager 的按键
/// </summary>
public class ButtonKey
{
    public const int BTN_LEFT = InputManager.LEFT;
    public const int BTN_RIGHT = InputManager.RIGHT;
    /// <summary>
    /// A and X both map to InputManager.ENTER, and START and SELECT both map to RETURN, so input
    /// handling cannot tell either pair apart.
    /// </summary>
    public const int BTN_A = InputManager.ENTER;
    public const int BTN_X = InputManager.ENTER;
    public const int BTN_B = InputManager.MENU;
    public const int BTN_START = InputManager.RETURN;
    public const int BTN_SELECT = InputManager.RETURN;
}
