/*
 * Creates game sprites by type and keeps each one in two places: a list, for per-frame updates in
 * order, and a dictionary keyed by info ID, for lookup and removal. CreateSprite adds the matching
 * component under this object and registers it. Del and Unload tear sprites down, and tUpdate
 * ticks them only while the game state is GS_PLAYING.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteManager : MonoBehaviour{
	public const byte SPRITE_TYPE_HERO=0;
	public const byte SPRITE_TYPE_BOSS=1;
	public const byte SPRITE_TYPE_TORPEDO=2;
	public const byte SPRITE_TYPE_ITEM=3;
	public const byte SPRITE_TYPE_SCENE=4;
		
	public Dictionary<int,TSprite> spriteDic=new Dictionary<int, TSprite>();
	public List<TSprite> spriteList=new List<TSprite>();
	
	private Transform trm;
	
	private static SpriteManager ins;
	public static SpriteManager GetIns(){return ins;}
	
	void Awake(){
		ins=this;
		trm=transform;
	}
	
	void OnDestroy(){
		ins=null;
	}
	
	public GameObject CreateSprite(SpriteInfo date){
		
		GameObject spr=new GameObject();
		spr.transform.parent=transform;
		
		
		// An unknown Type returns a bare GameObject that is never registered.
		switch(date.Type){
		case SPRITE_TYPE_HERO:	
			Hero h=spr.AddComponent<Hero>();
			h.Date=date;
			this.Add(h);
			break;
		case SPRITE_TYPE_BOSS:
			Boss b=spr.AddComponent<Boss>();
			b.Date=date;
			this.Add(b);					
			break;
		case SPRITE_TYPE_TORPEDO:
			Torpedo t=spr.AddComponent<Torpedo>();
			t.Date=date;
			this.Add(t);
			break;
		case SPRITE_TYPE_ITEM:
			Item i=spr.AddComponent<Item>();
			i.Date=date;
			this.Add(i);
			break;
		case SPRITE_TYPE_SCENE:
			SceneSprite s=spr.AddComponent<SceneSprite>();
			s.Date=date;
			this.Add(s);
			break;
		}
		return spr;
	}
	
	public void Add(TSprite spr){
		if(spriteDic==null){
			Log.e("spriteDic  null");		
		}
		if(spr==null){
			Log.e("spr  null");	
		}
		if(spr.Date==null){
			Log.e("spr.Date  null");		
		}
		// A duplicate ID is ignored, so the first sprite with that ID stays registered; the later
		// GameObject is still created but goes untracked.
		if(!spriteDic.ContainsKey(spr.Date.ID)){
			spriteList.Add(spr);
			spriteDic.Add(spr.Date.ID,spr);
		}
	}
	
	public void Del(int id){
		if(spriteDic.ContainsKey(id)){
			// The sprite's own Clear runs before it leaves both collections.
			spriteDic[id].Clear();
			spriteList.Remove(spriteDic[id]);
			
			spriteDic.Remove(id);
		}
	}
	
	public TSprite Get(int sprID){
		if(spriteDic.ContainsKey(sprID)){
			return spriteDic[sprID];
		}
		else{
			Log.v("未获取到id为:{0}的精灵",""+sprID);
			return null;
		}
	}
	
	public TSprite Get(string name){
		return null;
	}
	
	public void tUpdate(){
		if(!GameState.GetIns().IsCurState(GameState.GS_PLAYING))return;
		
		for(int i=0;i<spriteList.Count;i++){
			spriteList[i].tUpdate();
		}
	}
	
	public void Unload(){
		for(int i=0;i<spriteList.Count;i++){
			// Each sprite's GameObject is destroyed at once, and then both collections are
			// emptied.
			DestroyImmediate(spriteList[i].gameObject);
		}
		spriteDic.Clear();
		spriteList.Clear();
	}
	
}
