/*
 * Android pay helper that turns the game item number into a three-digit pay code before calling
 * SdkPay. On success it reports to UtilsShare and to the pay result URL through HttpNetwork. Pay
 * stores the item, the amount and the amount times 100, which SetSdkReturnState later reads. Init
 * must run first because every call goes through the activity object it fetches.
 */
using UnityEngine;

public class AndroidMobileHelper {
	
	private AndroidJavaClass androidJavaClass;
	private AndroidJavaObject androidJavaObject;
	
	private static AndroidMobileHelper ins;
	public static AndroidMobileHelper GetIns(){
		if(ins==null)
			ins=new AndroidMobileHelper();
		return ins;
	}
	
	void CallBack(string str){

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
	private int fuckNum;
	public void Pay(int itemID,int money){
		this.itemID=System.Convert.ToString(itemID);
		this.money=System.Convert.ToString(money);	
		fuckNum=money*100;
		string _payCode="";
		string _itemID="";
		Toast("itemID:"+itemID);
		// The code is itemID+1, zero-padded: item 3 gives "004" and item 9 gives "010". From item
		// 99 on, the result has four digits ("0100").
		if(itemID>8){
			_payCode="0"+System.Convert.ToString(itemID+1);
			_itemID=_payCode;
		}else{
			_payCode="00"+System.Convert.ToString(itemID+1);
			_itemID=_payCode;
		}	


		// The same code is sent as both the pay code and the item id.
		androidJavaObject.Call("SdkPay",_payCode,_itemID);
	}
	
	public void JavaCallBack(string str){
		androidJavaObject.Call("InvokeUnity",str);
	}
	
	public void getMac(){
		androidJavaObject.Call("SdkMac");
	}
	
	private string GetUrl(string fee,string trade_no,string type,string result_status,string orderno){
		string s="fee="+fee+"&orderno="+orderno+"&result_status="+result_status+"&trade_no="+trade_no+"&type="+type;
		return s;
	}
	
	public void SetSdkReturnState(string str){
		Toast("mobile pay result-->："+str);
		switch(str){
		case "success":
			Toast("success itemID:"+itemID);
			
			string payid=itemID;
			// Only 5, 6 and 7 rotate here; 10 and 11 pass through unchanged, unlike in the other
			// helpers.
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
					break;
				case "11":
					break;
			}
			
			UtilsShare.GetUtils().yidongReturnMsg(payid,money);
			
			// The query is tagged tvmobile, and its fee is the stored amount times 100.
			string requires=GetUrl(System.Convert.ToString(fuckNum),System.Convert.ToString(itemID),"tvmobile","TRADE_SUCCESS","orderno");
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
