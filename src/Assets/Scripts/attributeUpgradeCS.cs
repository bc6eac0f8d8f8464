/*
 * A hero upgrade screen: it shows the chosen hero's name, level, HP and attack plus a level and
 * value for each attribute, moves a highlight over the rows with up and down, and on enter buys
 * one level for the highlighted row. The first three rows are the hero's level, HP and attack,
 * kept in heroAttributeID for the current role; the rest map in order onto attributeUpgradeID. A
 * purchase saves coins and the new level, then redraws both label groups and the top title widget.
 */
using UnityEngine;

/// <summary>
/// 属性界面：人物名字、等级、生命、攻击，五项属性的等级与数值；上下选择一行，确定花金币升一级
/// </summary>
public class attributeUpgradeCS : MonoBehaviour
{
    public UILabel heroNameLabel;
    public UILabel heroLevelLabel;
    public UILabel heroHpLabel;
    public UILabel heroApLabel;
    public UILabel[] attributeLevelLabel;
    public UILabel[] attributeValueLabel;
    //选中框：人物等级、生命、攻击、五项属性/
    public GameObject[] attributeLight;
    /// <summary>
    /// Highlighted row: 0 to 2 are hero level, HP and attack, and 3 and up are attribute light_id -
    /// 3.
    /// </summary>
    private int light_id = 0;

    public void setHeroAttribute()
    {
        UtilsShare utils = UtilsShare.GetUtils();
        utils.getHeroHP();
        string[] sz = utils.hero_synopsisText[utils.hero_role_id].Split(',');
        heroNameLabel.text = sz[2];
        heroLevelLabel.text = "LV " + utils.heroAttributeID[utils.hero_role_id][0];
        heroHpLabel.text = "" + utils.my_hp_cout;
        heroApLabel.text = "" + utils.my_ap_cout;
    }

    public void initAttribute()
    {
        UtilsShare utils = UtilsShare.GetUtils();
        utils.getsAttributes();
        for (int i = 0; i < attributeLevelLabel.Length; i++)
        {
            // Levels start at 1, so a level-1 attribute shows row 0 of its table; column 2 is the
            // value shown.
            string[] sz = utils.attribute_upgradeTXT_string[i][utils.attributeUpgradeID[i] - 1].Split(',');
            attributeLevelLabel[i].text = "LV " + utils.attributeUpgradeID[i];
            attributeValueLabel[i].text = sz[2];
        }
    }

    //移动选中框/
    public void setLight(int _add)
    {
        UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
        // There is no bounds check here; Update only calls this when the move stays inside
        // attributeLight.
        attributeLight[light_id].SetActive(false);
        light_id += _add;
        attributeLight[light_id].SetActive(true);
    }

    //升级选中的一行：下一级那一行表的第1列为所需金币/
    public void upgradeAttribute()
    {
        UtilsShare utils = UtilsShare.GetUtils();
        int[] ids = utils.attributeUpgradeID;
        int index = light_id - 3;
        string key = "attributeUpgradeID" + index;
        string[] table;
        if (light_id < 3)
        {
            ids = utils.heroAttributeID[utils.hero_role_id];
            index = light_id;
            string[] keys = { "_level", "_hp", "_ap" };
            key = "heroAttribute_" + utils.hero_role_id + keys[index];
            // Row 0 reads heroAttributeUpgradeTxt, while HP and attack share heroHpApUpgrade. For
            // example, role 2 on row 1 saves under heroAttribute_2_hp.
            table = light_id == 0 ? utils.heroAttributeUpgradeTxt : utils.heroHpApUpgrade;
        }
        else
        {
            table = utils.attribute_upgradeTXT_string[index];
        }
        // The current level indexes the next level's row, so a level equal to the table length is
        // the top and nothing happens.
        if (ids[index] >= table.Length)
            return;
        int gold = int.Parse(table[ids[index]].Split(',')[1]);
        // With too few coins nothing is spent; a popup shows and the jump to the shop state is
        // flagged.
        if (GameCounter.GetIns().CoinNum < gold)
        {//跳转到金币页面
            utils.playAudio(utils.menuButtClickAudio);
            utils.is_Jump_state = true;
            utils.nextUtilsState = GameState.GS_SHOP_MENU;
            utils.setPopTitle("金币不足", 1);
            return;
        }
        GameCounter.GetIns().CoinNum -= gold;
        utils.setIntSave("CoinNum", GameCounter.GetIns().CoinNum);
        // ids is the array held by UtilsShare, so the level rises in memory as well as in the
        // save.
        ids[index]++;
        utils.setIntSave(key, ids[index]);
        utils.playAudio(utils.attributeUpgradeAudio);
        setHeroAttribute();
        initAttribute();
        utils.topAttributeTitleWidget.GetComponent<topAttributeTitleCS>().init();
    }

    void Update()
    {
        if (!UtilsShare.GetUtils().is_pop_title)
        {
            if (InputManager.GetIns().KeyUp(InputManager.UP))
            {
                if (light_id > 0)
                    setLight(-1);
            }
            if (InputManager.GetIns().KeyUp(InputManager.DOWN))
            {
                if (light_id + 1 < attributeLight.Length)
                    setLight(1);
            }
            if (InputManager.GetIns().KeyUp(InputManager.ENTER))
            {
                upgradeAttribute();
            }
            if (InputManager.GetIns().KeyUp(InputManager.RETURN))
            {
                UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
                gameObject.SetActive(false);
                GameState.GetIns().SwitchState(GameState.GS_ROLE_SELECT);
            }
        }
    }
}
