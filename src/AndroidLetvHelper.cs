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
	
	public void SetSdkReturnState(string str){
		switch(str){
		case "success":
			Toast("success itemID:"+itemID);
			
			string ss=itemID;
			switch(itemID){
				case "5":
					ss="6";
					break;
				case "6":
					ss="7";
					break;
				case "7":
					ss="5";
					break;
				case "8":
					break;
				case "9":
					break;
				case "10":
					ss="11";
					break;
				case "11":
					ss="10";
					break;
			}
			
			UtilsShare.GetUtils().yidongReturnMsg(ss,money);
			
			string tt=GetUrl(System.Convert.ToString(fuckNum),System.Convert.ToString(itemID),"tvletv","TRADE_SUCCESS","orderno");
			string url=HttpNetwork.payResultUrl+tt+"&sign="+Md5.Encode(tt+Md5.key);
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
