/*
 * Moves the hero through TrmComp's cached position: MoveUp and MoveDown change y and tilt inside
 * the scene's top and bottom, MoveForward and MoveBack change x, and Move2End runs the exit
 * sequence. curSpeedFlag builds while one direction is held and resets when it flips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveComp:Comp {

	const int  RIGHT = 1;
	const int  WAIT = 2;
	const int  OVER = 3;

	int state = RIGHT;
	float curSpeedFlag = 0;//当前上移动或下移的速率，正值向上，负值向下

	public static string EVENT_HERO_MOVE_TO_END="EVENT_HERO_MOVE_TO_END";
	public static string EVENT_HERO_BOTTOM="EVENT_HERO_BOTTOM";
	public void MoveUp(){
		if (curSpeedFlag < 0)
			curSpeedFlag = 0;
		curSpeedFlag ++;
		if (curSpeedFlag> 100)//速度转换的倍率
			curSpeedFlag = 100;
		if (trmComp.y < SceneManager.GetIns().SceneTop){
		
			// With curSpeedFlag capped at 100, the climb per call grows from MoveSpeed+0.00025 to
			// MoveSpeed+0.025 and the tilt to 100/5 = 20 degrees.
			trmComp.y += Date.MoveSpeed+(curSpeedFlag/4000.0f  );
			if(!Date .heroInfo.bAccelerate )
			trmComp.eulerZ= curSpeedFlag / 5.0f;
		}
		else{
			trmComp.y = SceneManager.GetIns().SceneTop;
			if(!Date .heroInfo.bAccelerate ){
				if (trmComp.eulerZ > 0)
					trmComp.eulerZ--;
				else if (trmComp.eulerZ < 0)
					trmComp.eulerZ = 0;
			}
		}
	}
	public void MoveDown(){
		if (curSpeedFlag > 0)
			curSpeedFlag = 0;
		curSpeedFlag--;
		if (curSpeedFlag < -10)
			curSpeedFlag = -10;
		if (trmComp.y > SceneManager.GetIns().SceneBottom){
			// Falling uses half of MoveSpeed with no build-up; curSpeedFlag only sets the tilt,
			// down to -10*0.6 = -6 degrees.
			trmComp.y -= Date.MoveSpeed*0.5f;

			if(!Date .heroInfo.bAccelerate )
			trmComp.eulerZ= curSpeedFlag * 0.6f;
		}
		else{
			trmComp.y = SceneManager.GetIns().SceneBottom;
			if(!Date .heroInfo.bAccelerate ){
				if (trmComp.eulerZ < 0)
					trmComp.eulerZ++;
				else if (trmComp.eulerZ > 0)
					trmComp.eulerZ = 0;
			}
			// Dispatched on every call made while at the bottom, not only on arrival.
			dispatchEvent (EVENT_HERO_BOTTOM,null );
		}
	}
	public void MoveBack(){
		trmComp.x -= Date.MoveSpeed;
	}
	public void MoveForward(){
		GameCounter .GetIns ().AddCurDis (Date.MoveSpeed );
		trmComp.x += Date.MoveSpeed;
	}
	public void Move2End(){
		switch(state){
		case RIGHT://替换背景阶段
			MoveForward();
			if(trmComp.x >= SceneManager.GetIns().SceneRight+2.5f){
				state = WAIT;
			}
			break;
		case WAIT://等待背景替换完成阶段,所在位置背景替换完成后Idle状态
			StartCoroutine (load ());
			// State 0 matches no case, so further calls do nothing until load sets OVER one second
			// later; OVER drops back to 0 so the end event fires once.
			state=0;//load 结束后进入 OVER，只启动一次
			break;
		case OVER://最终移出屏幕阶段
			state=0;
			dispatchEvent (EVENT_HERO_MOVE_TO_END,null );
			break;		
		}
	}
	IEnumerator  load(){
		yield return new WaitForSeconds(1);
		state=OVER;
	}
}
