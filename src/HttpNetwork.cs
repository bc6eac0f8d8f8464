using UnityEngine;
using System.Collections;

public class HttpNetwork : MonoBehaviour {
	public delegate void OnGetRespone(string str);
	public delegate void OnPostRespone(byte[] bytes);
	
	public static string payResultUrl="http://sdk.api.paygate.example/game/comm/order/callback/0?";
	
	private Hashtable headers=new Hashtable();
	
	private static HttpNetwork ins;
	
	void Awake () {
		ins=this;
	}
	
	void OnDestroy(){
		ins=null;
	}
	
	public static HttpNetwork GetIns(){ return ins;}
	
	public void HttpGet(string url,OnGetRespone funcRespone){
		StartCoroutine(Get(url,funcRespone));
	}
	
	public void HttpPost(string url,byte[] bytes,Hashtable head,OnPostRespone funcRespone){
		// A null head falls back to the shared headers table, which nothing here fills.
		StartCoroutine(Post(url,bytes,head??headers,funcRespone));
	}
		
	public void SetPostHead(){
		
	}
	
	private IEnumerator Get(string url,OnGetRespone GetCallBack){
		
		WWW www=new WWW(url);
		yield return www;
		
		// The loop runs only once; each break serves as an early exit from the checks.
		while(true){
			if (www==null){
				Debug.LogError("HttpNetwork->Get() www_instance == null!");				
				break;
			}
				
			if(www.error!=null){
				Debug.LogError(www.error);
				GetCallBack(null);
				break;
			}
			
			// Success needs a finished request with non-empty text, so an empty body with no error
			// still yields null.
			if(www.isDone && www.progress==1 && !string.IsNullOrEmpty(www.text)){
				GetCallBack(www.text);
				break;
			}
			
			Debug.LogError("HttpNetwork->Get() " + "Unknow error!");
			GetCallBack(null);
			break;
		}
    }
	
	private IEnumerator Post(string url,byte[] bytes,Hashtable headers,OnPostRespone PostCallBack){
		
		WWW www=new WWW(url,bytes,headers);
		yield return www;
		
		while(true){
			if (www==null){
				Debug.LogError("HttpNetwork->Get() www_instance == null!");				
				break;
			}
				
			if(www.error!=null){
				Debug.LogError(www.error);
				PostCallBack(null);
				break;
			}
			
			// The text is checked, but the callback receives the raw bytes.
			if(www.isDone && www.progress==1 && !string.IsNullOrEmpty(www.text)){
				PostCallBack(www.bytes);
				break;
			}
			
			Debug.LogError("HttpNetwork->Get() " + "Unknow error!");
			PostCallBack(null);
			break;
		}
    }
}
