/*
 * Runs a timed speed boost: SetAccelerate restarts the timer, sets the map SpeedRate (5 by
 * default) and plays the accelerate animation. tUpdate, called each frame, restores SpeedRate 1,
 * removes the effect and plays the move-down animation once the timer finishes, and otherwise
 * keeps the effect above the hero and pulls nearby coins and stars.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroAccelerateComp:Comp {

	GameObject effGo;
	Timer timer=new Timer();
	Vector3 offset=Vector3.up*0.3f;

	float _durSec = 2;
	public float DurSec {
		get {
			return _durSec;
		}
		set {
			_durSec = value;
		}
	}

	public void SetAccelerate(){
		SetAccelerate (DurSec,5);
	}
	public void SetAccelerate(float time,int speedRate){
		timer .Start (time);
		if (!Date .heroInfo.bAccelerate) {
			// MoveComp leaves eulerZ alone while bAccelerate is set, so zeroing it here keeps the
			// hero level for the whole boost; the effect is only spawned when the boost was off,
			// so a renewal just extends the timer.
			Hero.GetIns().trmComp.eulerZ = 0;
			effGo=Instantiate(Resources.Load("Prefabs/eff/AccelerateEff"))as GameObject;
			effGo.name="accelerate";
			rootComp.AddEff(effGo);

		}



		Date .heroInfo .bAccelerate=true;
		SceneManager .GetIns ().mapInfo .SpeedRate =speedRate;
		Hero.GetIns().aniComp .Play (AniEnum .ANI_ACCELERATE );
		
	}
	public void tUpdate(){
		if(!Date .heroInfo .bAccelerate ){
			timer.Stop();
			return;
		}
		//道具结束停止
		if(timer.IsOK ()){
			SceneManager .GetIns ().mapInfo .SpeedRate =1;
			timer.Stop();
			rootComp.DelEff (effGo);
			Date .heroInfo .bAccelerate=false;
			Hero.GetIns().aniComp .Play (AniEnum .ANI_MOVE_DOWN);
			
			return;
		}
		if(null!=effGo)
			effGo.transform.position=Hero.GetIns().trmComp.pos +offset;

		//吸收
		Absorb ();
		
		
	}
	void Absorb(){
		
		if(!Hero.GetIns ().CanColide ())
			return;
		Vector3 pos=Hero.GetIns ().transform .position +Vector3.right;
		List<GameObject> list=SceneManager.GetIns ().CurObsList;
		for(int i=0;i<list .Count ;i++){
			
			
			List<GameObject> coinstarlist=list[i].GetComponent <Obstacles >().CoinStarGOList ;
			for(int j=0;j<coinstarlist .Count ;j++){
				GameObject itemGo=coinstarlist[j];
				
				if(itemGo.activeSelf && (Hero.GetIns ().GetDistance (itemGo.transform)<10f)){
					// Same pull as the absorb buff but at rate 14 toward a point one unit ahead of
					// the hero, for items within 10 units.
					itemGo.transform.position =Vector3.Lerp(itemGo.transform.position,pos,Time.deltaTime*7.0f*2);
				}
			}
		}
	}
}
