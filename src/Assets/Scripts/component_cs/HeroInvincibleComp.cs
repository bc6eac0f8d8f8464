/*
 * Times the hero's invincibility: SetInvincible(true) sets bInvincible and starts the timer, 1
 * second by default, and tUpdate, called each frame, tints every child SpriteRenderer red while it
 * lasts and restores white once the timer finishes.
 */
using UnityEngine;
public class HeroInvincibleComp:Comp {

	public static string EVENT_HERO_INVINCIBLE="EVENT_HERO_INVINCIBLE";

	Timer InvincibleTimer = new Timer ();
	//玩家无敌期间的时间
	const float INVINCIBLE_DURING_TIME = 1;
	SpriteRenderer[] srArray  ;
	Color hurtColor ;
	int colorNum;
	//改变无敌颜色的速度
	const float COLOR_SPEED = 3f;


	void Start(){
		// Renderers are collected once at Start, so sprites added under the hero later are not
		// tinted.
		srArray =GetComponentsInChildren<SpriteRenderer>();
		hurtColor = new Color(0.8f, 0.0f, 0.0f, 0.8f);
	}

	public void tUpdate(){
		if (Date.heroInfo.bInvincible) {//无敌状态
			for (int i = 0; i < srArray.Length ; i++) {
				//设置无敌颜色
				srArray [i].color =hurtColor;
			}
			//达到玩家无敌持续时间
			if (InvincibleTimer.IsOK ()) {
				InvincibleTimer.Stop ();
				Date .heroInfo .bInvincible = false;
				RecoverColor ();
			}
		} 
	}
	public void SetInvincible(bool flag){
		SetInvincible (flag, INVINCIBLE_DURING_TIME);
	}
	public void SetInvincible(bool flag,float sec){
		if (flag) {
			Date .heroInfo .bInvincible = true;
			InvincibleTimer .Start (sec);
		} else {

			// Turning it off clears the flag and colour at once instead of waiting for tUpdate.
			Date .heroInfo .bInvincible = false;
			RecoverColor();
			InvincibleTimer .Stop ();
			InvincibleTimer .SetTimeOK ();

		}
	}
	void RecoverColor(){
		for (int i = 0; i < srArray.Length ; i++) {
			srArray [i].color = Color.white;
		}
	}

}
