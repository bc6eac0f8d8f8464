/*
 * Base class for game sprites. It caches sibling components on first use and, each frame, runs the
 * FSM and then the TrmComp. Create sets the SpriteInfo's type and ID, instantiates the prefab
 * found by its ResID, and parents it under SpriteManager. It then adds TrmComp and the sprite
 * component and registers the sprite.
 */
using UnityEngine;

/// <summary>
/// 精灵基类：英雄、道具、鱼雷、场景精灵
/// </summary>
public class TSprite : MonoEventDispather {
	SpriteInfo _date;
	public SpriteInfo Date {
		get { return _date; }
		set { _date = value; }
	}

	TrmComp _trmComp;
	public TrmComp trmComp {
		get {
			// A missing component leaves the field null, so it is looked up again on the next
			// access.
			if (null == _trmComp)
				_trmComp = GetComponent<TrmComp> ();
			return _trmComp;
		}
	}
	AniComp _aniComp;
	public AniComp aniComp {
		get {
			if (null == _aniComp)
				_aniComp = GetComponent<AniComp> ();
			return _aniComp;
		}
	}
	EffComp _effComp;
	public EffComp effComp {
		get {
			if (null == _effComp)
				_effComp = GetComponent<EffComp> ();
			return _effComp;
		}
	}
	SkillComp _skillComp;
	public SkillComp skillComp {
		get {
			if (null == _skillComp)
				_skillComp = GetComponent<SkillComp> ();
			return _skillComp;
		}
	}
	FSM _fsm;
	public FSM fsm {
		get {
			if (null == _fsm)
				_fsm = GetComponent<FSM> ();
			return _fsm;
		}
	}

	public virtual void Init(){
	}

	public virtual void tUpdate(){
		if (null != fsm)
			fsm.tUpdate ();
		trmComp.tUpdate ();
	}

	public virtual void Clear(){
		Date.Clear ();
		Destroy (gameObject);
	}

	/// <summary>
	/// 工厂共用：实例化资源 info.ResID，加上精灵组件与 TrmComp，注册到 SpriteManager
	/// </summary>
	public static T Create<T>(SpriteInfo info, byte type, int idCounter) where T : TSprite {
		info.Type = type;
		// For example, type 3 with counter 42 gives the ID 30042.
		info.ID = type * 10000 + idCounter;
		GameObject go = Instantiate (Resources.Load (ResInfoManager.GetUrlByID (info.ResID))) as GameObject;
		go.name = info.Name;
		go.transform.parent = SpriteManager.GetIns ().transform;
		go.AddComponent<TrmComp> ();
		T spr = go.AddComponent<T> ();
		spr.Date = info;
		SpriteManager.GetIns ().Add (spr);
		return spr;
	}
}
