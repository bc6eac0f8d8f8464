/*
 * Builds the in-run HUD. Awake creates HeroHPMax heart images and two skill buttons, and init
 * later resets the hearts and skill counts. Update prunes inactive buff popups and redraws the
 * hearts when the shared is_hp_count flag is raised. During play it maps the left and right keys
 * to the two skills and Select or K to pause. HP is counted in halves, with each heart standing
 * for two points of my_hp_cout.
 */
using System.Collections.Generic;
using UnityEngine;

public class gameRunUIWidget : MonoBehaviour
{
    public GameObject HeroHPImage;
    public GameObject HeroSkillImageButt;

    public int HeroHPMax = 5;
    public int HP_Image_Width;
    public int HP_Image_X;
    public int HP_Image_Y;
    public int Hero_Skill_X;
    public int Hero_Skill_Y;
    public int Hero_Skill_Width;

    /// <summary>
    /// Overwritten from my_hp_cout in setShowHeroHp, so the inspector value does not last.
    /// </summary>
    public int Hero_HP_Cout = 1;
    private List<GameObject> HeroHPList = new List<GameObject>();

    private List<GameObject> HeroSkillList = new List<GameObject>();

    public GameObject addHeroSkillBuff;
    private List<GameObject> addSkillBuffList = new List<GameObject>();

    void Awake()
    {
        setShowHeroHp();
        // Index i becomes the skill id: 0 is the button for the left key and 1 the button for the
        // right key. They are spaced Hero_Skill_Width apart.
        for (int i = 0; i < 2; i++)
        {
            GameObject tempObj = widgetAddChild(HeroSkillImageButt);
            gameRunSkillButt tempSkill = tempObj.GetComponent<gameRunSkillButt>();
            tempSkill.setSkillType((byte)i);
            tempSkill.init((Hero_Skill_X + Hero_Skill_Width * i), Hero_Skill_Y);
            HeroSkillList.Add(tempObj);
        }
    }

    public GameObject widgetAddChild(GameObject parent)
    {
        GameObject go = Instantiate(parent) as GameObject;
        if (go != null && this != null)
        {
            Transform t = go.transform;
            t.parent = this.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        return go;
    }

    public void init()
    {
        this.setShowHeroHp();
        foreach (GameObject skillobj in HeroSkillList)
        {
            gameRunSkillButt skill = skillobj.GetComponent<gameRunSkillButt>();
            skill.initSkill();
        }
    }

    /// <summary>
    /// Prunes inactive buffs backwards and calls addPositionY on the rest. It then adds one at
    /// local (0, 100, 0) with sprite index _id.
    /// </summary>
    public void addSkillImageBuff(int _id)
    {
        if (addSkillBuffList.Count > 0)
        {
            for (int i = addSkillBuffList.Count - 1; i >= 0; i--)
            {
                GameObject tempObj = addSkillBuffList[i];
                if (!tempObj.gameObject.activeSelf)
                {
                    addSkillBuffList.Remove(tempObj);
                    Destroy(tempObj);
                } else
                {
                    upgradBuffTxtCS upgradBuffTxt = tempObj.GetComponent<upgradBuffTxtCS>();
                    upgradBuffTxt.addPositionY();
                }
            }
        }

        GameObject tempBuff = widgetAddChild(addHeroSkillBuff);
        upgradBuffTxtCS addBu = tempBuff.GetComponent<upgradBuffTxtCS>();
        addBu.setBuffSpriteName(_id);
        tempBuff.gameObject.transform.localPosition = new Vector3(0, 100, 0);

        addSkillBuffList.Add(tempBuff);
    }

	void Update () {
        if (addSkillBuffList.Count > 0)
        {
            for (int i = addSkillBuffList.Count - 1; i >= 0; i--)
            {
                GameObject tempObj = addSkillBuffList[i];
                if (!tempObj.gameObject.activeSelf)
                {
                    addSkillBuffList.Remove(tempObj);
                    Destroy(tempObj);
                }
            }
        }

        // The flag is consumed here, so each raise triggers one redraw.
        if (UtilsShare.GetUtils().is_hp_count)
        {
            UtilsShare.GetUtils().is_hp_count = false;
            this.setShowHeroHp();
        }

        if (UtilsShare.GetUtils().utilsState == GameState.GS_PLAYING)
        {
            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_LEFT))
            {
                setSkillAction(0);
            }
            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_RIGHT))
            {
                setSkillAction(1);
            }

            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_SELECT))
            {
                setPauseWidget();
            }
            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_START))
            {

            }

            if (Input.GetKeyUp(KeyCode.K))
            {
                setPauseWidget();
            }

        }
	}
    
    public void setPauseWidget()
    {
        GameState.GetIns().SwitchState(GameState.GS_PAUSE);
    }

    public void setSkillAction(int _id)
    {
        // Ids beyond the buttons created in Awake are ignored.
        if (_id < HeroSkillList.Count)
        {
            GameObject obj = HeroSkillList[_id];
            gameRunSkillButt butt = obj.GetComponent<gameRunSkillButt>();
            butt.setSkillCanRelease();
        }
    }

    /// <summary>
    /// Heart i covers points 2i+1 and 2i+2. It is full when hp ≥ 2i+2, half when hp equals 2i+1,
    /// and hidden otherwise. With hp 5, hearts 0 and 1 are full, heart 2 is half and the rest are
    /// hidden.
    /// </summary>
    public void setShowHeroHp()
    {
        Hero_HP_Cout = UtilsShare.GetUtils().my_hp_cout;
        // The first call creates the hearts. Later calls index HeroHPList up to HeroHPMax, which
        // relies on the first branch having filled it.
        if (HeroHPList.Count < 1)
        {            
            for (int i = 0; i < HeroHPMax; i++)
            {
                GameObject hpObj = widgetAddChild(HeroHPImage);
                runUIHeroHPImage heroHp = hpObj.GetComponent<runUIHeroHPImage>();
                // init gets the 1-based heart number along with the base x, y and width.
                heroHp.init(i + 1, HP_Image_X, HP_Image_Y, HP_Image_Width);
                if ((i * 2 + 2) <= Hero_HP_Cout)
                {
                    heroHp.setHalfHp(2);
                    heroHp.setShow();
                } else if (((i * 2 + 2) > Hero_HP_Cout) && ((i * 2) < Hero_HP_Cout))
                {
                    heroHp.setHalfHp(1);
                    heroHp.setShow();
                } else
                {
                    heroHp.sethide();
                }
                HeroHPList.Add(hpObj);
            }
        } else
        {
            for (int i = 0; i < HeroHPMax; i++)
            {
                GameObject hpObj = HeroHPList[i];
                runUIHeroHPImage heroHp = hpObj.GetComponent<runUIHeroHPImage>();
                if ((i * 2 + 2) <= Hero_HP_Cout)
                {
                    // A heart whose hp_state is 0 gets setShow before its fill is set, so a heart
                    // hidden earlier is shown again when HP rises.
                    if (heroHp.hp_state == 0)
                    {
                        heroHp.setShow();
                    }
                    heroHp.setHalfHp(2);
                }
                else if (((i * 2 + 2) > Hero_HP_Cout) && ((i * 2) < Hero_HP_Cout))
                {
                    if (heroHp.hp_state == 0)
                    {
                        heroHp.setShow();
                    }
                    heroHp.setHalfHp(1);
                }
                else
                {
                    heroHp.sethide();
                }
            }
        }
    }
}
