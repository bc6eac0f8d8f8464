/// <summary>
/// Field-less data holder that SpriteInfo keeps in its itemInfo slot.
/// </summary>
public class ItemInfo
{
    public ItemInfo()
    {

    }
}
