/*
 * Lays out one page of five level buttons and moves a highlight frame across them. map_scenes
 * selects the page, map_id is how many of its levels are unlocked, and input_id (0 to 4) is the
 * highlighted slot. init must run first, because it creates the buttons in mapList that setShow
 * and Update index. Arrow keys or arrow clicks move the highlight. Going past the first or last
 * slot asks the map UI to change page. actionPotionRun slides the whole page with a position
 * tween, and keyboard input waits until that tween has stopped.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapScenesUI : MonoBehaviour {
	public const int ACTION_LEFT_TO_MIDDLE = 0;
	public const int ACTION_RIGHT_TO_MIDDLE = 1;
	public const int ACTION_MIDDLE_TO_LEFT = 2;
	public const int ACTION_MIDDLE_TO_RIGHT = 3;
	public int map_scenes = 1;
	public int map_id = 4;
	private int map_Num_max = 5;
	public GameObject map_butt;
	public GameObject map_widget;
	List<GameObject> mapList = new List<GameObject>();
	public int input_id = 2;
	public GameObject MapMiddLock;
	private bool is_move;
	private float map_Y = 10;
	private float map_X = 270;
	private float move_x;
	private Vector3 move_vec;
	private Vector3 scale_vec = new Vector3(1.1f, 1.1f, 1);
	private int action_id;
	public GameObject leftArrowSprite;
	public GameObject rightArrowSprite;
	private bool is_action;
	public UILabel MapNameLabel;
	public void setMapScenesID(int _s,int _id = 1){
		map_scenes = _s;
		map_id = _id;
	}

	public void setMapMaxID(int _id)
	{
		// Only map_id changes here; setShow treats it as the number of unlocked slots on the page.
		map_id = _id;
	}

	public void setMapMovePotionX(float _x)
	{
		is_move = true;
		move_x = _x;
		move_vec = new Vector3 (move_x, MapMiddLock.transform.localPosition.y, 0);
		// Scales are reset first, because Update grows the frame and the selected button back to
		// scale_vec once the move settles.
		MapMiddLock.transform.localScale = Vector3.one;
		for (int i = 0; i < mapList.Count; i ++) {
			mapList[i].transform.localScale = Vector3.one;
		}
	}

	public void setMapNameString(string _str)
	{
		MapNameLabel.text = _str;
	}
	public void setShow()
	{
		for (int i = 0; i < map_Num_max; i ++) {
			GameObject _map = mapList[i];
			mapButtEvent _map_script =  _map.GetComponent<mapButtEvent>();
			// Button IDs are 1-based across pages; for example, page 1, slot 0 is level 6. The
			// save key uses the 0-based value (map_scenes*5 + i).
			_map_script.setMapID(map_scenes * 5 + i + 1);
			if (i < map_id) {
				string mapIDString = "map_stars_" + (map_scenes*5 + i);
				int mapStarsID = UtilsShare.GetUtils().getIntSave(mapIDString);
				// A stored value of -1 marks a level that is unlocked but not yet revealed, so the
				// unlock animation plays. Slots at or beyond map_id stay locked with no stars.
				if (mapStarsID == -1) {
					_map_script.setActionUnLock();
					_map_script.setMapAlpha(true);
					_map_script.setShowStars(0);
				}else{
					_map_script.setMapAlpha(false);
					_map_script.setShowStars(mapStarsID);
				}
			} else {
				_map_script.setMapAlpha(true);
				_map_script.setShowStars(0);
			}
		}
		// Slot 2 is the centre. x = map_X * (input_id - 2) gives -540 for slot 0 and 540 for slot
		// 4.
		MapMiddLock.transform.localPosition = new Vector3 (map_X * (input_id - 2), MapMiddLock.transform.localPosition.y, 1);
		if (map_scenes == 0 && input_id <= 0) {
			leftArrowSprite.SetActive (false);
		} else {
			leftArrowSprite.SetActive (true);
		}
		// The left arrow is hidden only at slot 0 of the first page. The right arrow is hidden
		// only at slot 4 of the last page, which is back_cout_max pages.
		if (input_id >= 4 && (map_scenes + 1) == mapuiWidgetCs.GetMapUI().back_cout_max) {
			rightArrowSprite.SetActive (false);
		} else {
			rightArrowSprite.SetActive (true);
		}
		setMapMovePotionX (map_X*(input_id - 2));
	}
	public void init()
	{
		for (int i = 0; i < map_Num_max; i ++) {
			GameObject _map = NGUITools.AddChild(map_widget,map_butt);
			mapButtEvent _map_script =  _map.GetComponent<mapButtEvent>();
			_map_script.setMapID(map_scenes * 5 + i + 1);
			_map_script.setMapPotion(map_X*(i - 2),map_Y);
			mapList.Add(_map);
		}
		MapMiddLock.transform.localPosition = new Vector3 (map_X * (input_id - 2), MapMiddLock.transform.localPosition.y, 1);
	}

	private void addMapNumInput(int _add)
	{
		input_id += _add;
		setMapMovePotionX (map_X*(input_id - 2));
	}
	void Update()
	{
		if (is_move) {
			MapMiddLock.transform.localPosition = Vector3.Lerp(MapMiddLock.transform.localPosition, move_vec, 0.15f);
			// The frame approaches at 15% per frame and snaps within 10 units. It then grows
			// toward 1.1 at 20% per frame and stops within 0.01, and the selected button copies
			// its scale.
			if (Mathf.Abs (MapMiddLock.transform.localPosition.x - move_x) < 10f) {
				MapMiddLock.transform.localPosition = move_vec;
				MapMiddLock.transform.localScale = Vector3.Lerp (MapMiddLock.transform.localScale, scale_vec, 0.2f);
				if (Mathf.Abs (scale_vec.x - MapMiddLock.transform.localScale.x) < 0.01f) {
					is_move = false;
					MapMiddLock.transform.localScale = scale_vec;
				}
				mapList [input_id].transform.localScale = MapMiddLock.transform.localScale;
			}
		}
		// Keys are ignored while the page tween plays, or while the widget's world x is outside
		// ±0.01.
		if (map_widget.GetComponent<TweenPosition> ().enabled)
			return;
		if (map_widget.transform.position.x < -0.01f || map_widget.transform.position.x > 0.01f)
			return;
		if (InputManager.GetIns ().KeyUp (InputManager.RIGHT)) {
			OnRightArrowClick();
		} else if (InputManager.GetIns ().KeyUp (InputManager.LEFT)) {
			OnLeftArrowClick();
		}
	}
	public void setInputIDNumber(int temp_id)
	{
		UtilsShare.GetUtils ().playAudio (UtilsShare.GetUtils().menuButtClickAudio, false);
		input_id = temp_id;
		if (map_scenes == 0 && input_id <= 0) {
			leftArrowSprite.SetActive (false);
		} else {
			leftArrowSprite.SetActive (true);
		}
		if (input_id >= 4 && (map_scenes + 1) == mapuiWidgetCs.GetMapUI().back_cout_max) {
			rightArrowSprite.SetActive (false);
		} else {
			rightArrowSprite.SetActive (true);
		}
		setMapMovePotionX (map_X*(input_id - 2));
	}

	public void OnLeftArrowClick()
	{
		if (UtilsShare.GetUtils ().is_pop_title)
			return;
		UtilsShare.GetUtils ().playAudio (UtilsShare.GetUtils().menuButtClickAudio, false);
		rightArrowSprite.SetActive (true);
		if (input_id > 0) {
			// input_id < 2 before the decrement means the move lands on slot 0. On page 0 that is
			// the first level, so the left arrow is hidden.
			if (map_scenes == 0 && input_id < 2) {
				leftArrowSprite.SetActive (false);
			} else {
				leftArrowSprite.SetActive (true);
			}
			addMapNumInput (-1);
		} else {
			// At slot 0 the map UI is asked to go back one page instead.
			mapuiWidgetCs.GetMapUI().addBackCout(-1);
		}
	}
	public void OnRightArrowClick()
	{
		if (UtilsShare.GetUtils ().is_pop_title)
			return;
		UtilsShare.GetUtils ().playAudio (UtilsShare.GetUtils().menuButtClickAudio, false);
		leftArrowSprite.SetActive (true);
		if (input_id < 4) {
			// input_id >= 3 before the increment lands on slot 4, which is the end when this is
			// the last page.
			if (input_id >= 3 && (map_scenes + 1) == mapuiWidgetCs.GetMapUI().back_cout_max) {
				rightArrowSprite.SetActive (false);
			} else {
				rightArrowSprite.SetActive (true);
			}
			addMapNumInput (1);
		} else {
			mapuiWidgetCs.GetMapUI().addBackCout(1);
		}
	}
	public void actionPotionRun(int _act_id)
	{
		action_id = _act_id;
		int left_x = 0;
		int right_x = 0;
		switch (_act_id) {
		case ACTION_LEFT_TO_MIDDLE:
			left_x = -1920;
			break;
		case ACTION_RIGHT_TO_MIDDLE:
			left_x = 1920;
			break;
		case ACTION_MIDDLE_TO_LEFT:
			right_x = -1920;
			break;
		case ACTION_MIDDLE_TO_RIGHT:
			right_x = 1920;
			break;
		}
		TweenPosition myTweener = map_widget.GetComponent<TweenPosition> ();
		// Calls alternate between PlayForward and PlayReverse with from/to swapped. Either way the
		// page travels from left_x to right_x; for example, RIGHT_TO_MIDDLE slides from 1920 to 0.
		if (!is_action) {
			myTweener.from = new Vector3 (left_x, 0, 0);
			myTweener.to = new Vector3 (right_x, 0, 0);
			myTweener.PlayForward ();
			is_action = true;
		} else {
			myTweener.from = new Vector3 (right_x, 0, 0);
			myTweener.to = new Vector3 (left_x, 0, 0);
			myTweener.PlayReverse ();
			is_action = false;
		}
	}
}
