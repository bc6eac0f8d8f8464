/*
 * Runs a three-step arrow countdown. init shows step 3 and each OnClickNumber steps down,
 * restarting the scale tween. The call made at step 1 hides the object and switches to the playing
 * state.
 */
using UnityEngine;

public class countDownNumberCS : MonoBehaviour {

    public UISprite countdownLabel;

    private int countdown_cout;
    /// <summary>
    /// Indexed by the remaining count. Slot 0 is never shown, because the count stops at 1.
    /// </summary>
    private string[] count_name = {string.Empty,"ui_arrow","ui_arrow2","ui_arrow3"};
	// Use this for initialization
	public void init () {
        countdown_cout = 3;
        countdownLabel.spriteName = count_name[countdown_cout];
        countdownLabel.GetComponent<TweenScale>().ResetToBeginning();
        countdownLabel.GetComponent<TweenScale>().PlayForward();
	}


    public void OnClickNumber()
    {
        if (countdown_cout>1)
        {
            countdown_cout--;
            countdownLabel.spriteName = count_name[countdown_cout];
            countdownLabel.GetComponent<TweenScale>().ResetToBeginning();
            countdownLabel.GetComponent<TweenScale>().PlayForward();
        }else
        {
            this.gameObject.SetActive(false);
            GameState.GetIns().SwitchState(GameState.GS_PLAYING);
        }
    }
}
