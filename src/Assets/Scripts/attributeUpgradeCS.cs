using UnityEngine;

/// <summary>
/// 属性界面：人物名字、等级、生命、攻击，五项属性的等级与数值
/// </summary>
public class attributeUpgradeCS : MonoBehaviour
{
    public UILabel heroNameLabel;
    public UILabel heroLevelLabel;
    public UILabel heroHpLabel;
    public UILabel heroApLabel;
    public UILabel[] attributeLevelLabel;
    public UILabel[] attributeValueLabel;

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
            string[] sz = utils.attribute_upgradeTXT_string[i][utils.attributeUpgradeID[i] - 1].Split(',');
            attributeLevelLabel[i].text = "LV " + utils.attributeUpgradeID[i];
            attributeValueLabel[i].text = sz[2];
        }
    }

    void Update()
    {
        if (!UtilsShare.GetUtils().is_pop_title && InputManager.GetIns().KeyUp(InputManager.KEY_ESC))
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
            gameObject.SetActive(false);
            GameState.GetIns().SwitchState(GameState.GS_ROLE_SELECT);
        }
    }
}
