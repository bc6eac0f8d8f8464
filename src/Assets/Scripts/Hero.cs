/*
 * Drives the player sprite, a static singleton set in Awake and cleared in OnDestroy. Movement
 * runs through an FSM whose states it switches by ID. Init subscribes to FSM and scene events, so
 * that scene arrival moves the hero into "MOVE_ON" and the FSM's finish event switches the game to
 * success. OnTriggerEnter2D collects coins, stars and items, destroys obstacles and routes damage
 * through ProcessHeroBeHurt. That method reads and writes the shared Date.heroInfo buff flags and
 * Hp. Each tUpdate runs the base update and then the four buff components. Init needs the FSM
 * attached first, and OnDestroy removes the handlers Init added.
 */
using UnityEngine;
using System.Collections.Generic;
public class Hero :TSprite {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so GetIns returns null before the hero wakes or after
	/// it is destroyed.
	/// </summary>
	private static Hero ins;
	/// <summary>
	/// Buff components, fetched lazily and cached by the properties near the end.
	/// </summary>
	private HeroInvincibleComp _heroInvincibleComp;
	private HeroAccelerateComp _heroAccelerateComp;
	private HeroAbsorbComp _heroAbsorbComp;
	private HeroProtectedComp _heroProtectedComp;
	int[] skillID = {0,1,2,3,4};
    public static Hero GetIns(){
		return ins;
	}
	
	void Awake(){
		ins = this;	
		
	}
	
	/// <summary>
	/// Removes the handlers Init added; the scene manager is null-checked because its singleton may
	/// already be gone.
	/// </summary>
	public void OnDestroy(){
		ins = null;
		
		
		fsm.eventListener -= OnFsmEvent;

		if(SceneManager.GetIns()!=null)
			SceneManager.GetIns().eventListener -= OnGameArrived;
	}
	
	
	/// <summary>
	/// Call after the FSM is attached: it subscribes, starts in MOVE_DOWN and places the hero at x
	/// = -4 with its current y and z, both directly and in trmComp.x.
	/// </summary>
	public override void Init ()
	{
		fsm.eventListener += OnFsmEvent;
		
		fsm.ChangeState("MOVE_DOWN",null);
		
		
		SceneManager.GetIns().eventListener += OnGameArrived;
		
		trmComp.ForceSetPosition(new Vector3(-4,this.transform.position.y,this.transform.position.z));
		trmComp.x = -4f;
	}
	
	/// <summary>
	/// 重置函数这里
	/// </summary>
	public void Reset(){		
		// Clears every buff flag and the protect count in shared heroInfo; Hp is left as it is.
		fsm.ChangeState("MOVE_DOWN",null);
		
		Date.heroInfo.bAbsorb = false;
		Date.heroInfo.bAccelerate = false;
		Date.heroInfo.bDouble = false;
		Date.heroInfo.bInvincible = false;
		Date.heroInfo.ProtectNum = 0;
		
		Date.heroInfo.bRage = false;
		
	}
	


	/// <summary>
	/// 监听事碰
	/// </summary>
	public void OnFsmEvent(string str,object sender=null){
		
		// Only EVENT_HERO_MOVE_ON_OVER is handled, and it switches the game to success; other
		// events are ignored.
		switch(str){
		case "EVENT_HERO_MOVE_ON_OVER":
			GameState.GetIns().SwitchState(GameState.GS_SUCCESS) ;
			break;
		}
		
	}
	
	/// <summary>
	/// 监听触发事件
	/// </summary>
	/// <param name="str">String.</param>
	/// <param name="sender">Sender.</param>
	public void OnGameArrived(string str,object sender=null){
		// Entering MOVE_ON also blocks input and collisions through CanInput and CanColide.
		switch(str){
			case "EVENT_GAME_ARRIVED":
				fsm.ChangeState("MOVE_ON",null);
				break;
		
		}
	}
	
	public void OnHeroDie(){
		
		// The death is counted before the game switches to the resurrection state.
		GameCounter.GetIns().AddDieNum();
		GameState.GetIns().SwitchState(GameState.GS_RESURRECTION);
	}
	
	/// <summary>
	/// 是否可以操作
	/// </summary>
	public bool CanInput(){
		// Input needs both the playing game state and any hero state other than MOVE_ON.
		bool bFlag = true;
		
		if(!GameState.GetIns().IsCurState(GameState.GS_PLAYING))
			bFlag = false;
		
		if(fsm.IsCurrStateID("MOVE_ON")){
			bFlag = false;
		}
		return bFlag;
	}
	
