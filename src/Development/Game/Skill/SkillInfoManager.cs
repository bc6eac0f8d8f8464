/*
 * Keeps a table of the five skill records, keyed by skill ID, behind a lazily created single
 * instance. InitSkill fills the table, GetSkill looks records up and CleanSkillDic empties it.
 * CleanSkillDic has to run before InitSkill runs again, since adding an existing key to the
 * Dictionary throws.
 */
using System.Collections.Generic;

/// <summary>
///  技能数据管理，例：释放技能，取得技能信息
/// </summary>
public class SkillInfoManager
{
    #region 技能类型
    /// <summary>
    ///  技能类型 0施法自身（增加时间或数值-恢复生命值），1指定目标（追踪，爆炸），2无目标（范围爆炸）
    /// </summary>
    public const byte SKILL_TYPE_SELF = 0;
    public const byte SKILL_TYPE_TARGET = 1;
    public const byte SKILL_TYPE_NOTARGET = 2;
    #endregion

    #region 技能ID
    /// <summary>
    ///  技能ID
    /// </summary>
    public const byte SKILL_ID_ACCELERATE = 0;
    public const byte SKILL_ID_PROTECTED = 1;
    public const byte SKILL_ID_ABSORB = 2;
    public const byte SKILL_ID_DOUBLE_COIN = 3;
    public const byte SKILL_ID_RAGE = 4;
    #endregion

    private static SkillInfoManager ins;
    private Dictionary<int, SkillInfo> SkillDir = new Dictionary<int, SkillInfo>();

    public static SkillInfoManager GetIns()
    {
        if (null == ins)
        {
            ins = new SkillInfoManager();
        }

        return ins;
    }

    public void InitSkill()
    {
        #region 技能
        // Every record here is a self-cast skill, and each effID equals its ID, 0 to 4.
        SkillInfo info;

        info = new SkillInfo();
        info.type = SKILL_TYPE_SELF;
        info.ID = SKILL_ID_ACCELERATE;
        info.effID = 0;
        info.Name = "加速";

        SkillInfo info1;

        info1 = new SkillInfo();
        info1.type = SKILL_TYPE_SELF;
        info1.ID = SKILL_ID_PROTECTED;
        info1.effID = 1;
        info1.Name = "护盾";

        SkillInfo info2;

        info2 = new SkillInfo();
        info2.type = SKILL_TYPE_SELF;
        info2.ID = SKILL_ID_ABSORB;
        info2.effID = 2;
        info2.Name = "吸附";

        SkillInfo info3;

        info3 = new SkillInfo();
        info3.type = SKILL_TYPE_SELF;
        info3.ID = SKILL_ID_DOUBLE_COIN;
        info3.effID = 3;
        info3.Name = "双倍";

        SkillInfo info4;

        info4 = new SkillInfo();
        info4.type = SKILL_TYPE_SELF;
        info4.ID = SKILL_ID_RAGE;
        info4.effID = 4;
        info4.Name = "狂暴";

        // Keys are the byte IDs widened to int, so GetSkill(3) finds the record named 双倍.
        SkillDir.Add(info.ID, info);
        SkillDir.Add(info1.ID, info1);
        SkillDir.Add(info2.ID, info2);
        SkillDir.Add(info3.ID, info3);
        SkillDir.Add(info4.ID, info4);
        #endregion
    }
    public SkillInfo GetSkill(int skillID)
    {
        // This check only chooses the log message; a missing ID still reaches the indexer below,
        // which throws KeyNotFoundException.
        if (SkillDir.ContainsKey(skillID))
        {
            Log.v("包含技能:", "" + skillID);
        }
        else
        {
            Log.v("不包含技能:", "" + skillID);
        }
        return SkillDir[skillID];
    }

    public void CleanSkillDic()
    {
        SkillDir.Clear();
    }

}
