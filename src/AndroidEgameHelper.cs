/*
 * Bridges the game to an Android pay activity. Init fetches the current Unity activity, Pay
 * records the item and amount and calls the activity's SdkPay, and the activity reports back
 * through SetSdkReturnState. On success the stored item is remapped and sent to UtilsShare, and a
 * signed success query goes out through HttpNetwork. Init must run before any other call, because
 * every call goes through the activity object it fetches.
 */
using UnityEngine;

public class AndroidEgameHelper {
	/// <summary>
	/// Indexed by the item number passed to Pay, so only 0 to 11 are valid; any other value throws
	/// IndexOutOfRangeException.
	/// </summary>
	private  string[] payid={"91124","91125","91126","91127","91128","91129","91130","91131","91132","91133","91134","91135"};
	
	private AndroidJavaClass androidJavaClass;
	private AndroidJavaObject androidJavaObject;
	
	private static AndroidEgameHelper ins;
	public static AndroidEgameHelper GetIns(){
		if(ins==null)
			ins=new AndroidEgameHelper();
		return ins;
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
	/// Stores the item, the money and money times 100 for SetSdkReturnState to read later. Example:
	/// Pay(6, 12) keeps "6", "12" and 1200, then sends payid[6] and "12".
	/// </summary>
	public void Pay(int itemID,int money){
		this.itemID=System.Convert.ToString(itemID);
		this.money=System.Convert.ToString(money);
		fuckNum=money*100;
		
		androidJavaObject.Call("SdkPay",payid[itemID],System.Convert.ToString(money));
	}
	
	public void JavaCallBack(string str){
		androidJavaObject.Call("InvokeUnity",str);
	}
	
	public void getMac(){
		androidJavaObject.Call("SdkMac");
	}
	
	void CallBack(string str){
	}
	
	private string GetUrl(string fee,string trade_no,string type,string result_status,string orderno){
		string s="fee="+fee+"&orderno="+orderno+"&result_status="+result_status+"&trade_no="+trade_no+"&type="+type;
		return s;
	}
	
	private int fuckNum;
	public void SetSdkReturnState(string str){
		switch(str){
		case "success":
			Toast("success itemID:"+itemID);
					
			string returnPayid=itemID;
			// The reported id is remapped: 5 becomes 6, 6 becomes 7, 7 becomes 5, and 10 and 11
			// swap; any other id passes through unchanged.
			switch(itemID){
				case "5":
					returnPayid="6";
					break;
				case "6":
					returnPayid="7";
					break;
				case "7":
					returnPayid="5";
					break;
				case "8":
					break;
				case "9":
					break;
				case "10":
					returnPayid="11";
					break;
				case "11":
					returnPayid="10";
					break;
			}
			
			UtilsShare.GetUtils().yidongReturnMsg(returnPayid,money);
			
			// For Pay(6, 12) the query is
			// fee=1200&orderno=orderno&result_status=TRADE_SUCCESS&trade_no=6&type=tvegame. It is
			// signed with Md5.Encode of the query plus Md5.key.
			string requires=GetUrl(System.Convert.ToString(fuckNum),System.Convert.ToString(itemID),"tvegame","TRADE_SUCCESS","orderno");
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