	/// <summary>
	/// 是否可以碰撞
	/// </summary>
	/// <returns><c>true</c>, if colide was caned, <c>false</c> otherwise.</returns>
	public bool CanColide(){
		if(fsm.IsCurrStateID("MOVE_ON")){
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Hs the be hurt. 主角受伤
	/// </summary>
	private void ProcessHeroBeHurt(){
		// Invincibility or acceleration cancels the hit entirely. A protected hero loses one
		// ProtectNum and gets no invincibility. Otherwise Hp drops by one and the screen shakes.
		// Below 1 Hp, first a percentage roll, then a Renascence charge can restore Hp to 2; both
		// return early, so neither grants invincibility.
		if(!Date.heroInfo.bInvincible && !Date.heroInfo.bAccelerate){
			
			
			if(Date.heroInfo.bProtected){
				Date.heroInfo.ProtectNum--;
				
				return;
			}
			
			
			Date.heroInfo.Hp--;

			CameraManager.GetIns().SetScreenShake(0.5f,0);

			if(Date.heroInfo.Hp<=0){
				// Random.Range with ints excludes the maximum, so this is 0 to 99; if
				// my_skill_God_bless is 20, rolls 0 to 19 save the hero.
				int fanjiValue  = UnityEngine.Random.Range(0,100);
				if(fanjiValue< UtilsShare.GetUtils().my_skill_God_bless)
				{
					UtilsShare.GetUtils().addGameSkillBuff (1); 
					Date.heroInfo.Hp = 2;
					return;
				}

				
				
				if( UtilsShare.GetUtils().my_skill_Renascence > 0  )
				{
					// Each rescue uses up one charge, so once the count reaches 0 this path is
					// skipped.
					UtilsShare.GetUtils().my_skill_Renascence -- ; 
					
					UtilsShare.GetUtils().addGameSkillBuff (2); 
					
					Date.heroInfo.Hp =2 ;
					
					return;
				}
				/// 主角死亡
				OnHeroDie();
				
			}
			
			// Reached after a non-fatal hit and also after OnHeroDie, since the death branch does
			// not return.
			heroInvincibleComp.SetInvincible(true);
			
			
		}
	}
	/// <summary>
	/// 掉血
	/// </summary>
	public void ReduceHP(){
		
			// Removes one Hp directly, skipping buffs, shake and the death check.
			Date.heroInfo.Hp--;
	}
	
	/// <summary>
	/// Moves the up. 向上移动
	/// </summary>
	public void MoveUp(){
		
		fsm.ChangeState("MOVE_UP",null);
		
	}
	/// <summary>
	/// Moves the down. 向下移动
	/// </summary>
	public void MoveDown(){
		
		fsm.ChangeState("MOVE_DOWN",null);
		
	}
	/// <summary>
	/// Uses the skill.技能使用
	/// </summary>
	/// <param name="skillID">Skill I.</param>
	/// <param name="attacker">Attacker.</param>
	/// <param name="target">Target.</param>
	public void UseSkill(int skillID,GameObject attacker,GameObject target){
		
		// Passes the call straight to skillComp.
		skillComp.UseSkill(skillID,attacker,target);

	}
	/// <summary>
	/// Uses the skill.
	/// </summary>
	/// <param name="skillID">Skill I.</param>
	public void UseSkill(int skillID){
		// The hero is the attacker and there is no target.
		UseSkill(skillID,this.gameObject,null);
	}

	/// <summary>
	/// Uses the bomb.
	/// </summary>
	public void UseBomb(){
		
		/// 添加炸弹效果皮套
		SceneSpriteManager.GetIns().AddSpr2Scene(SceneSpriteManager.RES_INFO_BOMB,1.6f,Vector3.zero);
		
		// 延迟0.6秒 设置炸弹功能的生效
		Invoke("Bomb", 0.6f);
		
	}
	
	/// <summary>
	/// Called by name from Invoke, so renaming it breaks the delayed bomb. Each active obstacle
	/// element plays its particles, hides its model, loses its collider and shows its bombeff
	/// child. A kill is counted only if its model was still visible, so elements already destroyed
	/// are not counted twice. Sprites named exactly "Torpedo" are then blown up the same way but
	/// add no kill count.
	/// </summary>
	private void Bomb(){
		
		// 炸弹 炸场上的元素 
		List<GameObject> obsList = SceneManager.GetIns().CurObsList;
		ParticleSystem mParticleSystem;
		for(int i=0;i<obsList.Count;i++){
			List<GameObject> goList = obsList[i].GetComponent<Obstacles>().ObsGOList;
			for(int j=0;j<goList.Count;j++){
				GameObject temp = goList[j];
				if(temp.activeSelf){
					
					mParticleSystem = temp.GetComponentInChildren<ParticleSystem>();
					if(null != mParticleSystem){
						mParticleSystem.Play();
					}
					
					/// 获得模型
					Transform modleTrm = temp.transform.FindChild("modle");
					if(null != modleTrm && modleTrm.gameObject.activeSelf){
						modleTrm.gameObject.SetActive(false);
						
						temp.collider2D.enabled = false;
						GameCounter.GetIns().AddKillMonsterNum(1);
					}
					/// 获得eff
					Transform effTrm = temp.transform.FindChild("eff");
					// 激活特效
					if(effTrm != null){					
						Transform oppTrm = effTrm.FindChild("bombeff");
						if(oppTrm != null){
							oppTrm.gameObject.SetActive(true);	
						}
					}
				}	
			}
		}
		// 击杀子弹 
		List<TSprite> tempSpriteList = SpriteManager.GetIns().spriteList;
		for(int i=0;i<tempSpriteList.Count;i++){
			GameObject torpedoGo;
			if(tempSpriteList[i].gameObject.name.Equals("Torpedo")){
				torpedoGo = tempSpriteList[i].gameObject;	
			}
			else
				continue;
			mParticleSystem = torpedoGo.GetComponentInChildren<ParticleSystem>();
			if(null != mParticleSystem){
				mParticleSystem.Play();
			}
			/// 获得模型
			Transform modleTrm = torpedoGo.transform.FindChild("modle");
			// A torpedo with no "modle" child is deactivated as a whole.
			if(null == modleTrm){
				torpedoGo.SetActive(false);
			}
			else
				modleTrm.gameObject.SetActive(false);/// 获得eff
			Transform effTrm = torpedoGo.transform.FindChild("eff");
			// 激活特效
			if(effTrm != null){					
				Transform oppTrm = effTrm.FindChild("bombeff");
				if(oppTrm != null){
					oppTrm.gameObject.SetActive(true);	
				}
			}
			
		}
		
	}
	
	
	
	/// <summary>
	/// Base update first, then each buff component ticks once per frame.
	/// </summary>
	public override void tUpdate ()
	{
		base.tUpdate ();
		heroInvincibleComp.tUpdate();
		heroAccelerateComp.tUpdate();
		heroAbsorbComp.tUpdate();

		heroProtectedComp.tUpdate();
	}
	
	/// <summary>
	/// Has no body and does not call base.Clear.
	/// </summary>
	public override void Clear ()
	{
		
	}


	
	/// <summary>
	/// Each property calls GetComponent on first use and caches the result; it tries again while
	/// the result is null.
	/// </summary>
	public HeroInvincibleComp heroInvincibleComp{

		get{
			if(null == _heroInvincibleComp){
				_heroInvincibleComp = this.GetComponent<HeroInvincibleComp>();	
			}
			return _heroInvincibleComp;
		}
	}
	
	public HeroAccelerateComp heroAccelerateComp
	{
		
		get{
			if(null == _heroAccelerateComp){
				_heroAccelerateComp = this.GetComponent<HeroAccelerateComp>();	
			}
			return _heroAccelerateComp;
		}
	}
	
	public HeroAbsorbComp heroAbsorbComp{
		get{
			if(null == _heroAbsorbComp){
				_heroAbsorbComp = this.GetComponent<HeroAbsorbComp>();	
			}
			return _heroAbsorbComp;
		}
	}
	
	public HeroProtectedComp heroProtectedComp{
		get{
			if(null == _heroProtectedComp){
				_heroProtectedComp = this.GetComponent<HeroProtectedComp>();	
			}
			return _heroProtectedComp;
		}
	}

	/// <summary>
	/// 返回主角到目标的距离
	/// </summary>
	/// <param name="targetTrm">Target trm.</param>
	public float GetDistance(Transform targetTrm){
		
		// Straight-line world-space distance between the two transform positions.
		float dis = Vector3.Distance(targetTrm.position,this.transform.position);
		return dis;
	}
	/// <summary>
	/// 当主角碰撞时
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter2D(Collider2D other){    
		// No collisions are handled during MOVE_ON.
		if(!CanColide()){
			return;	
		}
		
		GameObject otherGO =	other.gameObject;
		
		ParticleSystem particleSys;
		switch(other.tag){
			// The coin shows its effect, plays particles and hides its model. Its collider is
			// disabled so it cannot be collected twice. A collider named "coin2" is worth 2 and
			// any other is worth 1.
			case "tagcoin":
	
				otherGO.transform.FindChild("eff").gameObject.SetActive(true);

				particleSys = otherGO.GetComponentInChildren<ParticleSystem>();
				if(null != particleSys){
					particleSys.Play();
				}
				otherGO.transform.FindChild("modle").gameObject.SetActive(false);
				
				int coinV = 1;
			
				if(other.collider2D.name.Equals("coin2")){
					coinV = 2;
				}
				
				other.collider2D.enabled = false;

				GameCounter.GetIns().AddCoin(coinV);
							
				break;
			// Handled the same way as coins; a collider named "star2" is worth 2.
			case "tagstar":
				//其他类型的星星
				
				otherGO.transform.FindChild("eff").gameObject.SetActive(true);

				particleSys = otherGO.GetComponentInChildren<ParticleSystem>();
				if(null != particleSys){
					particleSys.Play();
				}
				otherGO.transform.FindChild("modle").gameObject.SetActive(false);
				
				
				int starV = 1;
				
				if(other.collider2D.name.Equals("star2")){
					starV = 2;
				}
				
				other.collider2D.enabled = false;

				GameCounter.GetIns().AddStar(starV);
				
				break;
			// Monsters are destroyed and counted as kills, but still hurt the hero.
			case "tagobsmonster"://虫子
				
				particleSys = otherGO.GetComponentInChildren<ParticleSystem>();
				if(null != particleSys){
					particleSys.Play();
				}
				
				
				otherGO.transform.FindChild("modle").gameObject.SetActive(false);
				
				other.collider2D.enabled = false;
				Transform effTrm = otherGO.transform.FindChild("eff");
				// 激活特效
				if(effTrm != null){					
					Transform oppTrm = effTrm.FindChild("bombeff");
					if(oppTrm != null){
						oppTrm.gameObject.SetActive(true);	
					}
				}
				
				GameCounter.GetIns().AddKillMonsterNum(1);
				
				ProcessHeroBeHurt();
				
				break;
			// The model is hidden, or the whole object if it has no "modle" child; the collider is
			// disabled before the hit is applied.
			case "tagobs":// 障碍物
				
				
				particleSys = otherGO.GetComponentInChildren<ParticleSystem>();
				if(null != particleSys){
					particleSys.Play();
				}

				/// 获得otherGO下面的模型
				Transform modle = otherGO.transform.FindChild("modle");
				
				if(null == modle){
					other.gameObject.SetActive(false);	
				}else{
				// 激活|关闭模式
					modle.gameObject.SetActive(false);
					
				}

				other.collider2D.enabled = false;
				
				effTrm = otherGO.transform.FindChild("eff");
				// 激活特效
				if(effTrm != null){					
					Transform oppTrm = effTrm.FindChild("bombeff");
					if(oppTrm != null){
						oppTrm.gameObject.SetActive(true);	
					}
				}
				
				ProcessHeroBeHurt();
				
				break;
			// Same hide-and-hurt as above, without particles or the bomb effect.
			case "tagzhangai":// 障碍物
				
				/// 获得otherGO下面的模型
				modle = otherGO.transform.FindChild("modle");
				if(null == modle){
					other.gameObject.SetActive(false);	
				}else{
					// 激活|关闭模式
					modle.gameObject.SetActive(false);
				}

				other.collider2D.enabled = false;
				ProcessHeroBeHurt();
				
				break;
			// Item colliders sit on a child, so the Item script is read from the parent, marked
			// BE_GET and passed to ItemManager.
			case "tagaccelerate":
				// 主角上浮 无敌
				heroAccelerateComp.SetAccelerate();
				Item otherItem =  otherGO.transform.parent.gameObject.GetComponent<Item>();
				otherItem.State = Item.BE_GET;
				ItemManager.GetIns().AddItem(otherItem);
				
				GameCounter.GetIns().AddItemAccelerateNum();
				break;
			case "tagabsorb":
				heroAbsorbComp.SetHeroAbsorb();
				otherItem =  otherGO.transform.parent.gameObject.GetComponent<Item>();
				otherItem.State = Item.BE_GET;
				ItemManager.GetIns().AddItem(otherItem);
				GameCounter.GetIns().AddItemAbsorbNum();
				break;
			case "tagprotected":
				heroProtectedComp.SetProtected();
				otherItem =  otherGO.transform.parent.gameObject.GetComponent<Item>();
				otherItem.State = Item.BE_GET;
				ItemManager.GetIns().AddItem(otherItem);
				
				GameCounter.GetIns().AddItemProtectedNum();
				
				break;
			// Collected like the other items, but no buff component is triggered here.
			case "tagrevive":
				otherItem =  otherGO.transform.parent.gameObject.GetComponent<Item>();
				otherItem.State = Item.BE_GET;
				ItemManager.GetIns().AddItem(otherItem);
			
				GameCounter.GetIns().AddItemProtectedNum();

				break;
		}
		
	}
	

}
