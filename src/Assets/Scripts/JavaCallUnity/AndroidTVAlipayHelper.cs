/*
 * Bridges Unity and the Android activity for one TV payment channel through a lazily created
 * singleton. Init must run first, because every other call goes through androidJavaObject. Pay
 * stores the item and amount and asks the SDK to pay. The SDK's result string comes back through
 * SetSdkReturnState. On success it remaps the item ID for UtilsShare and reports the sale by an
 * MD5-signed HTTP GET to payResultUrl.
 */
using UnityEngine;
using System;
public class AndroidTVAlipayHelper{
	private static AndroidTVAlipayHelper ins;
	private AndroidJavaClass androidJavaClass;
	private AndroidJavaObject androidJavaObject;
	/// <summary>
	/// Titles indexed by item ID, so Pay accepts only IDs 0 to 11.
	/// </summary>
	string[] payName = {"一点金币","一摊金币","一堆金币","一袋金币","一箱金币","重生","核弹","急速","体力","呆呆妹","3个急速","3个核弹"};  // 付费项
	
	string title;
	int amount;
	string itemID="";
	
	/// <summary>
	/// Holds money × 100, sent as the fee in the success report.
	/// </summary>
	int fuckNum;
	
	public static AndroidTVAlipayHelper GetIns(){
		if(ins == null){
			ins = new AndroidTVAlipayHelper();
		}
		return ins;
	}
	public void Init(){
		// Reads the current activity from UnityPlayer; before this, every Call on
		// androidJavaObject throws a NullReferenceException.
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
	/// <param name="itemId">Item I.</param>
	/// <param name="money">Money.</param>
	public void Pay(int itemId,int money){
		
		itemID = Convert.ToString(itemId);
		
		this.title = payName[itemId];
		this.amount = money;
		
		// For money 6, fuckNum is 600 and the SDK also receives 600.
		fuckNum = money * 100;
		androidJavaObject.Call("SdkPay", title, amount*100);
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
		// The result strings must match the Java side exactly, including "faile"; "cancel" is
		// silent.
		switch(str){
		case "success":
			Toast("success amount:"+amount);
			
			string payid = itemID;
			// Remaps 5→6, 6→7, 7→5 and swaps 10 and 11; other IDs pass through. Only the
			// UtilsShare call gets the remapped ID, and the server report keeps itemID.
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
			
			UtilsShare.GetUtils().yidongReturnMsg(payid,Convert.ToString(amount));	
			
			// With money 6 and item 3 this gives
			// "fee=600&orderno=orderno&result_status=TRADE_SUCCESS&trade_no=3&type=tvalipay"; the
			// sign is computed over this exact string.
			string requires = GetUrl(Convert.ToString(fuckNum),Convert.ToString(itemID),"tvalipay","TRADE_SUCCESS","orderno");
			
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
	
	private void CallBack(String str){}
	
	/// <summary>
	/// The parameter order is fixed, and the sign is an MD5 over this string plus the key, so a
	/// reordering changes the signature.
	/// </summary>
	private string GetUrl(string fee,string trade_no,string type,string result_status,string orderno){
		string Url = "fee="+fee
			+"&orderno="+orderno+"&result_status="+result_status+"&trade_no="+trade_no
				+"&type="+type;
		return Url;
	}
}
