/*
 * Runs the in-level dialog for pausing and reviving, which is chosen by title_state. setTitleState
 * fills in the labels, the coin and star counts, the star missions for the current map and the
 * button set, and resets the highlight to the primary button. Left and Right move a two-way
 * highlight between the quit button and the primary button, and Enter triggers the highlighted
 * one. Quitting unloads the level or ends the game, continuing goes to the countdown, and reviving
 * spends a stored free revive or a doubling gold price, opening the shop if neither can be paid.
 */
using UnityEngine;
using System.Collections.Generic;

public class pauseWidgetCS : MonoBehaviour {
    public GameObject gameUIWidget;//复活后修改
    public GameObject shopUIWidget;
    public TitleState title_state;


    public UILabel mainTitleLabel;          // 标题
    public UILabel subtitleLabel;           // 副标题
    public UILabel goldNumLabel;            // 当前获得
    public UILabel integralNumberLabel;     // 当前获得

    /// <summary>
    /// The first MAX_STARS labels hold each mission's goal and the next MAX_STARS hold its reward
    /// text.
    /// </summary>
    public List<UILabel> titleMissionArray;         // 星星目标
    public List<UISprite> rewardSpriteNameArray;    // 星星奖励
    /// <summary>
    /// The same split applies here: the first half are markers for completed missions and the
    /// second half are markers for missions not yet done.
    /// </summary>
    public List<GameObject> titleCompleteArray;

    public GameObject quitButtSprite;
    public GameObject okButtSprite;
    
    public GameObject continueButtSprite;
    public UISprite resurrectionIconSp;
    public UILabel resurrectionGoldNumLabel;
    public UILabel resurrectionNumLabel;
    /// <summary>
    /// 0 selects the primary button (continue or revive) and 1 selects quit.
    /// </summary>
    private int butt_cout;

    private const int KEY_LEFT = InputManager.LEFT;
    private const int KEY_RIGHT = InputManager.RIGHT;
    private const int KEY_ENTER = InputManager.ENTER;

    void Awake()
    {
        if (titleCompleteArray.Count > 1)
        {
            foreach (GameObject completeObj in titleCompleteArray)
            {
                completeObj.SetActive(false);
            }
        }
        
        setTitleState(title_state);
    }
    /// <summary>
    /// With free revives stored under "addPropNumber1", this shows how many remain; otherwise it
    /// shows the gold price, Resurrection_cout * 1000.
    /// </summary>
    public void setResurrectionText()
    {
        string str_data = "addPropNumber1";
        int add_number = UtilsShare.GetUtils().getIntSave(str_data);
        if (add_number > 0)
        {
            resurrectionIconSp.enabled = false;
            resurrectionGoldNumLabel.enabled = false;
            resurrectionNumLabel.text = "剩余 [ffea00]" + add_number + " [-]次";
            resurrectionNumLabel.enabled = true;
        }
        else
        {
            resurrectionIconSp.enabled = true;
            int downGoldNumber = UtilsShare.GetUtils().Resurrection_cout * 1000;
            resurrectionGoldNumLabel.text = string.Empty + downGoldNumber;
            resurrectionGoldNumLabel.enabled = true;
            resurrectionNumLabel.enabled = false;
        }
    }

    public void setTitleState(TitleState _state)
    {
        title_state = _state;

        // 这里是否显示获得
        setGoldNumStr(GameCounter.GetIns().CurCoinNum);
        setIntegralNumStr(GameCounter.GetIns().StarNum);

        switch (title_state)
        {
            case TitleState.pauseState:
                {
                    mainTitleLabel.text = "暂 停";
                    subtitleLabel.text = "当前关卡获得";

                    quitButtSprite.SetActive(true);
                    continueButtSprite.SetActive(true);
                    okButtSprite.SetActive(false);
                    
                    // Starts on the primary button; this call also plays the click sound.
                    setButtCout(0);
                } break;
            case TitleState.resurrectionState:
                {
                    mainTitleLabel.text = "复 活";
                    subtitleLabel.text = "复活后您将继续游戏，闯关成功将会获得以下奖励";

                    quitButtSprite.SetActive(true);
                    continueButtSprite.SetActive(false);
                    okButtSprite.SetActive(true);
                    
                    setButtCout(0);

                    string str_data = "addPropNumber1";
                    int add_number = UtilsShare.GetUtils().getIntSave(str_data);
                    if (add_number > 0)
                    {
                        resurrectionIconSp.enabled = false;
                        resurrectionGoldNumLabel.enabled = false;
                        resurrectionNumLabel.text = "剩余 [ffea00]" + add_number + "[-] 次";
                        resurrectionNumLabel.enabled = true;
                    }
                    else
                    {
                        resurrectionIconSp.enabled = true;
                        int downGoldNumber = UtilsShare.GetUtils().Resurrection_cout * 1000;
                        resurrectionGoldNumLabel.text = string.Empty + downGoldNumber;
                        resurrectionGoldNumLabel.enabled = true;
                        resurrectionNumLabel.enabled = false;
                    }
                } break;
        }
        // 目标任务
        for (int cout = 0; cout < StarsWidgetCS.MAX_STARS; cout++)
        {
            // The task index is map id * MAX_STARS + slot; for example, if MAX_STARS is 3, map 2
            // uses tasks 6, 7 and 8.
            string[] mission = UtilsShare.GetUtils().getTaskTable(
                UtilsShare.GetUtils().pass_map_id * StarsWidgetCS.MAX_STARS + cout, "[5995fa]");
            setStarsMissIonString(cout, mission[0]);
            rewardSpriteNameArray[cout].spriteName = mission[1];
            setStarsMissIonString(cout + StarsWidgetCS.MAX_STARS, mission[2]);
            bool is_accomplish = UtilsShare.GetUtils().
                isAccomplishTasks(UtilsShare.GetUtils().pass_map_id * StarsWidgetCS.MAX_STARS + cout);
            // Each mission shows exactly one of its two markers: the completed marker when the
            // task is done, and the other marker otherwise.
            setComplete(cout, is_accomplish);
            setComplete(cout + StarsWidgetCS.MAX_STARS, !is_accomplish);
        }
    }

