/*
 * Runs the modal popup: initText sets its message and a button mode, and the buttons then act
 * according to that mode. Mode 1 or less shows a single OK button. Larger modes show left and
 * right buttons whose right label depends on the mode: 2 quits the application, 4 and 5 call
 * shopBuySDK, and GAMEPOPTXT_BUYROLE unlocks a role. On TV devices the arrow keys move a highlight
 * between the two buttons and ENTER presses it. addShopGold grants the item for a mode, writing
 * the saved counters that shopWidgetCS reads, and can defer a return to play to OnClickOK through
 * is_GS_PLAYING. While the state is GS_Loading_Buy_Menu, key input and the left, right and
 * OK-close paths are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class popWidgetCS : MonoBehaviour
{
    public UILabel pop_labelText;
    public GameObject pop_ok_butt_sp;
    public GameObject pop_left_butt_sp;
    public GameObject pop_right_butt_sp;
    public List<UISprite> pop_butt_foreground_sp;
    /// <summary>
    /// butt_cout_max holds the whole mode passed to initText, not only a count. It is compared
    /// against 2, 4, 5 and GAMEPOPTXT_BUYROLE in every handler.
    /// </summary>
    private int butt_cout_max; //按钮的个数 1是OK 2是左右 
    /// <summary>
    /// Indexes pop_butt_foreground_sp directly; (butt_cout + 1) % 2 always names the other button.
    /// </summary>
    private int butt_cout;        //指针的可用指向 0是Left 1是Right
    public List<GameObject> pop_right_butt_text;
    /// <summary>
    /// Set when a prop is granted while a popup is still open. OnClickOK consumes it by switching
    /// to GS_PLAYING and clearing it.
    /// </summary>
    private bool is_GS_PLAYING;

    public void initText(string _text, int _temp_cout)
    {
        pop_labelText.text = _text;
        butt_cout_max = _temp_cout;
		if(butt_cout_max <= 1)
		{
			pop_ok_butt_sp.SetActive(true);
			pop_left_butt_sp.SetActive(false);
	        pop_right_butt_sp.SetActive(false);
		}
		else
		{
	        //游戏内的时候 退出应该是列在左边的
			butt_cout = 0;
			// Mode 2 starts with the left button selected. Modes 3 and up start on the right, so a
			// bare ENTER on them goes to OnClickRightButt.
			if(butt_cout_max >= 3)
			{
				butt_cout = 1;
			}
	        pop_ok_butt_sp.SetActive(false);
	        pop_left_butt_sp.SetActive(true);
	        pop_right_butt_sp.SetActive(true);

            // On TV the selected button gets its foreground sprite and a running TweenScale. Other
            // devices show no highlight on either button.
            if (UtilsShare.GetUtils().getDevice() == UtilsShare.device_tv)
            {
                pop_butt_foreground_sp[butt_cout].enabled = true;
                pop_butt_foreground_sp[(butt_cout + 1) % 2].enabled = false;

                if (butt_cout == 0)
                {
                    pop_left_butt_sp.GetComponent<TweenScale>().enabled = true;
                    pop_right_butt_sp.GetComponent<TweenScale>().enabled = false;
                }
                else
                {
                    pop_left_butt_sp.GetComponent<TweenScale>().enabled = false;
                    pop_right_butt_sp.GetComponent<TweenScale>().enabled = true;
                }
            }
            else
            {
                pop_butt_foreground_sp[butt_cout].enabled = false;
                pop_butt_foreground_sp[(butt_cout + 1) % 2].enabled = false;
                pop_left_butt_sp.GetComponent<TweenScale>().enabled = false;
                pop_right_butt_sp.GetComponent<TweenScale>().enabled = false;
            }

            // The right button has three label slots. Slot 0 is a text label, while slots 1 and 2
            // are shown together for the coin-price variant, with slot 2 holding the 50000 price
            // checked in OnClickRightButt. Modes not listed keep whatever labels were shown
            // before.
            switch (butt_cout_max)
			{
	            case 2:
	                pop_right_butt_text[0].GetComponent<UILabel>().text = "退 出 游 戏";
	                pop_right_butt_text[0].SetActive(true);
	                pop_right_butt_text[1].SetActive(false);
	                pop_right_butt_text[2].SetActive(false);
		                
					break;
				case Macros.GAMEPOPTXT_BUYROLE:
                    if (UtilsShare.GetUtils().is_yidongSDK)
                    {
                        pop_right_butt_text[0].GetComponent<UILabel>().text = "解锁([ffea00]8元[-])";
                        pop_right_butt_text[0].SetActive(true);
                        pop_right_butt_text[1].SetActive(false);
                        pop_right_butt_text[2].SetActive(false);
                    }
                    else
                    {
                        pop_right_butt_text[0].SetActive(false);
                        pop_right_butt_text[1].SetActive(true);
                        pop_right_butt_text[2].GetComponent<UILabel>().text = "50000";
                        pop_right_butt_text[2].SetActive(true);
                    }
					break;
				case 4:
                case 5:
                        pop_right_butt_text[0].GetComponent<UILabel>().text = "购买([ffea00]6元[-])";
	                    pop_right_butt_text[0].SetActive(true);
	                    pop_right_butt_text[1].SetActive(false);
	                    pop_right_butt_text[2].SetActive(false);
					break;
			}
		}
        
    }
    /// <summary>
    /// Same highlight code as the TV branch of initText; on other devices it changes nothing.
    /// </summary>
    private void setButtCoutId()
    {
        if (UtilsShare.GetUtils().getDevice() == UtilsShare.device_tv)
        {
            pop_butt_foreground_sp[butt_cout].enabled = true;
            pop_butt_foreground_sp[(butt_cout + 1) % 2].enabled = false;

            if (butt_cout == 0)
            {
                pop_left_butt_sp.GetComponent<TweenScale>().enabled = true;
                pop_right_butt_sp.GetComponent<TweenScale>().enabled = false;
            }
            else
            {
                pop_left_butt_sp.GetComponent<TweenScale>().enabled = false;
                pop_right_butt_sp.GetComponent<TweenScale>().enabled = true;
            }
        }
    }
    //左边的按钮 
    public void OnClickLeftButt()
    {
        // Closes the popup and clears is_pop_title; modes 4 and 5 also switch back to GS_PLAYING,
        // while other modes only dismiss.
        if (UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu)
        {
            gameObject.SetActive(false);
            UtilsShare.GetUtils().is_pop_title = false;
            switch (butt_cout_max)
            {
                case 4:
                case 5:
                    GameState.GetIns().SwitchState(GameState.GS_PLAYING);
                    break;
            }
        }
    }
    /// <summary>
    /// Grants the reward for mode _id. The role mode stores 1 under "hero_role_" plus the current
    /// hero_role_id, applies addChoiceBuff, and closes the popup.
    /// </summary>
    public void addShopGold(int _id)
    {
        switch (_id)
        {
            case Macros.GAMEPOPTXT_BUYROLE:
                string temp_string = "hero_role_" + UtilsShare.GetUtils().hero_role_id;
                UtilsShare.GetUtils().setIntSave(temp_string, 1);
                UtilsShare.GetUtils().addChoiceBuff();
                gameObject.SetActive(false);
                UtilsShare.GetUtils().is_pop_title = false;
                break;
            case 4:
                //获得之后要马上加进去去使用
                string temp_string1 = "addPropNumber2";
                // Reads the saved counter, treats a negative value as 0 and adds 3, so a stored -1
                // becomes 3 and a stored 2 becomes 5. shopWidgetCS reads the same "addPropNumber"
                // keys to show owned counts.
                int temp_int1 = UtilsShare.GetUtils().getIntSave(temp_string1);
                if (temp_int1 < 0)
                {
                    temp_int1 = 0;
                }
                temp_int1 += 3;
                UtilsShare.GetUtils().setIntSave(temp_string1, temp_int1);
                // Only the loading-buy and in-game-buy states resume play. It happens at once when
                // no popup is up; otherwise is_GS_PLAYING is set so OnClickOK switches when the
                // popup is dismissed.
                if (UtilsShare.GetUtils().utilsState == GameState.GS_Loading_Buy_Menu || UtilsShare.GetUtils().utilsState == GameState.GS_GAMEBUY)
                {
                    //在结束页面里面弹出商店以后才能跳过去
                    if (!UtilsShare.GetUtils().is_pop_title)
                    {
                        GameState.GetIns().SwitchState(GameState.GS_PLAYING);
                    }
                    else
                    {
                        //返回的时候再跳到二层页面
                        is_GS_PLAYING = true;
                    }
                }
                UtilsShare.GetUtils().is_gameBuy_id = true;
                break;
            // Mode 5 repeats mode 4 with counter index 0 instead of 2.
            case 5:
                string temp_string2 = "addPropNumber0";
                int temp_int2 = UtilsShare.GetUtils().getIntSave(temp_string2);
                if (temp_int2 < 0)
                {
                    temp_int2 = 0;
                }
                temp_int2 += 3;
                UtilsShare.GetUtils().setIntSave(temp_string2, temp_int2);
                if (UtilsShare.GetUtils().utilsState == GameState.GS_Loading_Buy_Menu || UtilsShare.GetUtils().utilsState == GameState.GS_GAMEBUY)
                {
                    //在结束页面里面弹出商店以后才能跳过去
                    if (!UtilsShare.GetUtils().is_pop_title)
                    {
                            GameState.GetIns().SwitchState(GameState.GS_PLAYING);
                    }
                    else
                    {
                        //返回的时候再跳到二层页面
                        is_GS_PLAYING = true;
                    }
                }
                UtilsShare.GetUtils().is_gameBuy_id = true;
                break;
        }
    }
    /// <summary>
    /// Ignored during GS_Loading_Buy_Menu. Modes 4 and 5, and the role mode when is_yidongSDK is
    /// set, pass a price and the mode to shopBuySDK and leave the popup open. Otherwise the role
    /// mode is paid for in coins here.
    /// </summary>
    public void OnClickRightButt()
    {
        if (UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu)
        {
            switch (butt_cout_max)
            {
                case 2:
                    gameObject.SetActive(false);
                    UtilsShare.GetUtils().is_pop_title = false;
                    // Milliseconds since the Unix epoch in UTC, sent as a string under
                    // "menu"/"quitTime" through httpGetUUIDCS before Application.Quit.
                    long timestamp = (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
                    string tempdaojishiString = "" + timestamp ;
                    httpGetUUIDCS.GetHttpUUID().setUrlString("menu", "quitTime", tempdaojishiString);
                    Application.Quit();
                    break;
                case 4:
                case 5:
                        UtilsShare.GetUtils().shopBuySDK(6, "技能", butt_cout_max);
                    break;
                case Macros.GAMEPOPTXT_BUYROLE:
                    if (UtilsShare.GetUtils().is_yidongSDK)
                    {
                     
                        UtilsShare.GetUtils().shopBuySDK(8, "解锁", butt_cout_max);

                    }
                    else
                    {
                        // With fewer than 50000 coins, this popup hides, then is_Jump_state is set
                        // and nextUtilsState is set to GS_SHOP_MENU, and a one-button popup is
                        // raised.
                        if (GameCounter.GetIns().CoinNum < 50000)
                        {//跳转到金币页面
                            gameObject.SetActive(false);
                            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
                            UtilsShare.GetUtils().is_Jump_state = true;
                            UtilsShare.GetUtils().nextUtilsState = GameState.GS_SHOP_MENU;
                            UtilsShare.GetUtils().setPopTitle("金币不足", 1);
                        }
                        else
                        {
                            // Coins are deducted and the new total saved under "CoinNum" first.
                            // The role is then unlocked with the same steps as the role case of
                            // addShopGold.
                            GameCounter.GetIns().CoinNum -= 50000;
                            UtilsShare.GetUtils().setIntSave("CoinNum", GameCounter.GetIns().CoinNum);
                            string temp_string1 = "hero_role_" + UtilsShare.GetUtils().hero_role_id;
                            UtilsShare.GetUtils().setIntSave(temp_string1, 1);
                            UtilsShare.GetUtils().addChoiceBuff();
                            gameObject.SetActive(false);
                            UtilsShare.GetUtils().is_pop_title = false;
                        }
                    }
                    break;
            }
        }
    }
    public void OnClickOK()
    {
        // Outside the loading-buy state it closes the popup. In GS_GAMEBUY with a deferred return
        // pending it resumes play; otherwise it calls setJumpState. In the loading-buy state the
        // popup stays open and only a pending is_GS_PLAYING is honoured.
        if (UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu)
        {
            gameObject.SetActive(false);
            UtilsShare.GetUtils().is_pop_title = false;
            //这种情况基本上都是大招用完了
            if(UtilsShare.GetUtils().utilsState == GameState.GS_GAMEBUY && is_GS_PLAYING)
            {
                GameState.GetIns().SwitchState(GameState.GS_PLAYING);
                is_GS_PLAYING = false;
            }
            else
            {
                UtilsShare.GetUtils().setJumpState();
            }
        }
        else
        {
            //失败后购买 返回的时候马上回到游戏状态
            if (is_GS_PLAYING)
            {
                GameState.GetIns().SwitchState(GameState.GS_PLAYING);
                is_GS_PLAYING = false;
            }
        }
    }
	/// <summary>
	/// Inactive during GS_Loading_Buy_Menu. ENTER presses OK in single-button mode, or the
	/// highlighted side otherwise.
	/// </summary>
	void Update()
	{
        if (UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu)
        {
            if (InputManager.GetIns().KeyUp(InputManager.ENTER))
            {
                if (butt_cout_max <= 1)
                {
                    OnClickOK();
                }
                else
                {
                    if (butt_cout == 0)
                    {
                        OnClickLeftButt();
                    }
                    else
                    {
                        OnClickRightButt();
                    }
                }
            }

            // LEFT and RIGHT only matter with two buttons, and only redraw when the selection
            // actually changes.
            if (InputManager.GetIns().KeyUp(InputManager.LEFT))
            {
                if (butt_cout_max > 1 && butt_cout != 0)
                {
                    butt_cout = 0;
                    setButtCoutId();
                }
            }
            if (InputManager.GetIns().KeyUp(InputManager.RIGHT))
            {
                if (butt_cout_max > 1 && butt_cout != 1)
                {
                    butt_cout = 1;
                    setButtCoutId();
                }
            }
        }
	}
}
