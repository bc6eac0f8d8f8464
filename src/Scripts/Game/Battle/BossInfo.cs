/// <summary>
/// Field-less data holder that SpriteInfo keeps in its bossInfo slot.
/// </summary>
public class BossInfo
{
    public BossInfo()
    {

    }
}
