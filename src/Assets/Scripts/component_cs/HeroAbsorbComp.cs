/*
 * Runs a timed absorb buff that pulls active coins and stars toward the hero. SetHeroAbsorb starts
 * or restarts the timer and creates the effect only when the buff is off. tUpdate, called each
 * frame, ends the buff and removes the effect once timer.IsOK() is true, and otherwise keeps the
 * effect 0.3 above the hero and drags items within ABSORB_DIS.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroAbsorbComp:Comp {

	GameObject effGo;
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
	Vector3 offset = Vector3.up * 0.3f;

	public const float ABSORB_DIS = 10;
	public void SetHeroAbsorb(bool flag,float durSec){
		if (flag) {
			// Checking bAbsorb first means a renewed pickup only extends the timer instead of
			// spawning a second effect.
			if(!Date .heroInfo .bAbsorb ){
			effGo = Instantiate (Resources.Load ("Prefabs/eff/absorbEff")) as GameObject;
			effGo.name = "absorb";
			ParticleSystem ps = effGo.GetComponentInChildren<ParticleSystem> ();
			ps.renderer.sortingLayerID = SortLayerEnum.SORTLAYER_PLAYER;
			ps.renderer.sortingOrder = SortLayerEnum.SORTORDER_0;
			rootComp.AddEff (effGo);
			}
			timer.Start (durSec);	
			Date .heroInfo .bAbsorb = true;
		}
		
	}
	public void SetHeroAbsorb(){
		SetHeroAbsorb (true, DurSec);
	}
	public  const float ABSORB_SPEED=7f;
	public void tUpdate(){
		if(Date.heroInfo .bAbsorb){
			if(timer.IsOK ()){
				timer.Stop ();
				Date .heroInfo .bAbsorb =false ;
				rootComp.DelEff (effGo);
				return;
			}
			if(effGo!=null)
				effGo.transform.position=Hero.GetIns (). trmComp .pos+offset ;
			// Items are only pulled while the hero can collide, though the buff timer keeps
			// running.
			if(!Hero.GetIns ().CanColide ())
				return;
			Vector3 pos=Hero.GetIns ().transform .position +Vector3.right *0.8f;
			List<GameObject> list=SceneManager.GetIns ().CurObsList;
			for(int i=0;i<list .Count ;i++){
				List<GameObject> coinstarlist=list[i].GetComponent <Obstacles >().CoinStarGOList ;
				for(int j=0;j<coinstarlist .Count ;j++){
					GameObject itemGo=coinstarlist[j];
					if(itemGo.activeSelf && (Hero.GetIns ().GetDistance (itemGo.transform)<ABSORB_DIS)){
						// Lerp by deltaTime*ABSORB_SPEED moves each item that fraction of its
						// remaining gap per frame; at 60 fps that is 7/60, about 12%, toward a
						// point 0.8 to the hero's right.
						itemGo.transform.position =Vector3.Lerp(itemGo.transform.position,pos,Time.deltaTime*ABSORB_SPEED);
					}
				}
			}
		}
	}
}
