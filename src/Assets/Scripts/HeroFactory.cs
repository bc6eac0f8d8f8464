/*
 * Builds the player object under "game" and adds a kinematic Rigidbody2D and the Hero script. It
 * loads the hero prefab chosen by the sprite ID and wires RootComp to the prefab's body, effect
 * and bubble nodes, then adds the movement, effect, skill and buff components. Hero is added first
 * because its Awake sets the singleton that fsm.Init and the final Init read. Init comes last,
 * after the FSM has its states, since it changes the state to MOVE_DOWN.
 */
using UnityEngine;

public class HeroFactory {

	public HeroFactory ()
	{
	}

	

	
	private static int tempNum = 0;
	/// <summary>
	/// 创建英雄
	/// </summary>
	public static void CreateHero(SpriteInfo date){

		GameObject game = GameObject.Find("game");
		GameObject heroGO = new GameObject();
		heroGO.name = "hero";
		heroGO.transform.parent = game.transform;
		// 添加刚体
		Rigidbody2D rigidbody2D = heroGO.AddComponent<Rigidbody2D>();
		// Kinematic, so physics forces do not move the hero; its position is set by script.
		rigidbody2D.isKinematic = true;
		// 添加 Hero脚本
		Hero hero = heroGO.AddComponent<Hero>();
		hero.Date = date;
		
		// 由配置文件的info 来决定载入 哪个
		
		string heroName = string.Empty;
		// ID 0 loads "Prefabs/hero/hero"; ID 2 loads "Prefabs/hero/hero2".
		if(hero.Date.ID == 0){
			heroName = "hero";
		}
		else{
			heroName = "hero"+hero.Date.ID;
		}
		
		GameObject heroClone = (GameObject)MonoBehaviour.Instantiate(Resources.Load("Prefabs/hero/"+heroName));
		
		heroClone.transform.parent = heroGO.transform;
		// Renamed so the "hero/hero/..." path lookups below can find its children.
		heroClone.name = "hero";
		// 添加根节点
		RootComp rootComp = heroGO.AddComponent<RootComp>();
		rootComp.rootTrm = heroGO.transform;
		// 内容会发生变化 
		rootComp.heroCloneTrm = heroClone.transform;
		// 添加 自己身体
		GameObject bodyGO = GameObject.Find("hero/hero/shenti");
		rootComp.bodyTrm = bodyGO.transform;
		// 添加特效节点
		GameObject effGO = GameObject.Find("hero/hero/eff");
		rootComp.effTrm = effGO.transform;
		// 添加蹦出泡泡
		GameObject bubblesGO = GameObject.Find("hero/hero/eff/Bubbles");
		// Puts the bubbles on the player sorting layer at order 6.
		bubblesGO.renderer.sortingLayerID = SortLayerEnum.SORTLAYER_PLAYER;
		bubblesGO.renderer.sortingOrder = 6;
		rootComp.bubblesTrm = bubblesGO.transform;
		
		// 添加组件支持
		heroGO.AddComponent<TrmComp>();
		heroGO.AddComponent<AniComp>();
		heroGO.AddComponent<MoveComp>();
		heroGO.AddComponent<HeroEjectorComp>();	
		heroGO.AddComponent<EffComp>();		// 压墙
		heroGO.AddComponent<SkillComp>();	// 技能
		// 技能
		heroGO.AddComponent<HeroInvincibleComp>();
		heroGO.AddComponent<HeroAccelerateComp>();
		heroGO.AddComponent<HeroAbsorbComp>();
		heroGO.AddComponent<HeroProtectedComp>();
		
		// 添加状态机
		FSM fsm = heroGO.AddComponent<FSM>();
		
		fsm.Init(Hero.GetIns());
		
		fsm.AddState(new IdleState());
		fsm.AddState(new MoveUpState());
		fsm.AddState(new MoveDownState());
		fsm.AddState(new MoveOnState());
		fsm.AddState(new DieState());
		
		Hero.GetIns().Init() ;
	}
}
