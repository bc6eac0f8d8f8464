/// <summary>
///  技能信息
/// </summary>
public class SkillInfo
{
    /// <summary>
    /// Plain data; fields stay zero or null until set.
    /// </summary>
    public byte type;
    public int ID;
    public int effID;
    public string Name;
}
