using UnityEngine;

public class httpLoadingWidgetCS : MonoBehaviour {
	void Update(){
		if (UtilsShare.GetUtils().utilsState == Constanst.BUY_WIDGET_POP && InputManager.GetIns().KeyUp (InputManager.KEY_ESC)) {
			UtilsShare.GetUtils().is_buy_ssid_lunxun = false;
			GameState.GetIns().SwitchState(UtilsShare.GetUtils().oldBuyUtilsState);
			gameObject.SetActive(false);
		}
	}
}
