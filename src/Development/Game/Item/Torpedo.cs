/*
 * Bullet that moves in a line at its MoveSpeed on each shooting frame. Once its x is more than 1.0
 * below SceneLeft, it is recycled and removed from SpriteManager.
 */
using UnityEngine;

/// <summary>
/// 鱼雷：向左直线飞行，飞出屏幕左侧后移除
/// </summary>
public class Torpedo : Bullet
{
    public override void Init()
    {
        SetState(SHOOTING);
    }

    public override void DoShooting()
    {
        MoveLine(Date.MoveSpeed, false);
    }

    public override void CheckEdge()
    {
        if (trmComp.x < SceneManager.GetIns().SceneLeft - 1.0f)
        {
            SetState(RECYCLE);
            SpriteManager.GetIns().Del(Date.ID);
        }
    }
}
