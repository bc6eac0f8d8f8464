/*
 * An item sprite. Setting State to SHOW places it just past the scene's right edge at a random
 * height and activates it; any other state deactivates it. While shown, each tUpdate moves it left
 * by Date.MoveSpeed.
 */
using UnityEngine;

/// <summary>
/// 道具：State 1 出现（从右侧进入向左移动），BE_GET 被获得或移出屏幕（隐藏，回到道具列表）
/// </summary>
public class Item : TSprite
{
	public const int SHOW = 1;
	public const int BE_GET = 2;

	private int state = 0;
	public int State
	{
		get { return state; }
		set
		{
			state = value;
			if (state == SHOW)
			{
				trmComp.x = SceneManager.GetIns().SceneRight + 1.0f;
				trmComp.y = Random.Range(SceneManager.GetIns().SceneBottom, SceneManager.GetIns().SceneTop);
				trmComp.ForceSetPosition(trmComp.pos);
			}
			gameObject.SetActive(state == SHOW);
		}
	}

	public override void Init()
	{
		gameObject.SetActive(false);
	}

	public override void tUpdate()
	{
		if (state != SHOW)
			return;
		trmComp.x -= Date.MoveSpeed;
		base.tUpdate();
	}
}
