/// <summary>
/// 资源信息：解析自资源表
/// </summary>
public class SpriteInfo
{
    #region base
    /// <summary>
    /// Neither TorpedoManager nor SceneSpriteManager sets ID or Type; they fill Name and ResID.
    /// </summary>
    private int id;
    public int ID { get { return id; } set { id = value; } }

    private byte type;
    public byte Type { get { return type; } set { type = value; } }
    #endregion

    #region 资源相关
    private string name;

    public string Name { get { return name; } set { name = value; } }


    private int resID;

    public int ResID { get { return resID; } set { resID = value; } }
    #endregion

    #region 通用属性
    /// <summary>
    /// This default applies when a creator leaves it unset; TorpedoManager replaces it with the
    /// near-layer speed plus 3.
    /// </summary>
    private float moveSpeed = 0.1f;

    public float MoveSpeed { get { return moveSpeed; } set { moveSpeed = value; } }
    #endregion

    #region 特有属性
    public HeroInfo heroInfo = null;
    public ItemInfo itemInfo = null;
    public BossInfo bossInfo = null;
    public BulletInfo bulletInfo = null;
    #endregion

    /// <summary>
    /// Drops only the four type-specific references; ID, Type, Name, ResID and MoveSpeed keep their
    /// values.
    /// </summary>
    public void Clear()
    {
		heroInfo = null;
        itemInfo = null;
        bossInfo = null;
        bulletInfo = null;
    }
    
}
