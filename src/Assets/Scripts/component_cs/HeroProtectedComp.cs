/*
 * Manages a timed shield: SetProtected restarts the timer, spawns the shield effect if bProtected
 * is false and sets ProtectNum to 1; tUpdate removes the effect and sets ProtectNum to 0 when
 * bProtected is false or the timer finishes, and otherwise keeps the effect unrotated.
 */
using UnityEngine;

public class  HeroProtectedComp:Comp {


	GameObject effGo;
	Vector3 effPos;

	float _durSec = 2;
	public float DurSec {
		get {
			return _durSec;
		}
		set {
			_durSec = value;
		}
	}
	Timer timer = new Timer ();


	public void SetProtected(){

		SetProtected (true, DurSec);
	}
	public void SetProtected(bool flag,float durSec){
		//添加
		if (flag) {
			timer .Start (durSec);
			if(!Date .heroInfo .bProtected ){
				effGo =Instantiate ( Resources.Load ("Prefabs/eff/ProtectEff"))as GameObject;
				effPos=effGo.transform.position  ;
				rootComp.AddEff (effGo);
				// effPos is the prefab's own position, added back after AddEff snaps the effect to
				// the root, so the prefab's offset from the hero survives parenting.
				effGo.transform.position += effPos;

			}

			Date .heroInfo .ProtectNum = 1;
		} 


	}
	public void tUpdate(){
		//停止
		if(!Date .heroInfo .bProtected ){
			Date .heroInfo .ProtectNum = 0;
			timer .Stop();
			rootComp.DelEff (effGo);
			return;
		}
		//持续时间已过
		if(timer.IsOK ()){
			Date.heroInfo.ProtectNum=0;
			timer.Stop ();
			rootComp.DelEff (effGo);
		}
		//一直运行
		if(effGo!=null)
			effGo .transform .eulerAngles =Vector3.zero ;//保护效果特效不旋转

	
	}
}
