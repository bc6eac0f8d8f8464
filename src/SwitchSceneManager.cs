/*
 * Drives scene loading, unloading and level switching, along with the progress shown meanwhile.
 * Each entry point switches GameState to GS_SCENE_LOADING, resets progress and picks a
 * LoadingState. ClearScene unloads over three frames by raising curResNum, and tUpdate creates the
 * hero and items once curResNum reaches its threshold. The displayed progressIndex climbs one step
 * per tick toward curResNum, and at 100 percent tUpdate switches GameState according to
 * LoadingState.
 */
using UnityEngine;
using System.Collections;


public class  SwitchSceneManager : MonoBehaviour{
	public const byte LOADING_SCENE=0;
	public const byte LOADING_UNLOAD_SCENE=1;
	public const byte LOADING_SWITCH_SCENE=2;
	public const byte LOADING_SWITCH_ROLEAT=3;
	
	private const byte LOADING_SCENE_DONG=4;
	
	private static SwitchSceneManager ins;
	public static SwitchSceneManager GetIns(){return ins;}
	
	private int totalResNum=100;
	private int progressIndex=0;	
	public int curResNum=0;
	
	private int curSceneID;
	
	public byte LoadingState=0;
	
	public int GetLoadPercent(){
		// Integer percent: with totalResNum 200 and progressIndex 150 it returns 75.
		return progressIndex*100/totalResNum;
	}
	
	private void ResetProgress(){
		progressIndex=0;
		curResNum=0;
	}
	

	void Awake () {
		ins=this;
	}
	
	void OnDestroy(){
		ins=null;
	}

	/// <summary>
	/// Loads directly without ClearScene. This class adds nothing to curResNum in this mode, and
	/// tUpdate waits for it to reach 95.
	/// </summary>
	public void SwitchScene(int level){ 
		GameState.GetIns().SwitchState(GameState.GS_SCENE_LOADING);
		ResetProgress();
		curSceneID=level;
		totalResNum=100;
		LoadingState=LOADING_SCENE;
		SceneManager.GetIns().LoadScene(level);		
	}
	
	void InitSkillAttr(){
		Hero h=Hero.GetIns();
		// The magnet duration is the count times one plus the skill bonus, so a count of 5 with a
		// bonus of 2 gives 15.
		h.heroProtectedComp.DurSec=UtilsShare.GetUtils().my_Invincible_cout+UtilsShare.GetUtils().my_skill_add_Invincible;
		h.heroAccelerateComp.DurSec=UtilsShare.GetUtils().my_FlyingShoes_cout;
		h.heroAbsorbComp.DurSec=UtilsShare.GetUtils().my_Magnet_cout+UtilsShare.GetUtils().my_Magnet_cout*UtilsShare.GetUtils().my_skill_add_Magnet;
	}
	
	public void UnloadScene2RoleAttr(){
		GameState.GetIns().SwitchState(GameState.GS_SCENE_LOADING);
		
		LoadingState=LOADING_SWITCH_ROLEAT;
		ResetProgress();
		
		totalResNum=100;
		StartCoroutine("ClearScene");
	}
	
	public void Switch2NextLevel(int level){
		GameState.GetIns().SwitchState(GameState.GS_SCENE_LOADING);
		
		ResetProgress();
		LoadingState=LOADING_SWITCH_SCENE;
		curSceneID=level;
		// Uses a doubled scale: ClearScene fills the first 100, then tUpdate starts the next
		// level's load and waits for 195.
		totalResNum=200;
		StartCoroutine("ClearScene");
	}
	
	public void UnloadScene(){
		GameState.GetIns().SwitchState(GameState.GS_SCENE_LOADING);
		LoadingState=LOADING_UNLOAD_SCENE;
		
		ResetProgress();
		
		totalResNum=100;
		StartCoroutine("ClearScene");
	}
	
