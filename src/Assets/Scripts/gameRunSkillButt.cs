/*
 * A skill button for one of two consumables, chosen by skill_id. Id 0 uses the save key
 * addPropNumber2 and a 5 s cooldown; any other id uses addPropNumber0 and a cooldown of
 * my_FlyingShoes_cout plus 10 s. setSkillCanRelease spends one saved charge and calls into Hero,
 * or opens the buy state when none remain. Update drains the foreground fill as the cooldown and
 * rereads the count from saves during buy or resurrection.
 */
using UnityEngine;

public class gameRunSkillButt : MonoBehaviour {

    public UISprite skill_background_sp;
    public UISprite skill_foreground_sp;
    public UILabel skillNumberLabel;

    /// <summary>
    /// While this is true, presses are ignored and Update drains the fill.
    /// </summary>
    private bool is_Skill_Cooling = false;

    private int skill_number = 0;
    private byte skill_id;

    private float skill_time_num = 10f;

    /// <summary>
    /// Must run before initSkill or a press, since both choose their save key from skill_id.
    /// </summary>
    public void setSkillType(byte _b)
    {
        skill_id = _b;
        if (skill_id == 0)
        {
            string playerPrefsKey = "addPropNumber2";
            this.setSkillName("menuBombIcon");
            this.setSkillNumber(UtilsShare.GetUtils().getIntSave(playerPrefsKey));
            this.setSkillTime(5f);
        } else
        {
            string playerPrefsKey = "addPropNumber0";
            this.setSkillName("menuShoesIcon");
            this.setSkillNumber(UtilsShare.GetUtils().getIntSave(playerPrefsKey));
            this.setSkillTime((UtilsShare.GetUtils().my_FlyingShoes_cout + 10f));
        }
        skill_foreground_sp.fillAmount = 0;
        is_Skill_Cooling = false;
    }

    /// <summary>
    /// Rereads the count from saves and clears any running cooldown, leaving the icon and cooldown
    /// length unchanged.
    /// </summary>
    public void initSkill()
    {
        if (skill_id == 0)
        {
            string playerPrefsKey = "addPropNumber2";
            this.setSkillNumber(UtilsShare.GetUtils().getIntSave(playerPrefsKey));
        }
        else
        {
            string playerPrefsKey = "addPropNumber0";
            this.setSkillNumber(UtilsShare.GetUtils().getIntSave(playerPrefsKey));
        }
        skill_foreground_sp.fillAmount = 0;
        is_Skill_Cooling = false;
    }

    void setSkillName(string _name)
    {
        skill_background_sp.spriteName = _name;
    }

    void setSkillNumber(int _cout)
    {
        skill_number = _cout;
        skillNumberLabel.text = "" + skill_number;
    }

    void setSkillTime(float _t)
    {
        skill_time_num = _t;
    }

    public void init(int _x,int _y)
    {
        this.transform.localPosition = new Vector3(_x,_y,0);
    }

	void Update () {
        if (is_Skill_Cooling)
        {
            // The fill drains at 1/skill_time_num per second, so a full bar empties in
            // skill_time_num seconds; a 5 s cooldown drains 0.2 per second. The 0.005 threshold
            // snaps the small remainder to zero.
            skill_foreground_sp.fillAmount -= 1f / skill_time_num * Time.deltaTime;
            if (skill_foreground_sp.fillAmount <= 0.005f)
            {
                skill_foreground_sp.fillAmount = 0;
                is_Skill_Cooling = false;
            }
        }

        // Rereads the saved count so purchases show up. is_gameBuy_id is cleared afterwards, so it
        // forces one refresh, while the two states refresh every frame.
        if (UtilsShare.GetUtils().utilsState == GameState.GS_GAMEBUY
            || UtilsShare.GetUtils().utilsState == GameState.GS_RESURRECTION
            || UtilsShare.GetUtils().is_gameBuy_id)
        {
            if (skill_id == 0)
            {
                string playerPrefsKey = "addPropNumber2";
                this.setSkillNumber(UtilsShare.GetUtils().getIntSave(playerPrefsKey));
            }
            else
            {
                string playerPrefsKey = "addPropNumber0";
                this.setSkillNumber(UtilsShare.GetUtils().getIntSave(playerPrefsKey));
            }
            UtilsShare.GetUtils().is_gameBuy_id = false;
        }
	}

    public void setSkillCanRelease()
    {
        if (!is_Skill_Cooling && UtilsShare.GetUtils().utilsState == GameState.GS_PLAYING)
        {
            string playerPrefsKey;
            if (skill_id == 0)
            {
                playerPrefsKey = "addPropNumber2";
            } else
            {
                playerPrefsKey = "addPropNumber0";
            }
            // The count is reread from saves, decremented and written back before the effect
            // fires.
            skill_number = UtilsShare.GetUtils().getIntSave(playerPrefsKey);
            if (skill_number > 0)
            {
                skill_number--;
                if (skill_id == 0)
                {
                    UtilsShare.GetUtils().setIntSave(playerPrefsKey, skill_number);
                    Hero.GetIns().UseBomb();
                } else
                {
                    UtilsShare.GetUtils().setIntSave(playerPrefsKey, skill_number);
                    Hero.GetIns().heroAccelerateComp.SetAccelerate();
                }
                skillNumberLabel.text = "" + skill_number;
                is_Skill_Cooling = true;
                skill_foreground_sp.fillAmount = 1;
            } else
            {
                // With no charges left, records which skill to buy and switches to the buy state;
                // no cooldown starts.
                UtilsShare.GetUtils().gameBuyID = skill_id;
                GameState.GetIns().SwitchState(GameState.GS_GAMEBUY);
            }
        }
    }
}
