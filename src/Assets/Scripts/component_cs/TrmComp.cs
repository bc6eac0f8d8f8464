/*
 * Buffers position and rotation: setting x, y or eulerZ only updates cached vectors, and tUpdate
 * writes them to the Transform, so changes show once tUpdate runs. ForceSetPosition writes the
 * Transform directly and leaves the cache alone.
 */
using UnityEngine;

public class TrmComp:MonoEventDispather {
	Transform trm;
	void Awake(){
		trm=transform ;
	}
	Vector3 _pos;
	/// <summary>
	/// Assigning pos replaces the cached vector but leaves x and y returning their old values.
	/// </summary>
	public Vector3 pos {
		get{ return _pos;}
		set{ _pos=value;}
	}
	float _y;
	public float y {
		get {
			return _y;
		}
		set {
			_y = value;
			_pos.y=_y;
		}
	}
	float _x;
	public float x {
		get {
			return _x;
		}
		set {
			_x = value;
			_pos.x=_x;
		}
	}
	Vector3 _dir;
	public Vector3 dir {
		get {
			return _dir;
		}
		set {
			_dir = value;
		}
	}
	float _eulerZ;
	public float eulerZ {
		get {
			return _eulerZ;
		}
		set {
			_eulerZ = value;
			_dir.z=_eulerZ;
		}
	}
	public void ForceSetPosition(Vector3 v){
		trm .position =v;
	}
	public void tUpdate(){
		trm .position =_pos;
		trm .eulerAngles =_dir;
	}
}