	private void loadItems(){
		MapInfo m=SceneManager.GetIns().mapInfo;
		if(m.bHasItemAccelerate){
			SpriteInfo i=new SpriteInfo();
			i.Name="ItemAccelete";
			i.ResID=0;
			i.MoveSpeed=0.03f;
			Item item=ItemFactory.CreateItem(i);
			ItemManager.GetIns().AddItem(item);
		}
		
		if(m.bHasItemProtec){
			SpriteInfo i=new SpriteInfo();
			i.Name="Protected";
			i.ResID=1;
			i.MoveSpeed=0.03f;
			Item item=ItemFactory.CreateItem(i);
			ItemManager.GetIns().AddItem(item);
		}
		
		if(m.bHasItemAbsorb){
			SpriteInfo i=new SpriteInfo();
			i.Name="Absorb";
			i.ResID=2;
			i.MoveSpeed=0.03f;
			Item item=ItemFactory.CreateItem(i);
			ItemManager.GetIns().AddItem(item);
		}
		
		if(m.bHasItemDouble){
			
		}
	}
	
	/// <summary>
	/// Each yield spreads the teardown over separate frames, adding 25, 25 and 50 so that curResNum
	/// reaches 100.
	/// </summary>
	IEnumerator ClearScene(){ 
		SceneManager.GetIns().UnLoadScene();		
		curResNum+=25;
		yield return 0;
		
		DestroyImmediate(Hero.GetIns().gameObject);
		

		SpriteManager.GetIns().Unload();
		ItemManager.GetIns().ClearItemList();
		// The factory ID counters go back to 0 for the next scene.
		ItemFactory.ItemIDCounter=0;
		SceneSprFactory.SceneSprIDCounter=0;
		TorpedoFactory.TorpedoIDCounter=0;
		PoolManager.GetIns().Clear();
		
		curResNum+=25;
		yield return 0;

		// Runs after every object is destroyed, so assets that only those objects referenced can
		// be released.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		curResNum+=50;
		yield return 0;
	}
	
	public void tUpdate(){
		if(LoadingState==LOADING_SCENE){
			if(curResNum>=95){
				GameCounter.GetIns().Reset();
				SpriteInfo info=new SpriteInfo();
				info.ID=UtilsShare.GetUtils().hero_role_id;
				info.heroInfo=new HeroInfo();
				info.heroInfo.Hp=UtilsShare.GetUtils().my_hp_cout;
				HeroFactory.CreateHero(info);
				
			
				loadItems();
				LoadingState=LOADING_SCENE_DONG;
				
				curResNum=100;
				
				InitSkillAttr();
			}				
		}
		else if(LoadingState==LOADING_SWITCH_SCENE){
			// Below 195, LoadScene is called on every tick for as long as curResNum stays exactly
			// 100.
			if(curResNum>=195){
				GameCounter.GetIns().Reset();
				SpriteInfo info=new SpriteInfo();
				info.ID=UtilsShare.GetUtils().hero_role_id;
				info.heroInfo=new HeroInfo();
				info.heroInfo.Hp=UtilsShare.GetUtils().my_hp_cout;
				HeroFactory.CreateHero(info);
				
				loadItems();
				LoadingState=LOADING_SCENE_DONG;
				
				curResNum=200;
				
				InitSkillAttr();
			}
			else if(curResNum==100)
				SceneManager.GetIns().LoadScene(curSceneID);
		}
		
		// Moves one step per tick, so a 200-unit switch needs at least 200 ticks to reach 100
		// percent.
		if(curResNum>progressIndex){
			progressIndex++;
		}
		if(GetLoadPercent()>=100){
			// LOADING_SCENE and LOADING_SWITCH_SCENE both end as LOADING_SCENE_DONG, which leads
			// to GS_GETREADY.
			if(LoadingState==LOADING_SCENE_DONG){

				GameState.GetIns().SwitchState(GameState.GS_GETREADY);
			}
			else if(LoadingState==LOADING_UNLOAD_SCENE){
				GameState.GetIns().SwitchState(GameState.GS_GAME_MENU);
			}
			else if(LoadingState==LOADING_SWITCH_ROLEAT){
				GameState.GetIns().SwitchState(GameState.GS_ATTRIBUTEUPGRADE);
			}
		}
	}
}
