/*
 * Follows the same flow as the other pay helpers for a different Android pay SDK. Init fetches the
 * Unity activity, Pay stores the item and amount and forwards them as strings to SdkPay, and
 * SetSdkReturnState reacts to the result. On success the item id is remapped and sent to
 * UtilsShare with the stored money. A signed success query tagged tvletv is then fetched through
 * HttpNetwork.
 */
using UnityEngine;

public class AndroidLetvHelper {
	
	private AndroidJavaClass androidJavaClass;
	private AndroidJavaObject androidJavaObject;
	
	private static AndroidLetvHelper ins;
	public static AndroidLetvHelper GetIns(){
		if(ins==null)
			ins=new AndroidLetvHelper();
		return ins;
	}
	
	void CallBack(string str){
	}
	
	private string GetUrl(string fee,string trade_no,string type,string result_status,string orderno){
		string s="fee="+fee+"&orderno="+orderno+"&result_status="+result_status+"&trade_no="+trade_no+"&type="+type;
		return s;
	}
	
	public void Init(){
		androidJavaClass=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		androidJavaObject=androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	public void Toast(string str){	
		androidJavaObject.Call("SdkDebug",str);		
	}
	
	public void BeforePay(string keyName,int keyid){		
		
	}
	
	private string itemID;
	private string money;
	/// <summary>
	/// Amount times 100, sent as the fee; Pay(3, 6) stores 600.
	/// </summary>
	private int fuckNum;
	public void Pay(int itemID,int money){
		this.itemID=System.Convert.ToString(itemID);
		this.money=System.Convert.ToString(money);	
		fuckNum=money*100;

		androidJavaObject.Call("SdkPay",this.itemID,this.money);
	}
	
	public void JavaCallBack(string str){
		androidJavaObject.Call("InvokeUnity",str);
	}
	
	public void getMac(){
		androidJavaObject.Call("SdkMac");
	}
	
	/// <summary>
	/// Uses the item and money from the latest Pay call, so a second Pay before the result arrives
	/// overwrites them.
	/// </summary>
	public void SetSdkReturnState(string str){
		switch(str){
		case "success":
			Toast("success itemID:"+itemID);
			
			string payid=itemID;
			// Ids 5, 6 and 7 rotate to 6, 7 and 5, and 10 and 11 swap; all other ids stay as they
			// are.
			switch(itemID){
				case "5":
					payid="6";
					break;
				case "6":
					payid="7";
					break;
				case "7":
					payid="5";
					break;
				case "8":
					break;
				case "9":
					break;
				case "10":
					payid="11";
					break;
				case "11":
					payid="10";
					break;
			}
			
			UtilsShare.GetUtils().yidongReturnMsg(payid,money);
			
			string requires=GetUrl(System.Convert.ToString(fuckNum),System.Convert.ToString(itemID),"tvletv","TRADE_SUCCESS","orderno");
			string url=HttpNetwork.payResultUrl+requires+"&sign="+Md5.Encode(requires+Md5.key);
		    HttpNetwork.GetIns().HttpGet(url,new HttpNetwork.OnGetRespone(CallBack));	
			break;
		case "faile":
			Toast("failed");
			break;
		case "cancel":
			break;
		default:
			Toast("unknow error");
			break;
		}		
	}
}
