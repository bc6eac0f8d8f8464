/*
 * Holds the hero's key child transforms and attaches or destroys effect objects; AddEff snaps an
 * effect to rootTrm's position before parenting it there.
 */
using UnityEngine;

public class RootComp:MonoEventDispather {
	public Transform heroCloneTrm;
	public Transform rootTrm;
	public Transform bodyTrm;
	public Transform effTrm;
	public Transform bubblesTrm;

	public void AddEff(GameObject effGo){
		effGo.transform.position = rootTrm.position;
		effGo.transform.parent =rootTrm;
	}
	public void DelEff(GameObject effGo){
		DestroyImmediate (effGo);
	}
}
