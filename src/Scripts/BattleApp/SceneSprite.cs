/*
 * Scene sprite that removes itself from SpriteManager once the time set by SetDestroySec has
 * passed. It stops its timer so that removal is requested only once, and without SetDestroySec it
 * stays.
 */
using UnityEngine;

/// <summary>
/// 场景精灵（爆炸等）：存在 SetDestroySec 秒后移除
/// </summary>
public class SceneSprite
    : TSprite
{
    private Timer destroyTimer = new Timer();

    public void SetDestroySec(float sec)
    {
        destroyTimer.Start(sec);
    }

    public override void tUpdate()
    {
        base.tUpdate();
        if (destroyTimer.IsOK())
        {
            destroyTimer.Stop();
            SpriteManager.GetIns().Del(Date.ID);
        }
    }
}