    /// <summary>
    /// Ids beyond the label list are ignored.
    /// </summary>
    public void setStarsMissIonString(int _id, string _str)
    {
        if (_id < titleMissionArray.Count)
        {
            UILabel tempTitTer = titleMissionArray[_id];
            tempTitTer.text = _str;
        }
    }
    public void setComplete(int _id, bool _is)
    {
        if (_id >= 0 && _id < titleCompleteArray.Count)
        {
            GameObject tempCom = titleCompleteArray[_id];
            tempCom.SetActive(_is);
        }
    }

    public void setGoldNumStr(int _gold)
    {
        goldNumLabel.text = string.Empty + _gold;
    }
    public void setIntegralNumStr(int _integral)
    {
        integralNumberLabel.text = string.Empty + _integral;
    }
    /// <summary>
    /// Keeps only the lowest bit, so any even value selects the primary button and any odd value
    /// selects quit. The unselected button stops pulsing and is reset to scale 1.
    /// </summary>
    public void setButtCout(int _cout)
    {
        UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);

        butt_cout = _cout;
        butt_cout %= 2;
        if (butt_cout == 0)
        {
            quitButtSprite.GetComponent<TweenScale>().enabled = false;
            quitButtSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            if (title_state == TitleState.resurrectionState)
            {
                okButtSprite.GetComponent<TweenScale>().enabled = true;
            }
            else
            {
                continueButtSprite.GetComponent<TweenScale>().enabled = true;
            }    
        }else{
            if (title_state == TitleState.resurrectionState)
            {
                okButtSprite.GetComponent<TweenScale>().enabled = false;
                okButtSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); ;
            }
            else
            {
                continueButtSprite.GetComponent<TweenScale>().enabled = false;
                continueButtSprite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); ;
            }
            
            quitButtSprite.GetComponent<TweenScale>().enabled = true;
        }
    }
    void Update()
    {
        // Left moves to quit and Right moves to the primary button.
        if (InputManager.GetIns().KeyUp(KEY_LEFT))
            setButtCout(1);
        if (InputManager.GetIns().KeyUp(KEY_RIGHT))
            setButtCout(0);

        if (InputManager.GetIns().KeyUp(KEY_ENTER))
        {
            if (butt_cout == 0)
            {
                if(title_state == TitleState.pauseState){
                    continueButtClick();
                }else{
                    resurrectionButtClick();
                }
                
            }else
            {
                quitButtClick();
            }
        }
    }

    /// <summary>
    /// Quitting a pause unloads the level and brings back the looping menu music; quitting the
    /// revive offer ends the game.
    /// </summary>
    public void quitButtClick()
    {
        UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);
        this.gameObject.SetActive(false);
        gameUIWidget.SetActive(false);
        if (title_state == TitleState.pauseState)
        { // 暂停判断
            SwitchSceneManager.GetIns().UnloadScene();
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuBackgroundAudio, true);
        }
        else
        {
            GameState.GetIns().SwitchState(GameState.GS_GAMEOVER);
        }
    }
    /// <summary>
    /// Outside the pause state this behaves as the revive button.
    /// </summary>
    public void continueButtClick()
    {
        if (title_state == TitleState.pauseState)
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);
            this.gameObject.SetActive(false);
            GameState.GetIns().SwitchState(GameState.GS_COUNTDOWN);
        }else{
            resurrectionButtClick();
        }
    }
    /// <summary>
    /// Free revives are used before gold. Each revive sets the hero's Hp to 2, goes to the
    /// countdown and adds one to the revive statistic.
    /// </summary>
    public void resurrectionButtClick()
    {
        UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);

        string str_data = "addPropNumber1";

        int add_number = UtilsShare.GetUtils().getIntSave(str_data);
        if (add_number > 0)
        {
            add_number--;
            UtilsShare.GetUtils().setIntSave(str_data , add_number);
            Hero.GetIns().Date.heroInfo.Hp = 2;
            this.gameObject.SetActive(false);
            GameState.GetIns().SwitchState(GameState.GS_COUNTDOWN);

            // 统计复活次数
            UtilsShare.GetUtils().game_hero_Resurrection_number ++;
        }
        else
        {
            // Gold revives double in price each time: with Resurrection_cout at 1, they cost 1000,
            // then 2000, then 4000.
            if (GameCounter.GetIns().CoinNum >= UtilsShare.GetUtils().Resurrection_cout*1000)
            {
                GameCounter.GetIns().CoinNum -= UtilsShare.GetUtils().Resurrection_cout*1000;
                UtilsShare.GetUtils().Resurrection_cout *= 2 ;
                Hero.GetIns().Date.heroInfo.Hp = 2;
                this.gameObject.SetActive(false);
                GameState.GetIns().SwitchState(GameState.GS_COUNTDOWN);

                // 统计复活次数
                UtilsShare.GetUtils().game_hero_Resurrection_number++;
            }
            else
            {
                // If the player cannot pay, the dialog closes and the shop is opened and
                // initialised.
                this.gameObject.SetActive(false);
                shopUIWidget.SetActive(true);
                shopUIWidget.GetComponent<shopWidgetCS>().init();
            }
        }
    }
}
