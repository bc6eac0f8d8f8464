/*
 * Places a timed sprite into the scene. AddSpr2Scene builds a SpriteInfo from a resource id, has
 * SceneSprFactory create the sprite, gives it a lifetime in seconds and moves it to the given
 * position. The instance is registered in Awake and cleared in OnDestroy, so GetIns returns null
 * before Awake runs.
 */
using UnityEngine;


public class SceneSpriteManager
    : MonoBehaviour
{
    #region 场景精灵体ID
    //小精灵：爆炸、鱼雷、道具、发射器、背景部分sprite锚点

    public const int RES_INFO_TORPEDO_PRE = 8;
    public const int RES_INFO_BOMB = 10;//炸弹的怪

    #endregion

    private static SceneSpriteManager ins;

   

    public static SceneSpriteManager GetIns()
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

    /// <summary>
    /// 添加精灵到场景
    /// </summary>
    /// <param name="sec">场景中存在时长-秒</param>
    /// <param name="pos">初始坐标</param>
    public void AddSpr2Scene(int sprResID, float sec, Vector3 pos)
    {
        //转换属性
        SpriteInfo info = new SpriteInfo();
        info.ResID = sprResID;//ResInfo id
        info.Name = ResInfoManager.GetNameByID(sprResID);

        SceneSprite sceneSpr = SceneSprFactory.CreateSceneSpr(info);
        sceneSpr.SetDestroySec(sec);//销毁 NoEdit

        //场景坐标改写 NoEdit
        sceneSpr.trmComp.pos = pos;
        sceneSpr.trmComp.ForceSetPosition(pos);
    }
}
