/*
 * Drives the main menu's row of function slots and a floating bubble sprite. Function_id is the
 * selected slot; on TV devices Awake and updateFunction keep only that slot's TweenScale running
 * and its foreground visible. Update reads LEFT, RIGHT, ENTER and RETURN through InputManager only
 * in GS_GAME_MENU with no popup showing. It moves the selection through setFunction and acts on it
 * through setEnterButt. Each slot handler repeats the popup and state guard, so calling one from
 * elsewhere does nothing while a popup is up or the menu state has been left.
 */
using UnityEngine;

public class playMenuUI : MonoBehaviour
{
    /// <summary>
    /// FunctionArray, ForeGroundArray and Function_scale are indexed by the same slot number, so
    /// the other two need at least as many entries as FunctionArray.
    /// </summary>
    public GameObject[] FunctionArray;
    public GameObject[] ForeGroundArray;
    public int Function_id;
    /// <summary>
    /// Set only in Awake on TV devices. Elsewhere it stays 0, so updateFunction touches nothing and
    /// the RIGHT key can never advance the selection.
    /// </summary>
    private int function_length;
    public float[] Function_scale;
    public GameObject paopao;
    /// <summary>
    /// Seconds accumulated for the bubble cycle; is_paopao marks that the bubble has already been
    /// moved in the current cycle.
    /// </summary>
    private float paopao_move;
    private bool is_paopao;


    void Awake()
    {
        // Only TV devices record function_length and start the highlight on the initial
        // Function_id.
        if (UtilsShare.GetUtils().getDevice() == UtilsShare.device_tv)
        {
            function_length = FunctionArray.Length;
            for (int i = 0; i < function_length; i++)
            {
                TweenScale temp_TweenScale = FunctionArray[i].GetComponent<TweenScale>();
                if (Function_id == i)
                {
                    temp_TweenScale.enabled = true;
                    ForeGroundArray[i].SetActive(true);
                }
                else
                {
                    temp_TweenScale.enabled = false;
                    ForeGroundArray[i].SetActive(false);
                }
            }
        }
        
        // Random.Range with int arguments excludes the upper bound. On a 1280-wide screen the
        // bubble lands at an x from 80 to 1199, keeping it 80 units inside both edges.
        float temp_paopao = Random.Range(80, Screen.width - 80);
        paopao.transform.localPosition = new Vector3(temp_paopao, paopao.transform.localPosition.y, paopao.transform.localPosition.z);
    }

