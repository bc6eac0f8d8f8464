/*
 * Runs a sprite's behaviour as string-keyed states, with one current state at a time. Init stores
 * the owner and its MoveComp and re-dispatches MoveComp's move-to-end event as
 * EVENT_HERO_MOVE_ON_OVER. AddState hands the owner and MoveComp to each state, so Init has to run
 * before AddState. ChangeState calls Exit on the old state and Enter on the new one, and tUpdate
 * passes each frame to the current state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 精灵状态机：状态按 StateEnum 的 id 切换，每帧运行当前状态
/// </summary>
public class FSM : MonoEventDispather {
	TSprite owner;
	MoveComp moveComp;
	Dictionary<string, FSMState> stateDic = new Dictionary<string, FSMState>();
	FSMState curState;

	public void Init(TSprite owner){
		this.owner = owner;
		moveComp = owner.GetComponent<MoveComp>();
		if(null != moveComp)
			moveComp.eventListener += OnCompEvent;
	}

	void OnCompEvent(string str, object sender){
		if(str == MoveComp.EVENT_HERO_MOVE_TO_END)
			dispatchEvent("EVENT_HERO_MOVE_ON_OVER", sender);
	}

	/// <summary>
	/// A state added with an ID that is already registered replaces the earlier one.
	/// </summary>
	public void AddState(FSMState state){
		state.owner = owner;
		state.moveComp = moveComp;
		stateDic[state.ID] = state;
	}

	/// <summary>
	/// Asking for the current state or for an unregistered id does nothing, so Exit and Enter do
	/// not rerun for a state that is already current.
	/// </summary>
	public void ChangeState(string id, object param){
		if(IsCurrStateID(id) || !stateDic.ContainsKey(id))
			return;
		if(null != curState)
			curState.Exit();
		curState = stateDic[id];
		curState.Enter(param);
	}

	public bool IsCurrStateID(string id){
		return null != curState && curState.ID == id;
	}

	public void tUpdate(){
		if(null != curState)
			curState.tUpdate();
	}
}

public class FSMState {
	public string ID;
	public TSprite owner;

	public FSMState(string id){
		ID = id;
	}

	public MoveComp moveComp;

	/// 加速时播放加速动画，不切换
	public void PlayAni(string aniID){
		if(!owner.Date.heroInfo.bAccelerate)
			owner.aniComp.Play(aniID);
	}

	public virtual void Enter(object param){
	}
	public virtual void tUpdate(){
	}
	public virtual void Exit(){
	}
}

public class IdleState : FSMState {
	public IdleState() : base(StateEnum.STATE_IDLE){}
	public override void Enter(object param){
		PlayAni(AniEnum.ANI_IDLE);
	}
}

public class MoveUpState : FSMState {
	public MoveUpState() : base(StateEnum.STATE_MOVE_UP){}
	public override void Enter(object param){
		PlayAni(AniEnum.ANI_MOVE_UP);
		// HeroEjectorComp is looked up again on each call, and the Play here is paired with the
		// Stop in Exit.
		owner.GetComponent<HeroEjectorComp>().Play();
	}
	public override void tUpdate(){
		moveComp.MoveUp();
	}
	public override void Exit(){
		owner.GetComponent<HeroEjectorComp>().Stop();
	}
}

public class MoveDownState : FSMState {
	public MoveDownState() : base(StateEnum.STATE_MOVE_DOWN){}
	public override void Enter(object param){
		PlayAni(AniEnum.ANI_MOVE_DOWN);
	}
	public override void tUpdate(){
		moveComp.MoveDown();
	}
}

public class MoveOnState : FSMState {
	public MoveOnState() : base(StateEnum.STATE_MOVE_ON){}
	public override void Enter(object param){
		PlayAni(AniEnum.ANI_IDLE);
	}
	public override void tUpdate(){
		moveComp.Move2End();
	}
}

public class DieState : FSMState {
	public DieState() : base(StateEnum.STATE_DIE){}
	public override void Enter(object param){
		PlayAni(AniEnum.ANI_DIE);
	}
}
