/*
 * MonoBehaviour singleton, registered in Awake, that turns a purchase category name and key index
 * into a pair of local ids.
 */
using UnityEngine;

public class AndroidSdkHelper : MonoBehaviour {
	
	private static AndroidSdkHelper ins;
		
	void Awake(){
		ins=this;
	}
	
	public static AndroidSdkHelper GetIns(){
		return ins;
	}
	
	void Start () {
		
	}
	
	public void BeforePay(string keyName,int keyid){		
		int _keyid=0;
		int pid=0;
		// Example: the first category with keyid 2 gives _keyid 2 and pid 10, and the second
		// category with keyid 0 gives _keyid 7 and pid 2. Any unmatched key leaves the value at 0.
		switch(keyName){
		case "金币":
			_keyid=keyid;
			switch(keyid){
			case 0:
				pid=2;
				break;
			case 1:
				pid=5;
				break;
			case 2:
				pid=10;
				break;
			case 3:
				pid=20;
				break;
			case 4:
				pid=30;
				break;
			}
			break;
		case "道具":
			pid=2;
			switch(keyid){
			case 0:
				_keyid=7;
				break;
			case 1:
				_keyid=5;
				break;
			case 2:
				_keyid=6;
				break;
			case 3:
				_keyid=8;
				break;
			}
			break;
		case "解锁":
			_keyid=9;
			pid=8;
			break;
		case "技能":
			pid=6;
			switch(keyid){
			case 4:
				_keyid=10;
				break;
			case 5:
				_keyid=11;
				break;
			}
			break;
		}
				
	}
	
	public void SetPayResultState(string str){
		switch(str){
			case "success":
				
				break;
			case "faile":
				
				break;
			case "cancel":
				
				break;
			default:
				
				break;
		}
	}
}
