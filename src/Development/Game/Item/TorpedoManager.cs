/*
 * Spawns waves of torpedoes from just beyond the right edge of the scene on a timer. SceneManager
 * calls SetMaxNum, then StartGenerateTorpedo with an interval and resource id, and then drives
 * tUpdate every frame. Each time the timer fires, one wave is added, until maxNum waves have been
 * made and the timer is stopped. The single instance is registered in Awake and cleared in
 * OnDestroy.
 */
using UnityEngine;


public class TorpedoManager
    : MonoBehaviour
{
    public const int RES_INFO_TORPEDO = 7;//鱼雷 普通

    #region
    private static TorpedoManager ins;

    public static TorpedoManager GetIns()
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

    /// <summary>
    /// This caps the number of waves, not single torpedoes; each wave can hold 0 to 5.
    /// </summary>
    private int maxNum = 10;
    private int curNum = 0;

    Timer timer = new Timer();


    readonly float[] POS = new float[]//鱼雷链y，随即从5个位置中随意生成直线链
    {
        -4.0f,
        -2.0f,
        0.0f,
        2.0f,
        4.0f,
    };


    int resInfoID = 0;

    public void SetMaxNum(int max)
    {
        maxNum = max;
        curNum = 0;
    }

    public void StartGenerateTorpedo(float durSec, int resInfoID)
    {
        this.resInfoID = resInfoID;
        timer.Start(durSec);
    }
    /// <summary>
    /// Spawns one torpedo at the given point at once, outside the timer and the wave count.
    /// </summary>
    public void StartGenerateTorpedo(int resInfoID, float x, float y)
    {
        AddTorpedoWithPos(resInfoID, x, y);
    }

    public void tUpdate() 
    {
        if (timer.IsOK())
        {
            // With maxNum 10, waves 1 to 10 are added, and the eleventh firing stops the timer
            // instead.
            if (curNum >= maxNum) //NoEdit
            {
                timer.Stop();
                return;
            }

            curNum++; //NoEdit
            AddTorpedo(resInfoID);
            timer.Reset();
        }
    }

    void AddTorpedo(int resInfoID)
    {
        //预制单位
        for (int i = 0; i < POS.Length; i++)
        {
            // The int overload excludes its upper bound, so each row has an even chance, and a
            // wave can come out empty.
            int rand = Random.Range(0, 2);//鱼雷链删减随即0 或者 1

            if (rand == 1)
            {
                //预制
                float y = POS[i];
                // One unit past SceneRight, so the torpedo starts outside the scene bounds.
                float x = SceneManager.GetIns().SceneRight + 1.0f;

                AddTorpedoWithPos(resInfoID, x, y);
            }
        }
    }
    void AddTorpedoWithPos(int resInfoID, float x, float y)
    {
        //转换属性
        SpriteInfo info = new SpriteInfo();

        // Three units above the near layer's scroll speed, e.g. NearSpeed 5 gives 8.
        info.MoveSpeed = SceneManager.GetIns().mapInfo.NearSpeed + 3.0f;
        info.Name = ResInfoManager.GetNameByID(resInfoID);
        info.ResID = resInfoID;

        Torpedo t = TorpedoFactory.CreateTorpedo(info);
        
        //场景坐标改写 Noedit
        t.trmComp.x = x;
        t.trmComp.y = y;
        t.trmComp.ForceSetPosition(t.trmComp.pos);
    }

    public void Reset()
    {
    }
}
