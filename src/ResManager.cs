/*
 * Owns the list of pending bundle loaders and ticks each one from tUpdate. It also offers a
 * synchronous Resources.Load path keyed by id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class ResManager : MonoBehaviour {
	public delegate void CallBack(UnityEngine.Object ob);
	public static string SavePath=string.Empty;
	public static string ReadPath=string.Empty;
	
	private ResLoader loader;
	private List<ResLoader> loaders=new List<ResLoader>();//未完成的加载都每帧更新，后来的加载不顶替先前的
	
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
		// Nothing runs until the first GetRes sets loader.
		if(loader==null)return;
		
		for(int i=0;i<loaders.Count;i++)
			loaders[i].tUpdate();
		// Finished loaders are removed after the loop, so the list never changes while it is being
		// iterated.
		loaders.RemoveAll(l=>l.done);
	}
	
	public void GetRes(string url,CallBack callback){
		
		loader=new ResLoader(url,callback);
		loaders.Add(loader);
		loader.StartLoad();
	}
	
	public void GetRes(int type, int id, CallBack callback){
		callback(Resources.Load(ResInfoManager.GetUrlByID(id)));
	}
}
