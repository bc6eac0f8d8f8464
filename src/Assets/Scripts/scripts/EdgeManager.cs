/*
 * Singleton trigger that keeps the scrolling scene going: a front trigger entering makes
 * SceneManager generate the next far, mid, near or obstacle piece, and a back trigger entering
 * sends its parent to sleep. Colliders are told apart only by GameObject name.
 */
using System.Collections.Generic;
using UnityEngine;
public class EdgeManager:MonoEventDispather{
	static EdgeManager ins  ;
	public  static EdgeManager GetIns() {
		return ins; 
	}
	void Awake(){
		ins=this;
	}
	void OnDestroy(){
		ins = null;
	}
	void OnTriggerEnter2D(Collider2D other){
		switch (other.name) {
		case "farfronttrigger":
			SceneManager.GetIns ().GenerateFarLayer (false);
			break;
		case "midfronttrigger":
			SceneManager.GetIns ().GenerateMidLayer (false);
			break;
		case "nearfronttrigger":
			// Once the scene has ended, no more near pieces are counted or generated; otherwise
			// the count is raised and checked before the next piece is made.
			if(SceneManager.GetIns ().bEnd )
				return;
			SceneManager .GetIns ().CurNearlayerNum ++;
			SceneManager.GetIns().CheckSceneOver();
			SceneManager.GetIns ().GenerateNearLayer (false);
			break;
		case "obsfronttrigger":
			SceneManager.GetIns ().GenerateObstacles (false);
			break;
		case "farbacktrigger":
		case "midbacktrigger":
			SceneManager.GetIns ().SleepGameObject (other .transform.parent.gameObject);
			break;
		case "nearbacktrigger":
			SceneManager.GetIns ().SleepGameObject (other .transform.parent.gameObject);
			// Only near pieces count toward the scene grid total.
			GameCounter.GetIns ().AddSceneGridNum ();
			break;
		case "obsbacktrigger":
			// Obstacles leave CurObsList before sleeping, so the absorb and accelerate pulls stop
			// scanning their coins and stars.
			SceneManager.GetIns ().CurObsList .Remove(other .transform.parent.gameObject);
			SceneManager.GetIns ().SleepGameObject (other .transform.parent.gameObject);
			break;
		case "itemModle":
			// An item collider hands its parent's Item to ItemManager after marking it BE_GET.
			Item item = other.transform.parent.gameObject.GetComponent<Item>();

			item.State=Item.BE_GET;
			ItemManager.GetIns().AddItem (item);
			break;
		}
	}
}
