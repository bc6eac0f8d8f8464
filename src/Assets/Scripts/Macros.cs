/// <summary>
/// 弹窗类型（UtilsShare.setPopTitle）
/// </summary>
public class Macros
{
    /// <summary>
    /// The role-purchase popup type; no other popup type is named here.
    /// </summary>
    public const byte GAMEPOPTXT_BUYROLE = 3;
}
