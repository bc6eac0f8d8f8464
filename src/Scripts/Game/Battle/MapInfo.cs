/// <summary>
/// Per-level map settings, filled by SceneManager.GetSceneInfo from the level file and read while
/// the level runs. TotalDis is MapWidth × 19.2 × 10, so a width of 5 gives 960. The layer arrays
/// hold the prefab indices for each scrolling layer. The file load overwrites the item and torpedo
/// defaults, while SpeedRate keeps its default of 1.
/// </summary>
public class MapInfo
{
    #region 地图信息
    public byte ID;				    //每关ID

    //地图容量
    public int MapWidth;			//地图长度

    //layer 前-》中-》近-》最后障碍物
    public float FarSpeed;
    public float MidSpeed;
    public float NearSpeed;

    public int SpeedRate = 1;
    public float TotalDis
    {
        get
        {
            return MapWidth * 19.2f * 10;
        }
    }
    //背景ID
    public byte BackGroundID;

    //地图单元
    public int[] LayerFar;
    public int[] LayerMid;
    public int[] LayerNear;
    public int[] LayerObs;

    //boss出现的位置和boss id
    public bool HasBoss;			//此值为1时，读取BossPos，否则不读取
    public byte BossID;				//boss的id
    public int BossPos;			    //boss出现的位置为第几个障碍物之后
    #endregion

    /// <summary>
    /// 生成性质
    /// 地图障碍物：随机性 true，必然性 false
    /// </summary>
    public bool bMapGridRandom = true;//默认随机


    public float itemTime = 10f;
    public bool bHasItemAbsorb = true;
    public bool bHasItemAccelerate = true;
    public bool bHasItemProtec = true;
    public bool bHasItemDouble = true;

    public bool bHasTorpedo = true;
    public float TorpedoTime = 15f;
    public int TorpedoMaxNum = 10;
}
