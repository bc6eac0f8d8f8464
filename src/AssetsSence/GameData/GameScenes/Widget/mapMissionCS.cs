/*
 * Shows the star missions of the current map, taken from the task table, and starts the level.
 * Pressing Enter or the button hides the panel and switches to the countdown state.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapMissionCS : MonoBehaviour {
	public List<UILabel> starsMissionArray;
	public List<UISprite> rewardSpriteNameArray;
	public GameObject mapMissionWiget;
	public void setStarsMissIonString(int _id,string _str){
		// Indexes beyond the label list are skipped silently.
		if (_id < starsMissionArray.Count) {
			UILabel stars_label = starsMissionArray[_id];
			stars_label.text = _str;
		}
	}
	public void init(){
		for (int i = 0; i < StarsWidgetCS.MAX_STARS; i++) {
			// The task row is pass_map_id * MAX_STARS + i. Field 0 fills label i, field 2 fills
			// label i + MAX_STARS, and field 1 names the reward sprite.
			string[] mission = UtilsShare.GetUtils().getTaskTable(UtilsShare.GetUtils().pass_map_id*StarsWidgetCS.MAX_STARS + i, "[fddc00]");
			setStarsMissIonString(i,mission[0]);
			setStarsMissIonString(i + StarsWidgetCS.MAX_STARS, mission[2]);
			rewardSpriteNameArray [i].spriteName = mission [1];
		}
	}
	public void setClickButt(){
		UtilsShare.GetUtils ().playAudio (UtilsShare.GetUtils().menuButtClickAudio, false);
		mapMissionWiget.SetActive (false);
		GameState.GetIns ().SwitchState (GameState.GS_COUNTDOWN);
	}
	void Update(){
		if (InputManager.GetIns ().KeyUp (InputManager.ENTER)) {
			setClickButt ();
		}
	}
}
