/*
 * MonoBehaviour bridge to the Android activity's pay, close and MAC methods. The activity reports
 * back through the SetSdkReturn methods, and addSessionId records session ids with UtilsShare. The
 * activity object is fetched in Start, so any call made before Start throws.
 */
using UnityEngine;

public class AndroidHelper : MonoBehaviour {
	private AndroidJavaClass androidJavaClass;
	private AndroidJavaObject androidJavaObject;
	
	private static AndroidHelper ins;
	public static AndroidHelper GetIns(){
		return ins;
	}
	
	void Awake(){
		ins=this;
	}
	
	void Start () {
		androidJavaClass=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		androidJavaObject=androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	public void Toast(string str){
		// Every toast first calls UtilsShare.setCloseLoadingBuy before the SdkDebug call.
		UtilsShare.GetUtils().setCloseLoadingBuy();
		androidJavaObject.Call("SdkDebug",str);		
	}
	
	/// <summary>
	/// Cleared when Pay starts and set only by a success report.
	/// </summary>
	public  bool bPayClose=false;
	public void Pay(string uid,int money,string orderID,string _goodsCode){
		bPayClose=false;
		androidJavaObject.Call("SdkPay",uid,money,orderID,_goodsCode);
	}
	
	public void JavaCallBack(string str){
		androidJavaObject.Call("InvokeUnity",str);
	}
	
	public void ClosePay(){
		androidJavaObject.Call("SdkClose");
	}
	
	public void getMac(){
		androidJavaObject.Call("SdkMac");
	}
	
		
	public void SetSdkReturnMac(string _str){
		UtilsShare.GetUtils().setMacID(_str);
	}
	
	public void SetSdkReturnCmac(string _str){
		UtilsShare.GetUtils().setCMacID(_str);
	}
	
	public void SetSdkReturnState(string str){
		switch(str){
		case "success":
			bPayClose=true;
			Toast("success");
			break;
		case "faile":
			Toast("error");
			break;
		case "test":
			break;
		default:
			Toast("unknow error");
			break;
		}		
	}
	
	string buy_ssid;
	public void addSessionId(string _ssid){
		buy_ssid=""+_ssid;
		
		string str=UtilsShare.GetUtils().getStringSave("sessionId");
		string str2=UtilsShare.GetUtils().getStringSave("sessionIdTime");
		// Gives milliseconds since the Unix epoch: ticks are 100 ns, so dividing by 10000 yields
		// ms.
		long nowTime=(System.DateTime.UtcNow.Ticks - new System.DateTime(1970,1,1).Ticks) / 10000;
		// A comma is added only when the saved list is longer than one character. An empty list
		// simply takes the id and the time with no separator.
		if(str.Length>1){
			str=str+","+_ssid;
			str2=str2+","+nowTime;
		}else{
			str+=_ssid;
			str2=str2+""+nowTime;
		}
		UtilsShare.GetUtils().setStringSave("sessionId",str);
		UtilsShare.GetUtils().setStringSave("sessionIdTime",str2);
		UtilsShare.GetUtils().setIsLunxu(buy_ssid);
		UtilsShare.GetUtils().gaodaLunxun();

	}
}