    /// <summary>
    /// Re-applies the highlight after Function_id changes. Unselected slots also get their scale
    /// set back to Function_scale, undoing whatever size their stopped tween left behind.
    /// </summary>
    void updateFunction()
    {
        for (int i = 0; i < function_length; i++)
        {
            TweenScale temp_TweenScale = FunctionArray[i].GetComponent<TweenScale>();
            if (Function_id == i)
            {
                ForeGroundArray[i].SetActive(true);
                temp_TweenScale.enabled = true;
            }
            else
            {
                temp_TweenScale.enabled = false;
                ForeGroundArray[i].SetActive(false);
                FunctionArray[i].transform.localScale = new Vector3(Function_scale[i], Function_scale[i], 1.0f);
            }
        }
    }
    /// <summary>
    /// With _state 0 the id moves by _add, and bounds are left to the caller. Any other _state
    /// mirrors the id across six slots: 0 and 5, 1 and 4, and 2 and 3 swap, so id 1 becomes 4.
    /// Values outside 0 to 5 stay unchanged.
    /// </summary>
    public void setFunction(int _add, int _state = 0)
    {
        UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
        if (_state == 0)
        {
            Function_id += _add;
        }
        else
        {
            switch (Function_id)
            {
                case 0:
                    Function_id = 5;
                    break;
                case 5:
                    Function_id = 0;
                    break;
                case 1:
                    Function_id = 4;
                    break;
                case 4:
                    Function_id = 1;
                    break;
                case 2:
                    Function_id = 3;
                    break;
                case 3:
                    Function_id = 2;
                    break;
            }
        }
        updateFunction();
    }
    /// <summary>
    /// Ignored while a popup is showing; ids outside 0 to 5 fall to the empty default and do
    /// nothing.
    /// </summary>
    public void setEnterButt()
    {
        if (!UtilsShare.GetUtils().is_pop_title)
        {
            switch (Function_id)
            {
                case 5:
                    OnColliderEndlessMusic();
                    break;
                case 4:
                    OnClickShop();
                    break;
                case 3:
                    OnColliderEndlessPatternButt();
                    break;
                case 2:
                    OnColliderPlayGameButt();
                    break;
                case 1:
                    OnColliderEndlessGonggao();
                    break;
                case 0:
                    OnColliderEndlesschoujiang();
                    break;
                default:
                    break;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The bubble moves once when the timer passes 6 s, and the cycle restarts when it passes 7
        // s. So it jumps to a new random x about every 7 seconds.
        paopao_move += Time.deltaTime;
        if (paopao_move >= 6.0f)
        {
            if (!is_paopao)
            {
                
                float temp_paopao = Random.Range(80, Screen.width - 80);
                paopao.transform.localPosition = new Vector3(temp_paopao, paopao.transform.localPosition.y, paopao.transform.localPosition.z);
                is_paopao = true;
            }
            if (paopao_move >= 7.0f)
            {
                paopao_move = 0.0f;
                is_paopao = false;
            }
        }
        
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState == GameState.GS_GAME_MENU)
        {
            // LEFT stops at slot 0 and RIGHT at the last slot, so setFunction never steps outside
            // the arrays.
            if (InputManager.GetIns().KeyUp(InputManager.LEFT))
            {
                if (Function_id > 0)
                    setFunction(-1);
            }
            if (InputManager.GetIns().KeyUp(InputManager.RIGHT))
            {
                if (Function_id + 1 < function_length)
                    setFunction(1);
            }
            if (InputManager.GetIns().KeyUp(InputManager.ENTER))
            {
                setEnterButt();
            }
            if (InputManager.GetIns().KeyUp(InputManager.RETURN))
            {
                OnClickReturn();
            }
        }
    }
    /// <summary>
    /// Only in the menu state; it shows a popup with button mode 2 instead of quitting here.
    /// </summary>
    public void OnClickReturn()
    {
        if (UtilsShare.GetUtils().utilsState == GameState.GS_GAME_MENU)
        {
            //退出游戏
            UtilsShare.GetUtils().setPopTitle("是否要退出游戏", 2);
        }
    }

    /// <summary>
    /// Records the current state in oldUtilsState before switching, which
    /// shopWidgetCS.OnClickReturn uses to switch back. The menu object stays hidden while the shop
    /// is open.
    /// </summary>
    public void OnClickShop()
    {
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState == GameState.GS_GAME_MENU)
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
            gameObject.SetActive(false);
            UtilsShare.GetUtils().oldUtilsState = UtilsShare.GetUtils().utilsState;
            GameState.GetIns().SwitchState(GameState.GS_SHOP_MENU);
        }
    }
    /// <summary>
    /// Plays the click sound and shows a one-button popup; the game state does not change.
    /// </summary>
    public void OnColliderEndlessPatternButt()
    {
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState == GameState.GS_GAME_MENU)
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
            UtilsShare.GetUtils().setPopTitle("功能未开启", 1);
        }
    }

    /// <summary>
    /// Unlike the shop and play handlers, this one and OnColliderEndlesschoujiang leave the menu
    /// object active while switching state.
    /// </summary>
    public void OnColliderEndlessMusic()
    {
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState == GameState.GS_GAME_MENU)
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
            GameState.GetIns().SwitchState(GameState.GS_MUSIC_MENU);
        }
    }

    public void OnColliderEndlessGonggao()
    {
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState == GameState.GS_GAME_MENU)
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
            UtilsShare.GetUtils().setPopTitle("功能未开启", 1);
        }
    }

    public void OnColliderEndlesschoujiang()
    {
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState == GameState.GS_GAME_MENU)
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
            GameState.GetIns().SwitchState(GameState.GS_DUIHUSN_MENU);
        }
    }
    /// <summary>
    /// Hides the menu and switches to role selection; oldUtilsState is not recorded on this path.
    /// </summary>
    public void OnColliderPlayGameButt()
    {
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState == GameState.GS_GAME_MENU)
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
            gameObject.SetActive(false);
            GameState.GetIns().SwitchState(GameState.GS_ROLE_SELECT);
        }
    }
}
