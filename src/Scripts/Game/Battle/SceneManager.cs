/*
 * Builds and scrolls a side-scrolling level of background, far, mid and near layers plus
 * obstacles. Init creates the layer transforms and scene bounds, and LoadScene reads the level
 * file into mapInfo and starts GetSceneGO, which fills the pool lists over several frames.
 * GenerateLevel then activates a first piece per layer and starts item and torpedo spawning. Each
 * frame, tUpdate moves the active lists left, while Generate* and SleepGameObject shift pieces
 * between pool and active lists so they are reused. Arrival is signalled with EVENT_GAME_ARRIVED,
 * by CheckSceneOver in random-grid mode and otherwise once the last near piece passes the left
 * edge.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class SceneManager
    : MonoEventDispather
{
    #region 事件
    public const string EVENT_GAME_ARRIVED = "EVENT_GAME_ARRIVED";
    #endregion

    #region 场景元素：组成
    //个体：背景、远景层、中景层、近景层、障碍物

    Transform mapTrm;

    /// <summary>
    /// Created in Init: bg, far, mid and near sit under the BackGround object, while obstacles hang
    /// directly under the map transform.
    /// </summary>
    Transform bgTrm;
    Transform bglayerTrm;

    Transform farlayerTrm;
    Transform midlayerTrm;
    Transform nearlayerTrm;

    Transform obstaclesTrm;
    #endregion

    #region 场景属性
    private static SceneManager ins;

    public MapInfo mapInfo = null;

    #region Scene边界
    /// <summary>
    /// Set in Init from the camera's half screen size, with 1 unit trimmed at the bottom and 1.6 at
    /// the top; e.g. half height 5 gives bottom −4 and top 3.4.
    /// </summary>
    public float SceneBottom;
    public float SceneTop;
    public float SceneRight;
    public float SceneLeft;
    #endregion

    /// <summary>
    /// Set by CheckSceneOver in sequential mode; while it is true, the next near piece generated
    /// becomes LastNearGO and tUpdate watches it.
    /// </summary>
    public bool bEnd;

    /// <summary>
    /// Compared with MapWidth − 1 by GenerateObstacles and CheckSceneOver, and reset to 0 by
    /// LoadScene and SceneReset.
    /// </summary>
    public int CurNearlayerNum;

    /// <summary>
    /// Pools of pieces waiting off screen: Generate* takes from them, and SleepGameObject and
    /// SceneReset return pieces to them. The ActiveElements lists below are what scrollLevel moves.
    /// </summary>
    public List<GameObject> ObsList = new List<GameObject>();
    public List<GameObject> FarList = new List<GameObject>();
    public List<GameObject> MidList = new List<GameObject>();
    public List<GameObject> NearList = new List<GameObject>();

    public List<GameObject> ActiveElementsFar = new List<GameObject>();
    public List<GameObject> ActiveElementsMid = new List<GameObject>();
    public List<GameObject> ActiveElementsNear = new List<GameObject>();
    public List<GameObject> ActiveElementsObs = new List<GameObject>();
    /// <summary>
    /// Every obstacle activated since the last reset; SleepGameObject does not remove from it, and
    /// only SceneReset clears it.
    /// </summary>
    public List<GameObject> CurObsList = new List<GameObject>();

    /// <summary>
    /// Once this piece's x reaches SceneLeft, tUpdate treats the level as arrived.
    /// </summary>
    GameObject LastNearGO;

    /// <summary>
    /// While this flag is true, the next obstacle slept in random mode is destroyed rather than
    /// recycled, and the flag clears.
    /// </summary>
    bool bFirstGenerateObstacles;

    /// <summary>
    /// scrollLevel does nothing while this is false; arrival sets it false and LoadScene sets it
    /// back to true.
    /// </summary>
    public bool bBgScroll = true;
    #endregion

    #region
    //Item
    static Dictionary<string, int> bb;
    #endregion

    #region 单例
    public static SceneManager GetIns()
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
    #region 加载场景
    /// <summary>
    /// GetSceneInfo runs at once, but GetSceneGO spreads over later frames, so the pools are still
    /// filling when this returns and GenerateLevel has to wait.
    /// </summary>
    public bool LoadScene(int level)
    {
        bool bOk = false;

        // If the file is missing, this logs and returns, leaving mapInfo as it was, and GetSceneGO
        // below still runs on that value.
        GetSceneInfo(level);

        StartCoroutine("GetSceneGO");

        bEnd = false;

        CurNearlayerNum = 0;

        bBgScroll = true;
        return bOk;
    }
    /// <summary>
    /// Reads the level file at ResManager.ReadPath + "scn" + level into a new MapInfo, e.g. level 3
    /// reads "scn3". Fields are taken in a fixed order that must match the file: byte ID, bool
    /// random flag, int width, byte background, three float speeds, four int layer counts, then
    /// item time and four item flags, then torpedo flag, time and max count.
    /// </summary>
    void GetSceneInfo(int level)
    {
        StringBuilder strb = new StringBuilder();
        strb.Append(ResManager.ReadPath);
        strb.Append("scn");
        strb.Append(level);
        byte[] fileBytes = FileHelper.ReadBytesFromFile(strb.ToString());//加载预存数据 NoEdit

        if (null == fileBytes)
        {
            Log.e(string.Format("error！！ 获取地图:{0}失败", strb.ToString()));
            return;
        }

        if (null != mapInfo)
        {
            mapInfo = null;
        }

        mapInfo = new MapInfo();

        IoBuffer ioBuf = new IoBuffer();
        ioBuf.PutBytes(fileBytes);

        mapInfo.ID = ioBuf.GetByte();
        //param 1为随机 0为规则
        mapInfo.bMapGridRandom = ioBuf.GetBool();
        mapInfo.MapWidth = ioBuf.GetInt();

        mapInfo.BackGroundID = ioBuf.GetByte();

        mapInfo.FarSpeed = ioBuf.GetFloat();
        mapInfo.MidSpeed = ioBuf.GetFloat();
        mapInfo.NearSpeed = ioBuf.GetFloat();

        int i = 0;

        // Only counts are stored for the layers; far, mid and near entries all take BackGroundID,
        // e.g. count 3 and background 2 give {2, 2, 2}.
        int num = ioBuf.GetInt();
        mapInfo.LayerFar = new int[num];
        for (i = 0; i < num; i++)
        {
            mapInfo.LayerFar[i] = mapInfo.BackGroundID;
        }
        num = ioBuf.GetInt();
        mapInfo.LayerMid = new int[num];
        for (i = 0; i < num; i++)
        {
            mapInfo.LayerMid[i] = mapInfo.BackGroundID;
        }
        num = ioBuf.GetInt();
        mapInfo.LayerNear = new int[num];
        for (i = 0; i < num; i++)
        {
            mapInfo.LayerNear[i] = mapInfo.BackGroundID;
        }
        num = ioBuf.GetInt();
        mapInfo.LayerObs = new int[num];
        for (i = 0; i < num; i++)
        {
            // Obstacles are numbered from 1, so a count of 4 gives {1, 2, 3, 4}, which is used in
            // the prefab names.
            mapInfo.LayerObs[i] = i + 1;
        }

        #region item
        mapInfo.itemTime = ioBuf.GetFloat();
        

        mapInfo.bHasItemAbsorb = ioBuf.GetBool();
        mapInfo.bHasItemAccelerate = ioBuf.GetBool();
        mapInfo.bHasItemProtec = ioBuf.GetBool();
        mapInfo.bHasItemDouble = ioBuf.GetBool();
        #endregion

        #region torpedo
        mapInfo.bHasTorpedo = ioBuf.GetBool();
        mapInfo.TorpedoTime = ioBuf.GetFloat();
        mapInfo.TorpedoMaxNum = ioBuf.GetInt();
        #endregion

        strb = null;
    }
    /// <summary>
    /// Instantiates the background and every layer piece. Far, mid and near pieces are tagged for
    /// SleepGameObject, parented, shifted 19.2 units right in local space, pooled and deactivated.
    /// After each layer the coroutine adds 25 to SwitchSceneManager.curResNum and yields a frame,
    /// and the obstacles add a final 20, for 95 in all.
    /// </summary>
    IEnumerator GetSceneGO()
    {
        #region 背景
        GameObject bg = Instantiate(Resources.Load("Prefabs/bg/bg" + mapInfo.BackGroundID)) as GameObject;

        bg.transform.parent = bglayerTrm;
        #endregion

        #region far
        int i = 0;
        for (i = 0; i < mapInfo.LayerFar.Length; i++)
        {
            GameObject far = Instantiate(Resources.Load("Prefabs/far/far" + mapInfo.LayerFar[i])) as GameObject;   //加载预存数据 NoEdit

            far.tag = "tagfar";
            far.transform.parent = farlayerTrm;

            far.transform.localPosition += Vector3.right * 19.2f;

            SceneManager.GetIns().FarList.Add(far);
            far.SetActive(false);
        }
        SwitchSceneManager.GetIns().curResNum += 25;
        yield return 0;
        #endregion

        #region mid
        for (i = 0; i < mapInfo.LayerMid.Length; i++)
        {
            GameObject mid = Instantiate(Resources.Load("Prefabs/mid/mid" + mapInfo.LayerMid[i])) as GameObject;   //加载预存数据 NoEdit

            mid.tag = "tagmid";
            mid.transform.parent = midlayerTrm;

            mid.transform.localPosition += Vector3.right * 19.2f;

            SceneManager.GetIns().MidList.Add(mid);
            mid.SetActive(false);
        }
        SwitchSceneManager.GetIns().curResNum += 25;
        yield return 0;
        #endregion

        #region near
        for (i = 0; i < mapInfo.LayerNear.Length; i++)
        {
            GameObject near = Instantiate(Resources.Load("Prefabs/near/near" + mapInfo.LayerNear[i])) as GameObject;   //加载预存数据 NoEdit

            near.tag = "tagnear";
            near.transform.parent = nearlayerTrm;

            near.transform.localPosition += Vector3.right * 19.2f;

            SceneManager.GetIns().NearList.Add(near);
            near.SetActive(false);
        }
        SwitchSceneManager.GetIns().curResNum += 25;
        yield return 0;
        #endregion

        #region obs
        for (i = 0; i < mapInfo.LayerObs.Length; i++)
        {
            // The prefab name joins the map ID and the obstacle number, e.g. ID 2 and number 3
            // load Prefabs/obs/NGK2-3.
            GameObject obs = Instantiate(Resources.Load("Prefabs/obs/NGK" + mapInfo.ID + "-" + mapInfo.LayerObs[i])) as GameObject;

            if (mapInfo.bMapGridRandom)
            {
                // The child is placed in world space before the piece is parented and shifted, so
                // the later shift carries it along. If a prefab lacks this child, Find returns
                // null and this line throws.
                obs.transform.Find("obsfronttrigger").position = new Vector3(-8.6f, 0.0f, 0.0f);
            }

            obs.tag = "tagobs";

            // Obstacles are not deactivated here; GenerateObstacles and SleepGameObject call this
            // component's ActivateChild and DeactivateChild instead.
            obs.AddComponent<Obstacles>();

            obs.transform.parent = obstaclesTrm;

            obs.transform.localPosition += Vector3.right * 19.2f;

            SceneManager.GetIns().ObsList.Add(obs);
        }
        SwitchSceneManager.GetIns().curResNum += 20;
        #endregion
    }

    #endregion


    /// <summary>
    /// Must run before LoadScene's coroutine, which parents pieces under the transforms made here.
    /// The bounds come from the camera, e.g. half width 9 gives SceneLeft −9 and SceneRight 9, and
    /// TorpedoManager spawns at SceneRight + 1.
    /// </summary>
    public void Init()
    {
        SceneBottom = -CameraManager.GetIns().GetHalfScreenHeight() + 1f;
        SceneTop = CameraManager.GetIns().GetHalfScreenHeight() - 1.6f;
        SceneLeft = -CameraManager.GetIns().GetHalfScreenWidth();
        SceneRight = CameraManager.GetIns().GetHalfScreenWidth();

        mapTrm = transform;

        GameObject bgGO = new GameObject();
        bgGO.name = "BackGround";
        bgGO.transform.parent = mapTrm;
        bgTrm = bgGO.transform;


        GameObject bglayerGO = new GameObject();
        bglayerGO.name = "BgLayer";
        bglayerTrm = bglayerGO.transform;
        bglayerTrm.parent = bgTrm;


        GameObject farlayerGO = new GameObject();
        farlayerGO.name = "FarLayer";
        farlayerTrm = farlayerGO.transform;
        farlayerTrm.parent = bgTrm;

        GameObject midlayerGO = new GameObject();
        midlayerGO.name = "MidLayer";
        midlayerTrm = midlayerGO.transform;
        midlayerTrm.parent = bgTrm;

        GameObject nearlayerGO = new GameObject();
        nearlayerGO.name = "NearLayer";
        nearlayerTrm = nearlayerGO.transform;
        nearlayerTrm.parent = bgTrm;

        GameObject obsTrmGO = new GameObject();
        obsTrmGO.name = "ObsLayer";
        obsTrmGO.transform.parent = mapTrm;
        obstaclesTrm = obsTrmGO.transform;

        GameObject edgeTrigger = Instantiate(Resources.Load("Prefabs/base/edgetrigger")) as GameObject;
        edgeTrigger.AddComponent<EdgeManager>();
        edgeTrigger.transform.parent = mapTrm;//边界检测
    }

    /// <summary>
    /// Needs the pools that GetSceneGO fills, since each Generate call indexes its list and throws
    /// on an empty one; passing true snaps each first piece into place.
    /// </summary>
    public void GenerateLevel()
    {
        GenerateFarLayer(true);
        GenerateMidLayer(true);
        GenerateNearLayer(true);
        GenerateObstacles(true);

        ItemManager.GetIns().StartGenerateItem(mapInfo.itemTime);

        if (mapInfo.bHasTorpedo)
        {
            // SetMaxNum comes first because it also zeroes the wave count before the timer starts.
            TorpedoManager.GetIns().SetMaxNum(mapInfo.TorpedoMaxNum);
            TorpedoManager.GetIns().StartGenerateTorpedo(mapInfo.TorpedoTime, TorpedoManager.RES_INFO_TORPEDO);
        }
    }

    /// <summary>
    /// Does nothing once the game is over. Otherwise it scrolls, ticks the item and torpedo
    /// spawners, and then, after bEnd is set, checks whether the last near piece has passed
    /// SceneLeft.
    /// </summary>
    public void tUpdate()
    {

        if (GameState.GetIns().IsCurState(GameState.GS_GAMEOVER))
        {
            return;
        }

        //场景背景滚动
        scrollLevel();

        ItemManager.GetIns().tUpdate();
        if (mapInfo.bHasTorpedo)
        {
            TorpedoManager.GetIns().tUpdate();
        }
        if (bEnd)
        {
            // bEnd can be set before another near piece is generated; until one is, this logs on
            // every frame.
            if (null == LastNearGO)
            {
                Log.e("error LastNearGo = NULL");
                return;
            }

            // Scrolling stops here, so the piece stays at or left of SceneLeft and the event is
            // dispatched again on every later frame while bEnd holds.
            if (LastNearGO.transform.position.x <= SceneLeft)
            {
                bBgScroll = false;
                dispatchEvent(EVENT_GAME_ARRIVED, null);
            }
        }
    }


    /// <summary>
    /// Random.Range(0, Count) never returns Count, and on an empty pool it returns 0, so the index
    /// below throws.
    /// </summary>
    public void GenerateFarLayer(bool bFirst)
    {
        int index = Random.Range(0, FarList.Count);
        GameObject go = FarList[index];
        FarList.Remove(go);
        ActiveElementsFar.Add(go);
        if (bFirst)
        {
            // Subtracting x − 0.2 lands the piece at world x 0.2 whatever x was, e.g. from 19.2 it
            // moves left by 19.0.
            go.transform.position += Vector3.left * (go.transform.position.x - 0.2f);
        }

        EnableDisable(go, true);
    }
    public void GenerateMidLayer(bool bFirst)
    {
        int index = Random.Range(0, MidList.Count);
        GameObject go = MidList[index];
        MidList.Remove(go);
        ActiveElementsMid.Add(go);
        if (bFirst)
        {
            go.transform.position += Vector3.left * (go.transform.position.x - 0.2f);
        }

        EnableDisable(go, true);
    }
    /// <summary>
    /// Same as the far layer, but once bEnd is set the chosen piece is also remembered as
    /// LastNearGO.
    /// </summary>
    public void GenerateNearLayer(bool bFirst)
    {
        int index = Random.Range(0, NearList.Count);
        GameObject go = NearList[index];
        NearList.Remove(go);
        ActiveElementsNear.Add(go);
        if (bEnd)
        {
            LastNearGO = go;
        }
        if (bFirst)
        {
            go.transform.position += Vector3.left * (go.transform.position.x - 0.2f);
        }

        EnableDisable(go, true);
    }
    /// <summary>
    /// In random mode, the first call takes index 0, and a call with CurNearlayerNum at or past
    /// MapWidth − 1 takes the last entry. Other calls pick from all but the last, e.g. 5 pooled
    /// gives index 0 to 3. Sequential mode takes entries in order and stops with a log when none
    /// remain.
    /// </summary>
    public void GenerateObstacles(bool bFirst)
    {
        if (bFirst)
        {
            bFirstGenerateObstacles = bFirst;//标记第一个障碍物
        }

        GameObject go = null;
        if (mapInfo.bMapGridRandom)
        {
            if (bFirst)
            {
                go = ObsList[0];
                ObsList.RemoveAt(0);
            }
            else if (CurNearlayerNum >= mapInfo.MapWidth - 1)//、> >= 以防万一
            {
                go = ObsList[ObsList.Count - 1];
                ObsList.RemoveAt(ObsList.Count - 1);
            }
            else
            {
                int index = Random.Range(0, ObsList.Count - 1);
                go = ObsList[index];
                ObsList.RemoveAt(index);
            }
        }
        else
        {
            if (ObsList.Count <= 0)
            {
                Log.v("到达Obs最后一级");
                return;
            }
            go = ObsList[0];
            ObsList.RemoveAt(0);
        }

        CurObsList.Add(go);

        ActiveElementsObs.Add(go);
        go.GetComponent<Obstacles>().ActivateChild();

    }
    void EnableDisable(GameObject what, bool state)
    {
        what.SetActive(state);
    }
    /// <summary>
    /// 回收资源，避免反复Instantiate Destroy
    /// </summary>
    /// <param name="go"></param>
    public void SleepGameObject(GameObject go)
    {
        // Returns a piece that scrolled off to its pool by tag. Layer pieces go back to local x
        // 19.2 and are deactivated at the end. Obstacles return early and never reach that call,
        // and untagged objects are only deactivated.
        switch (go.tag)
        {
            case "tagfar":
                {
                    ActiveElementsFar.Remove(go);
                    FarList.Add(go);
                    go.transform.localPosition = new Vector3(19.2f, go.transform.localPosition.y, go.transform.localPosition.z);
                    break;
                }
            case "tagmid":
                {
                    ActiveElementsMid.Remove(go);
                    MidList.Add(go);
                    go.transform.localPosition = new Vector3(19.2f, go.transform.localPosition.y, go.transform.localPosition.z);
                    break;
                }
            case "tagnear":
                {
                    ActiveElementsNear.Remove(go);
                    NearList.Add(go);
                    go.transform.localPosition = new Vector3(19.2f, go.transform.localPosition.y, go.transform.localPosition.z);
                    break;
                }
            case "tagobs":
                {
                    ActiveElementsObs.Remove(go);
                    if (GetIns().mapInfo.bMapGridRandom)
                    {
                        // Whichever obstacle sleeps first after GenerateObstacles(true) is
                        // destroyed; later ones are recycled.
                        if (bFirstGenerateObstacles)
                        {
                            bFirstGenerateObstacles = false;
                            Destroy(go);
                        }
                        else
                        {
                            // Inserted at index 1 rather than appended, so while two or more
                            // entries are pooled, the last slot that GenerateObstacles keeps for
                            // the map's end is left alone.
                            ObsList.Insert(1, go);
                            go.transform.localPosition = new Vector3(19.2f, go.transform.localPosition.y, go.transform.localPosition.z);
                            go.GetComponent<Obstacles>().DeactivateChild();
                        }

                    }
                    else
                    {
                        // In sequential mode each obstacle is used once and destroyed.
                        Destroy(go);
                        return;
                    }
                    return;
                }
            default:
                break;
        }

        EnableDisable(go, false);
    }

    /// <summary>
    /// Moves every active piece left by its layer speed times SpeedRate × deltaTime, and obstacles
    /// use the near speed. E.g. SpeedRate 1, deltaTime 0.02 and NearSpeed 5 move near pieces 0.1
    /// units this frame.
    /// </summary>
    void scrollLevel()
    {
        if (!bBgScroll)
        {
            return;
        }
        float time = mapInfo.SpeedRate * Time.deltaTime;

        float farMoveSpeed = time * mapInfo.FarSpeed;
        float midMoveSpeed = time * mapInfo.MidSpeed;
        float nearMoveSpeed = time * mapInfo.NearSpeed;

        for (int i = 0; i < ActiveElementsFar.Count; i++)
        {
            Transform tmp = ActiveElementsFar[i].transform;
            tmp.Translate(-farMoveSpeed, 0.0f, 0.0f);
        }
        for (int i = 0; i < ActiveElementsMid.Count; i++)
        {
            Transform tmp = ActiveElementsMid[i].transform;
            tmp.Translate(-midMoveSpeed, 0.0f, 0.0f);
        }
        for (int i = 0; i < ActiveElementsNear.Count; i++)
        {
            Transform tmp = ActiveElementsNear[i].transform;
            tmp.Translate(-nearMoveSpeed, 0.0f, 0.0f);
        }
        for (int i = 0; i < ActiveElementsObs.Count; i++)
        {
            Transform tmp = ActiveElementsObs[i].transform;
            tmp.Translate(-nearMoveSpeed, 0.0f, 0.0f);
        }

        // Distance counts only while playing, using the same near-layer step.
        if (GameState.GetIns().IsCurState(GameState.GS_PLAYING))
        {
            GameCounter.GetIns().AddCurDis(mapInfo.NearSpeed * time);
        }

    }

    /// <summary>
    /// Hands every active piece back to its pool at local x 19.2, and clears the active lists,
    /// CurObsList and the end state.
    /// </summary>
    void SceneReset()
    {
        int i = 0;

        for (i = 0; i < ActiveElementsFar.Count; i++)
        {
            GameObject go = ActiveElementsFar[i];
            FarList.Add(go);
            go.transform.localPosition = new Vector3(19.2f, go.transform.localPosition.y, go.transform.localPosition.z);
        }
        for (i = 0; i < ActiveElementsMid.Count; i++)
        {
            GameObject go = ActiveElementsMid[i];
            MidList.Add(go);
            go.transform.localPosition = new Vector3(19.2f, go.transform.localPosition.y, go.transform.localPosition.z);
        }
        for (i = 0; i < ActiveElementsNear.Count; i++)
        {
            GameObject go = ActiveElementsNear[i];
            NearList.Add(go);
            go.transform.localPosition = new Vector3(19.2f, go.transform.localPosition.y, go.transform.localPosition.z);
        }
        for (i = 0; i < ActiveElementsObs.Count; i++)
        {
            GameObject go = ActiveElementsObs[i];
            ObsList.Add(go);
            go.transform.localPosition = new Vector3(19.2f, go.transform.localPosition.y, go.transform.localPosition.z);
        }

        ActiveElementsFar.Clear();
        ActiveElementsMid.Clear();
        ActiveElementsNear.Clear();
        ActiveElementsObs.Clear();
        CurObsList.Clear();
        bEnd = false;

        CurNearlayerNum = 0;
    }
    public void Reset()
    {
        GameCounter.GetIns().Reset();
        SceneReset();
        Hero.GetIns().Reset();

        ItemManager.GetIns().Reset();

        TorpedoManager.GetIns().Reset();

    }

    /// <summary>
    /// Reset runs first so that active pieces are back in the pools. Then the background, as the
    /// first child of the bg layer, and every pooled piece are destroyed immediately, and the pools
    /// are emptied.
    /// </summary>
    public void UnLoadScene()
    {
        Reset();

        DestroyImmediate(bglayerTrm.GetChild(0).gameObject);

        for (int i = 0; i < FarList.Count; i++)
        {
            DestroyImmediate(FarList[i]);
        }
        FarList.Clear();
        for (int i = 0; i < MidList.Count; i++)
        {
            DestroyImmediate(MidList[i]);
        }
        MidList.Clear();
        for (int i = 0; i < NearList.Count; i++)
        {
            DestroyImmediate(NearList[i]);
        }
        NearList.Clear();
        for (int i = 0; i < ObsList.Count; i++)
        {
            DestroyImmediate(ObsList[i]);
        }
        ObsList.Clear();
    }

    /// <summary>
    /// Random mode dispatches arrival as soon as GameCounter's CurMapGridNum reaches MapWidth,
    /// without waiting for a last piece. Sequential mode only sets bEnd, and only when
    /// CurNearlayerNum equals MapWidth − 1 exactly, e.g. width 10 gives 9. tUpdate then dispatches
    /// once the next near piece passes SceneLeft.
    /// </summary>
    public void CheckSceneOver()
    {
        if (mapInfo.bMapGridRandom)
        {
            if (GameCounter.GetIns().CurMapGridNum >= GetIns().mapInfo.MapWidth)
            {
                dispatchEvent(EVENT_GAME_ARRIVED, null);
            }
        }
        else
        {
            if (CurNearlayerNum == GetIns().mapInfo.MapWidth - 1)
            {
                bEnd = true;
            }
        }
    }
}
