/*
 * Registers a static instance in Awake and clears it on destroy.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	private static UIManager ins;
	
	void Awake(){
		ins=this;
	}
	
	void OnDestroy(){
		ins=null;
	}

	
	void Start () {
	
	}
	
	
	void Update () {
		
	}
}
