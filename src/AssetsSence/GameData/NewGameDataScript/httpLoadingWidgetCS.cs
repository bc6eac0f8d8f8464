/*
 * While the buy-loading state is active, RETURN cancels it: polling is stopped, the state saved in
 * oldBuyUtilsState is restored and the widget is hidden.
 */
using UnityEngine;

public class httpLoadingWidgetCS : MonoBehaviour {
	void Update(){
		if (UtilsShare.GetUtils().utilsState == GameState.GS_Loading_Buy_Menu && InputManager.GetIns().KeyUp (InputManager.RETURN)) {
			UtilsShare.GetUtils().is_buy_ssid_lunxun = false;
			GameState.GetIns().SwitchState(UtilsShare.GetUtils().oldBuyUtilsState);
			gameObject.SetActive(false);
		}
	}
}
