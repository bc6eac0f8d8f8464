using UnityEngine;
using System;



public class ResManager : MonoBehaviour {
	public delegate void CallBack(UnityEngine.Object ob);
	public static string SavePath=string.Empty;
	public static string ReadPath=string.Empty;
	
	private ResLoader loader;
	
	private static ResManager ins;
	public static ResManager GetIns(){return ins;}
	
	void Awake () {
		ins=this;
	}
	
	void OnDestroy(){
		ins=null;
	}
	
	
	
	public void Init(){
		SavePath=Application.persistentDataPath;
		ReadPath="jar:file://" +Application.dataPath +"!/assets/";
	}
	
	public void tUpdate(){
		if(loader==null)return;
		
		loader.tUpdate();
	}
	
	public void GetRes(string url,CallBack callback){
		
		loader=new ResLoader(url,callback);
		loader.StartLoad();
	}
	
	public void GetRes(int type, int id, CallBack callback){
		callback(Resources.Load(ResInfoManager.GetUrlByID(id)));
	}
}
