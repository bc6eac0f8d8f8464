/*
 * Redeem-code pop-up driven by keys. duihuan_Cout holds the focus: 0 is the text field, 1 the
 * return button and 2 the enter button. showInputPop updates the highlights to match. Submitting
 * stores the current state and switches to the buy-loading state, which httpLoadingWidgetCS can
 * cancel back to that stored state.
 */
using System.Collections.Generic;
using UnityEngine;

public class inputPopWidgetCS : MonoBehaviour {
	public List<GameObject> foregroundList;
	public UILabel duihuanmaLabel;
	public GameObject inputObject;
	public int duihuan_Cout;
	public void init(){
		duihuanmaLabel.text = "请输入兑换码";
		duihuan_Cout = 0;
		// false keeps the click sound from playing on open.
		showInputPop (false);
	}
	/// <summary>
	/// 显示图片
	/// </summary>
	void showInputPop(bool is_audio){
		if (is_audio)
			UtilsShare.GetUtils ().playAudio (UtilsShare.GetUtils().menuButtClickAudio, false);
		// Each focus value shows its own highlight object and enables only its own scale tween. A
		// value outside 0 to 2 leaves the visuals unchanged.
		switch (duihuan_Cout) {
		case 0:
			foregroundList [0].SetActive (false);
			foregroundList [1].SetActive (false);
			foregroundList [2].GetComponent<TweenScale> ().enabled = false;
			foregroundList [3].GetComponent<TweenScale> ().enabled = false;
			foregroundList [4].SetActive (true);
			break;
		case 1:
			foregroundList [0].SetActive (true);
			foregroundList [1].SetActive (false);
			foregroundList [2].GetComponent<TweenScale> ().enabled = true;
			foregroundList [3].GetComponent<TweenScale> ().enabled = false;
			foregroundList [4].SetActive (false);
			break;
		case 2:
			foregroundList [0].SetActive (false);
			foregroundList [1].SetActive (true);
			foregroundList [2].GetComponent<TweenScale> ().enabled = false;
			foregroundList [3].GetComponent<TweenScale> ().enabled = true;
			foregroundList [4].SetActive (false);
			break;
		}
	}
	public void OnEnterButt(){
		if (UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu) {
			// Empty text, or the placeholder text set by init, only shows a pop-up prompt. Both
			// buttons do nothing while a purchase is already loading.
			if (duihuanmaLabel.text.Length > 0 && duihuanmaLabel.text != "请输入兑换码") {
				UtilsShare.GetUtils().playAudio (UtilsShare.GetUtils().menuButtClickAudio, false);
				httpGetUUIDCS.GetHttpUUID ().setInputMsg (duihuanmaLabel.text);
				// The state is saved before switching, so cancelling from the loading widget can
				// return here.
				UtilsShare.GetUtils().oldBuyUtilsState = UtilsShare.GetUtils ().utilsState;
				GameState.GetIns ().SwitchState (GameState.GS_Loading_Buy_Menu);
			}else{
				UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);
				UtilsShare.GetUtils().setPopTitle("请输入兑换码", 1);
			}
		}
	}
	public void OnReturnButt(){
		if (UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu) {
			gameObject.SetActive (false);
			GameState.GetIns ().SwitchState (GameState.GS_GAME_MENU);
		}
	}
	void Update(){
		// All keys are ignored while a pop-up title shows or a request is loading.
		if (UtilsShare.GetUtils().is_pop_title || UtilsShare.GetUtils().utilsState == GameState.GS_Loading_Buy_Menu)
			return;
		if (InputManager.GetIns ().KeyUp (InputManager.ENTER)) {
			switch (duihuan_Cout) {
			case 0:
				// Enter on the field clears both the label and the UIInput value and gives the
				// field keyboard focus.
				duihuanmaLabel.text = string.Empty;
				inputObject.GetComponent<UIInput> ().value = string.Empty;
				inputObject.GetComponent<UIInput> ().isSelected = true;
				break;
			case 1:
				OnReturnButt ();
				break;
			case 2:
				OnEnterButt ();
				break;
			}
		} else if (InputManager.GetIns ().KeyUp (InputManager.RETURN)) {
			OnReturnButt ();
		} else if (InputManager.GetIns ().KeyUp (InputManager.UP)) {
			// UP jumps back to the field from either button. DOWN goes only from the field to
			// return. LEFT and RIGHT move only between return and enter.
			if (duihuan_Cout != 0) {
				duihuan_Cout = 0;
				showInputPop (true);
			}
		} else if (InputManager.GetIns ().KeyUp (InputManager.DOWN)) {
			if (duihuan_Cout == 0) {
				duihuan_Cout = 1;
				showInputPop (true);
			}
		} else if (InputManager.GetIns ().KeyUp (InputManager.LEFT)) {
			if (duihuan_Cout > 1) {
				duihuan_Cout = 1;
				showInputPop (true);
			}
		} else if (InputManager.GetIns ().KeyUp (InputManager.RIGHT)) {
			if (duihuan_Cout == 1) {
				duihuan_Cout = 2;
				showInputPop (true);
			}
		}
	}
}
