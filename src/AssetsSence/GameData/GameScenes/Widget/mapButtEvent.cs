/*
 * Drives one level button on the map screen. setMapID fills the level number and the power cost,
 * read from a shared comma-separated table. The setters decide which stars show and whether the
 * button looks locked. Update runs two independent per-frame animations: a horizontal slide
 * started by setMapMovePotionX, and a timed unlock sequence started by setActionUnLock. When the
 * unlock sequence ends it writes 0 to the level's star save key. Clicks are forwarded to the map
 * UI as a zero-based level index.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapButtEvent : MonoBehaviour {
	private int mapIDNum = 1;
	private int rotation_id = 1;
	public UISprite mapButtSp;
	public List<UISprite> mapStarsList;
	public UISprite mapAlphaSp;
	public UISprite mapCheckpoint;
	public UILabel mapNumLabel;
	public UIWidget unLockActionBackground;
	public UISprite unLockActionTop;
	public UISprite unLockActionDown;
	public UISprite unLockMidderCircle;
	public UISprite unLockActionRect;
	public float action_time_rotation; 
	public float action_time_scale;
	public UISprite powerIconSprite;
	public UILabel powerLabelNumber;
	private bool is_action_Lock;
	private bool is_Lock_Replace;
	private float action_time_cout;
	private float rotation_Subsection_time;
	private float move_x;
	private bool is_move;
	private Vector3 move_vec;
	public void setMapID(int _id,string _map_name = "关")
	{
		mapIDNum = _id;
		mapNumLabel.text = "第" + mapIDNum + "关";
		// The table is indexed from zero while mapIDNum starts at 1, so level 1 reads entry 0. The
		// third comma-separated field is parsed as the power shown.
		string mapPowerString = UtilsShare.GetUtils().passCheckPowerString [mapIDNum - 1];
		string[] mapPowerStrings = mapPowerString.Split (',');
		int needPower = int.Parse (mapPowerStrings [2]);
		powerLabelNumber.text = "" + needPower;
	}

	public void setShowStars(int stars_cout){
		for (int i = 0; i < mapStarsList.Count; i++) {
			UISprite mapSprite = mapStarsList[i];
			// The first stars_cout sprites are enabled and the rest disabled; for example, 2 of 3
			// lights the first two. A count of 0 or less hides all of them.
			if (i < stars_cout) {
				mapSprite.enabled = true;
			}else{
				mapSprite.enabled = false;
			}
		}
	}
	/// <summary>
	/// 设置地图解锁
	/// </summary>
	public void setActionUnLock(){
		is_action_Lock = true;
		is_Lock_Replace = true;
		action_time_cout = 0.0f;
		rotation_id = 1;
		unLockActionBackground.gameObject.SetActive (true);
		unLockMidderCircle.gameObject.SetActive (true);
		unLockActionBackground.transform.localRotation = Quaternion.Euler (0, 0, 0);
		unLockActionBackground.transform.localScale = new Vector3 (1, 1, 1);
		unLockActionRect.gameObject.SetActive (true);
		// The rotation phase is cut into tenths, and each tenth advances the glow sprite frame in
		// Update.
		rotation_Subsection_time = action_time_rotation * 0.1f;
	}
	public void setMapAlpha(bool is_alpha){
		// The translucent overlay and the checkpoint sprite are always set opposite to each other.
		mapAlphaSp.enabled = is_alpha;
		mapCheckpoint.enabled = !is_alpha;
	}
	public void setMapPotion(float _x,float _y){
		// This moves mapButtSp inside the prefab, while setMapMovePotionX moves the whole
		// gameObject.
		mapButtSp.transform.localPosition = new Vector3 (_x, _y, 0);
	}
	public void setMapMovePotionX(float _x)
	{
		is_move = true;
		move_x = _x;
		move_vec = new Vector3 (move_x, this.gameObject.transform.localPosition.y, 0);
	}
	void Update(){
		if (is_move) {
			// Each frame covers 10% of the remaining distance and snaps once within 0.01 on x. A
			// target beyond ±800 counts as off-screen, so the object is deactivated there.
			this.gameObject.transform.localPosition = Vector3.Lerp(this.gameObject.transform.localPosition, move_vec, 0.1f);
			if (Mathf.Abs (this.gameObject.transform.localPosition.x - move_x) < 0.01f) {
				
				this.gameObject.transform.localPosition = move_vec;
				is_move = false;
				if (Mathf.Abs (move_x) > 800f) {
					gameObject.SetActive (false);
				}
			}
		}
		if (is_action_Lock) {
			action_time_cout += Time.deltaTime;
			// The whole sequence lasts action_time_rotation + action_time_scale. Finishing writes
			// 0 stars, so the next setShow treats the level as unlocked rather than -1 and does
			// not replay this.
			if (action_time_cout > action_time_rotation + action_time_scale) {
				is_action_Lock = false;
				unLockActionBackground.gameObject.SetActive (false);
				unLockActionRect.gameObject.SetActive (false);
				mapAlphaSp.enabled = false;
				mapCheckpoint.enabled = true;
				mapCheckpoint.gameObject.GetComponent<TweenColor>().enabled = true;
				unLockMidderCircle.gameObject.SetActive (false);
				string mapIDString = "map_stars_" + (mapIDNum - 1);
				UtilsShare.GetUtils ().setIntSave (mapIDString, 0);
			} else if (action_time_cout > rotation_id * rotation_Subsection_time) {
				rotation_id++;
				// Frame names cycle through suffixes 1 to 5; the first step raises rotation_id
				// from 1 to 2 and picks frame 3. This branch is tested before the scale phase, so
				// it can still take some frames after action_time_rotation.
				int id = (rotation_id % 5) + 1;
				unLockActionTop.spriteName = "UnLockGuang" + id;
				unLockActionDown.spriteName = "UnLockGuang" + id;
			} else if (action_time_cout > action_time_rotation) {
				// is_Lock_Replace makes the tweens start only once, on the first frame of the
				// scale phase.
				if (is_Lock_Replace) {
					is_Lock_Replace = false;
					unLockActionRect.gameObject.SetActive (false);
					unLockActionBackground.gameObject.GetComponent<TweenScale> ().enabled = true;
					unLockMidderCircle.gameObject.GetComponent<TweenScale> ().enabled = true;
					mapAlphaSp.gameObject.GetComponent<TweenAlpha> ().enabled = true;
				}
				// At 30% into the scale phase the overlay is dropped and the middle circle is
				// swapped to the star sprite.
				if (action_time_cout > action_time_rotation + action_time_scale * 0.3) {
					if (mapAlphaSp.enabled) {
						mapAlphaSp.enabled = false;
						unLockMidderCircle.spriteName = "UnlockStras";
					}
				}
			}
		}
	}
	public void OnClickButt()
	{
		if (UtilsShare.GetUtils().is_pop_title) {
			return;
		}
		// Clicks are ignored while a pop-up title is showing.
		mapuiWidgetCs.GetMapUI ().setMapEnter (mapIDNum - 1);
	}
}
