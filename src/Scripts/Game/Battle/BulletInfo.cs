/// <summary>
/// Field-less data holder that SpriteInfo keeps in its bulletInfo slot.
/// </summary>
public class BulletInfo
{
    public BulletInfo()
    {
    }

}
