/*
 * Gives the info a new BulletInfo, creates the torpedo with the next ID from a static counter,
 * then calls Init.
 */
using UnityEngine;

public class TorpedoFactory
{
    public static int TorpedoIDCounter = 0;

    public static Torpedo CreateTorpedo(SpriteInfo info)
    {
        info.bulletInfo = new BulletInfo();
        Torpedo t = TSprite.Create<Torpedo>(info, SpriteManager.SPRITE_TYPE_TORPEDO, TorpedoIDCounter++);
        t.Init();
        return t;
    }
}
