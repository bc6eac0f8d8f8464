/*
 * Holds a static instance, registered in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class NetManager : MonoBehaviour {
	private static NetManager ins;	
	public static NetManager GetIns(){return ins;}
	

	void Awake () {
		ins=this;
	}
	
	void OnDestroy(){
		ins=null;
	}
}
