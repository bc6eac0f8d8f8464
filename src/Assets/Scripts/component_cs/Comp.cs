/*
 * Base class for hero components that gives lazy, cached access to the sprite data held by TSprite
 * and to the RootComp and TrmComp on the same GameObject.
 */
using UnityEngine;

public class Comp:MonoEventDispather {
	SpriteInfo _date;
 	public SpriteInfo Date {
		get {
			// The first read fetches TSprite's data; a value assigned through the setter skips
			// that lookup.
			if(_date==null){

				_date=GetComponent<TSprite>().Date ;
			}
			return _date; 
		}
		set {
			_date=value; 
		}
	}


	RootComp _rootComp;
	public RootComp rootComp {
		get {
			if (null == _rootComp) {
				_rootComp = GetComponent<RootComp> ();
			}
			return _rootComp;
		}
	}
	TrmComp _trmComp;
	public TrmComp trmComp {
		get {
			if (null == _trmComp) {
				_trmComp = GetComponent<TrmComp> ();
			}
			return _trmComp;
		}
	}
}
