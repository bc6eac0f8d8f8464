/// <summary>
/// 暂停界面的标题：暂停 / 复活
/// </summary>
public enum TitleState
{
    pauseState,
    resurrectionState,
}
