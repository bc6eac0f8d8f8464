/*
 * Keeps one effect instance per effect ID: AddEff loads the prefab at the URL ResInfoManager
 * gives, puts it on the player sorting layer and parents it under RootComp, and RemoveEff destroys
 * it and drops the entry.
 */
using System.Collections.Generic;
using UnityEngine;
public class EffComp:Comp {
 
	public const string Bubbles = "Bubbles";
	public const string Smoke = "Smoke";

	Dictionary <int ,GameObject> effDic=new Dictionary<int, GameObject>();

	public void AddEff(int effid){
		string url = ResInfoManager.GetUrlByID(effid);
		// A repeated ID is ignored, so each ID maps to at most one instance.
		if (effDic.ContainsKey (effid)) {
			return;
		}
		GameObject effGo = Instantiate (Resources.Load (url)) as GameObject;
		effGo.renderer.sortingLayerID = SortLayerEnum.SORTLAYER_PLAYER;
		effGo.renderer.sortingOrder = 6;
		effDic.Add (effid, effGo);
		rootComp.AddEff (effGo);
	}
	public void RemoveEff(int effid){
		if (!effDic.ContainsKey (effid)) {
			return;
		}
		GameObject effGo = effDic [effid];
		rootComp.DelEff (effGo);
		DestroyImmediate (effGo);
		effDic.Remove(effid);
	}
	/// <summary>
	/// PlayEff and StopEff index the dictionary directly, so the ID must have been added first or
	/// the lookup throws KeyNotFoundException.
	/// </summary>
	public void PlayEff(int effid){
		effDic [effid].GetComponent<ParticleSystem> ().Play ();
	}
	public void StopEff(int effid){
		effDic [effid].GetComponent<ParticleSystem> ().Stop ();
	}
	public void Clean(){

		effDic.Clear ();
	}

}
