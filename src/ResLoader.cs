/*
 * Loads an asset bundle file in two phases. StartLoad reads the whole file off the main thread
 * with chained asynchronous FileStream reads. Then tUpdate, ticked by ResManager, builds the
 * bundle from memory once reading ends and waits for it to finish. ReturnObject passes the
 * bundle's main asset, or null, to the callback and sets done so the manager drops this loader.
 */
using UnityEngine;
using System;


using System.IO;

public class ResLoader  {
	private string fileName="E:/t434/Assets/Res/f.unity3d";
	private FileStream fs;
	private byte[] bytes;
	
	private AssetBundleCreateRequest abcr;
	public AssetBundle theAssetBundle;
	public bool done;//回调已交出，ResManager 不再更新它
	private volatile bool bReadDone;//读完文件后置位，由主线程 tUpdate 创建 bundle
	private int readTotal;
	
	private ResManager.CallBack func;
	
	public ResLoader(string url,ResManager.CallBack callBack){
		fileName=url;
		func=callBack;
	}
	
	public void StartLoad(){
		ReadBundle();
	}
		
	public void tUpdate(){
		if(!bReadDone)return;
		
		if(abcr==null){
			abcr=AssetBundle.CreateFromMemory(bytes);
			
			if(abcr==null){
					Debug.Log("abcr==null");
			}
			else if(abcr.isDone==false){
				Debug.Log("abcr未完成");
			}
		}
		
		if((abcr!=null)&&abcr.isDone){
			Debug.Log(string.Format("[loader]----"));
			// Cleared before returning so later ticks do not deliver the result a second time.
			bReadDone=false;
			ReturnObject();
			return;
		}
	}
	
	private void ReadBundle(){
		try {
		    this.fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);  
		} catch (Exception e) {
		    this.fs = null;
		    Debug.LogError("!!!!!TPCFSReader.严重BUG!!! 文件读取失败" + fileName + " " + e.ToString());
		    done=true;
		    // A file that cannot be opened reports null at once, inside StartLoad.
		    func(null);
		}
		if(this.fs != null) {
		    bytes = new byte[(int)(this.fs.Length)];
		    fs.BeginRead(bytes, 0, bytes.Length, new AsyncCallback(OnReadFileOK), fs);  
		}
	}
	
	private void OnReadFileOK(IAsyncResult ar){		
		int readLength=fs.EndRead(ar);
		readTotal+=readLength;
		// Reads chain until the buffer is full or a read returns 0. A 1000-byte file read as 600
		// and then 400 bytes ends with readTotal at 1000.
		if(readTotal==bytes.Length||readLength==0){ 
			fs.Close();
			if(bytes==null){
				Debug.Log("bytes == null");
			}
			
			if(bytes.Length==0){
				Debug.Log("读取文件失败");
			}							
			
			Debug.Log(string.Format("[loader]----readLength:{0}  bytes.len:{1}",readTotal,bytes.Length));
			
			bReadDone=true;
			return;
		}
		fs.BeginRead(bytes, readTotal, bytes.Length-readTotal, new AsyncCallback(OnReadFileOK), fs);		
	}
	
	private void ReturnObject(){
		Debug.Log("Load Success!!!!!!");
		
		if(abcr.assetBundle!=null)
			theAssetBundle=abcr.assetBundle;
		
		UnityEngine.Object ob=theAssetBundle!=null?theAssetBundle.mainAsset:null;
	
		
		done=true;
		func(ob);
	}
	
	
}
