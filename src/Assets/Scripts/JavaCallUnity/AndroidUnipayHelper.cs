/*
 * Bridges Unity and the Android activity for a payment channel keyed by numeric pay codes, through
 * a lazily created singleton. Init must run before any call that uses androidJavaObject. Pay sends
 * the pay code for the item and money × 100 as a string. On success SetSdkReturnState remaps the
 * item ID for UtilsShare and reports an MD5-signed sale to payResultUrl with type "tvunipay".
 */
using UnityEngine;
using System;
public class AndroidUnipayHelper{
	private static AndroidUnipayHelper ins;
	private AndroidJavaClass androidJavaClass;
	private AndroidJavaObject androidJavaObject;
	// 付费项
	string[] payid = {"11795138301","11795138302","11795138303","11795138304","11795138305","11795138306","11795138307","11795138308","11795138309"
		,"11795138310","11795138311","11795138312"};
	string itemID;
	string money;
	/// <summary>
	/// Holds money × 100, used as the fee in the success report.
	/// </summary>
	int fuckNum;
	
	public static AndroidUnipayHelper GetIns(){
		if(ins == null){
			ins = new AndroidUnipayHelper();
		}
		return ins;
	}
	private void CallBack(String str){
		
	}
	
	private string GetUrl(string fee,string trade_no,string type,string result_status,string orderno){
		string Url = "fee="+fee
			+"&orderno="+orderno+"&result_status="+result_status+"&trade_no="+trade_no
				+"&type="+type;
		return Url;
	}
	/// <summary>
	/// 一进入SDK时就调用
	/// </summary>
	public void Init(){
		// Every other Call depends on this having run first.
		androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");   
	}
	/// <summary>
	///  tips
	/// </summary>
	/// <param name="str">String.</param>
	public void Toast(string str){
		androidJavaObject.Call("SdkDebug",str);
	}
	/// <summary>
	/// SDK 支付之前判断
	/// </summary>
	/// <param name="keyName">Key name.</param>
	/// <param name="keyid">Keyid.</param>
	public void BeforePay(string keyName,int keyid){
		
	}
	/// <summary>
	/// 支付
	/// </summary>
	/// <param name="itemID">item I.</param>
	/// <param name="money">Money.</param>
	public void Pay(int itemID,int money){
		
		this.itemID = Convert.ToString(itemID);
		this.money = Convert.ToString(money);
		
		fuckNum = money*100;
		
		// For item 0 and money 6 the SDK receives the first pay code and "600".
		androidJavaObject.Call("SdkPay",payid[itemID],Convert.ToString(money*100));
	}
	/// <summary>
	///  java 回调
	/// </summary>
	/// <param name="str">String.</param>
	public void JavaCallBack(string str){
		androidJavaObject.Call("InvokeUnity",str);
	}
	/// <summary>
	///  请求 SDK 获取 Mac
	/// </summary>
	public void getMac(){
		androidJavaObject.Call("SdkMac");
	}
	/// <summary>
	/// 支付回调
	/// </summary>
	/// <param name="str">String.</param>
	public void SetSdkReturnState(string str){
		// The result strings must match the Java side exactly; "cancel" does nothing.
		switch(str){
		case "success":
			Toast("success itemID:"+itemID);
			
			// This local string hides the payid array field inside this method.
			string payid = itemID;
			// Remaps 5→6, 6→7, 7→5 and swaps 10 and 11; the report below keeps itemID.
			switch(itemID){
			case "5":
				payid = "6";
				break;
			case "6":
				payid = "7";
				break;
			case "7":
				payid = "5";
				break;
				
			case "8":
				break;
			case "9":
				break;
			case "10":
				payid = "11";
				break;
			case "11":
				payid = "10";
				break;
			}
			
			UtilsShare.GetUtils().yidongReturnMsg(payid,money);	
			
			// With money 6 and item 3:
			// "fee=600&orderno=orderno&result_status=TRADE_SUCCESS&trade_no=3&type=tvunipay",
			// signed by MD5 with the key appended.
			string requires = GetUrl(Convert.ToString(fuckNum),Convert.ToString(itemID),"tvunipay","TRADE_SUCCESS","orderno");
			
			string API_URL = HttpNetwork.payResultUrl+requires+"&sign="+Md5.Encode(requires+Md5.key);
			
			HttpNetwork.GetIns().HttpGet(API_URL,this.CallBack);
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
