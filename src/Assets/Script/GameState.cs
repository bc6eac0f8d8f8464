/*
 * A state machine keyed by byte codes. SwitchState records the previous state, runs one-time setup
 * for a few states and reports the new state to UtilsShare. tUpdate, called from
 * GameManager.Update, runs per-frame work for the current state. Codes without a case in either
 * switch are only stored and reported.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
    /// <summary>
    /// Values 11 to 15 and 22 have no constant; 0 is also curState's value before any switch.
    /// </summary>
    public const byte GS_PRERARE = 0;
    public const byte GS_GAME_LOADING = 1;
    public const byte GS_GAME_MENU = 2;
    public const byte GS_ROLE_SELECT = 3;
    public const byte GS_ATTRIBUTEUPGRADE = 4;
    public const byte GS_SHOP_MENU = 5;
    public const byte GS_GAME_MAPS = 6;
    public const byte GS_MUSIC_MENU = 7;
    public const byte GS_DUIHUSN_MENU = 8;
    public const byte GS_CCOSSPOP_MENU = 9;
    public const byte GS_Loading_Buy_Menu = 10;
    public const byte GS_SCENE_LOADING = 16;
    public const byte GS_GETREADY = 17;
    public const byte GS_COUNTDOWN = 18;
    public const byte GS_PLAYING = 19;
    public const byte GS_PAUSE = 20;
    public const byte GS_GAMEBUY = 21;
    public const byte GS_SUCCESS = 23;
    public const byte GS_GAMEOVER = 24;
    public const byte GS_RESURRECTION = 25;

    //Instance
    private static GameState ins;

	
    #region
    private byte curState;
    private byte preState;
    #endregion

    #region //构造,析构函数
    //Get
    public static GameState GetIns()
    {
        return ins;
    }

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        ins = null;
    }
    #endregion

    #region //游戏状态
    public void SwitchState(byte state)
    {
        // Set before setup runs, so a nested SwitchState made from a setup method records this
        // state as its previous one.
        preState = curState;
        curState = state;
        switch (state)
        {
            case GS_GETREADY:
                initPrepare();
                break;
            
            case GS_GAME_LOADING:
                initLoading();
                break;

            case GS_SCENE_LOADING:
                initSceneLoading();
                break;

            case GS_PLAYING:
                // Entering play starts the hero moving down unless it is already in MOVE_DOWN, and
                // resumes the background scroll that GETREADY setup stopped.
                if (!Hero.GetIns().fsm.IsCurrStateID("MOVE_DOWN"))
                {
                    Hero.GetIns().MoveDown();
                }
                SceneManager.GetIns().bBgScroll = true;
                break;
        }
        // Runs after setup. Example: SwitchState(GS_GAME_LOADING) calls initLoading, which
        // switches to GS_GAME_MENU and reports 2. The outer call then reports curState, which is 2
        // again, so state 1 itself is never reported.
        UtilsShare.GetUtils().setState(curState);
    }

    public bool IsCurState(byte state)
    {
        if (curState == state)
        {
            return true;
        }
        return false;
    }

    public byte GetCurState()
    {
        return curState;
    }

    public void tUpdate()
    {
        // Only four states have per-frame work; all others idle.
        switch (curState)
        {
            case GS_PRERARE:
                onPrepare();
                break;
            case GS_GAME_LOADING:
                onLoading();
                break;

            case GS_SCENE_LOADING:
                onSceneLoading();
                break;

            // Scene, sprites and hero are ticked in that order each frame.
            case GS_PLAYING:
                SceneManager.GetIns().tUpdate();
                SpriteManager.GetIns().tUpdate();
                Hero.GetIns().tUpdate();
                break;

        }
    }
    #endregion

    #region //Prepare
    /// <summary>
    /// Reached from GS_GETREADY in SwitchState, while onPrepare is what tUpdate runs for
    /// GS_PRERARE.
    /// </summary>
    private void initPrepare()
    {
        
       
        SceneManager.GetIns().GenerateLevel();
        // Scrolling stays off until GS_PLAYING turns it back on.
        SceneManager.GetIns().bBgScroll = false;
    }
    private void onPrepare()
    {

    }
    #endregion

    #region //Load
    private void initLoading()
    {
        SkillInfoManager.GetIns().InitSkill();

        // Finishes synchronously inside the same call, so tUpdate never sees GS_GAME_LOADING by
        // this route.
        SwitchState(GameState.GS_GAME_MENU);
    }
    private void onLoading()
    {

    }
    #endregion

    #region //SceneLoad
    private void initSceneLoading()
    {

    }
    private void onSceneLoading()
    {
        // Scene-switch progress is handed off every frame while in this state.
        SwitchSceneManager.GetIns().tUpdate();
    }
    #endregion
    
}
