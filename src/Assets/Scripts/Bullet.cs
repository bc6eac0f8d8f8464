/*
 * Runs a bullet as a five-state machine (idle, before shoot, shooting, after shoot, recycle) held
 * in curState and preState. SetState fires an exit hook and then a one-time On hook for the new
 * state. tUpdate runs the matching Do hook every frame, checks edges only while shooting, and then
 * updates trmComp. All hooks are empty virtuals for subclasses to fill. MoveLine is the one
 * movement helper with a body.
 */
using UnityEngine; 

public class Bullet : TSprite
{
	/************************************************************状态****************************************************/
	public const byte IDLE = 0;
	public const byte BEFORE_SHOOT = 1;
	public const byte SHOOTING = 2;
	public const byte AFTER_SHOOT = 3;
	public const byte RECYCLE = 4;
	private byte curState = IDLE;
	private byte preState = IDLE;
    /************************************************************状态****************************************************/
	public Transform BulletRootTrm = null;
	public Transform BulletModleTrm = null;
	public Transform BulletEffTrm = null;
	public Transform BulletEffTailTrm = null;
	public Transform BulletEffBombTrm = null;
	
	/// <summary>
	/// 设置子弹 状态
	/// </summary>
	/// <param name="state">State.</param>
	public void SetState(byte state)
	{
		// A request for the current state returns early, so On hooks fire only on a real change.
		if (state == curState)
			return;
			
		// The exit hook runs before preState and curState are overwritten.
		OnExit();
		preState = curState;
		curState = state;
		switch (curState)
		{
		case IDLE:
			OnIdLE();
			break;
        case BEFORE_SHOOT:
			OnBeforShoot();
            break;
        case SHOOTING:
			OnShooting();
            break;
        case AFTER_SHOOT:
			OnAfterShoot();
            break;
        case RECYCLE:
			OnRecycle();
            break;
		}

	}
	
	
	/// <summary>
	/// Tupdate this instance. sprite 的update 
	/// </summary>
	public override void tUpdate ()
	{
		// Per-frame dispatch; only SHOOTING adds CheckEdge after its Do hook.
		switch (curState)
		{
		case IDLE:
			DoIdLE();
			break;
        case BEFORE_SHOOT:
			DoBeforShoot();
            break;
        case SHOOTING:
			DoShooting();
			CheckEdge();
            break;
        case AFTER_SHOOT:
			DoAfterShoot();
            break;
        case RECYCLE:
			DoRecycle();
            break;
		}
		// Runs after the state step, so any change the step made to trmComp.x is already in place.
		trmComp.tUpdate();
		
	}
	/// <summary>
	/// Checks the edge. 检查边界
	/// </summary>
	public virtual void CheckEdge(){
		
	}
	public virtual void Init(){
		
	}
	
	/// <summary>
	/// Switches on preState; every case is empty here, so subclasses override this to add exit
	/// work.
	/// </summary>
	public virtual void OnExit(){
		switch(preState){
			case IDLE : 
				break;
			case BEFORE_SHOOT : 
				break;		
			case SHOOTING :
				break;
			case AFTER_SHOOT :
				break;
		}
	}
	
	
	/*************** ON **********************/
	public virtual void OnIdLE(){
		
	}
	/// <summary>
	/// On hooks run once, from SetState; Do hooks below run every frame, from tUpdate.
	/// </summary>
	public virtual void OnBeforShoot(){
		
	}
	public virtual void OnShooting(){
		
	}
	public virtual void OnAfterShoot(){
		
	}
	public virtual void OnRecycle(){
		
	}
	/******************* DO ************************/
	// 动画
	public virtual void DoIdLE(){
		
	}
	public virtual void DoBeforShoot(){
		
	}
	public virtual void DoShooting(){
		
	}
	public virtual void DoAfterShoot(){
		
	}
	public virtual void DoRecycle(){
		
	}
	
	
	/// <summary>
	/// Moves the line. 直线射击
	/// </summary>
	/// <param name="speed">Speed.</param>
	public void MoveLine(float speed,bool bRight){
		// The step scales with Time.deltaTime, so speed is units per second; speed 5 at deltaTime
		// 0.02 moves x by 0.1, rightward when bRight is true.
		if(bRight)
			trmComp.x += speed*Time.deltaTime;
		else
			trmComp.x -= speed*Time.deltaTime;
	}
	/// <summary>
	/// Moves the curve. 曲线射击
	/// </summary>
	public void MoveCurve(){
		
	}
	public void Move2Target(Transform trm){
		
	}
	public override void Clear ()
	{
		base.Clear ();
	}
}
