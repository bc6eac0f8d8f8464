/*
 * Drives the level-selection map, where levels are grouped five to a page and there is one page
 * for every five entries of the shared passCheckPowerString table. Each page is a mapScenesUI copy
 * paired with a circleBackgroundCS indicator dot. Awake registers the instance and calls init,
 * which builds every page from saved progress; showMaps later refreshes those same lists, totals
 * stars and may unlock the next level. A choice comes in through setMapEnter or the Enter key, and
 * both set is_butt_next so the next Update either spends power and loads the level's scene or
 * shows why it is locked. back_cout is the 1-based page in view, and addBackCout slides between
 * pages.
 */
using UnityEngine;
using System.Collections.Generic;
public class mapuiWidgetCs : MonoBehaviour  {  
  
    /// <summary>
    /// Returned by GetMapUI; set in Awake and cleared in OnDestroy, so it is null before this
    /// widget wakes and after it is destroyed.
    /// </summary>
    private static mapuiWidgetCs mapuiw;  
    public GameObject map_background;
    public GameObject map_CircleBG;

  public UILabel starsNumber_label;

    /// <summary>
    /// One page per entry, added by init in page order; every other method indexes these two lists
    /// with back_cout - 1.
    /// </summary>
    private List<GameObject> backgroundList = new List<GameObject>();
    private List<GameObject> circleBackgroudArray = new List<GameObject>();

    /// <summary>
    /// Update consumes this flag on the frame after it is set, clearing it on every path except a
    /// successful entry, where the widget is deactivated instead.
    /// </summary>
    public bool is_butt_next = false; // 如果按的是当前地图，中途按了其他，则不能直接进入此级别 
    /// <summary>
    /// Saved id of the last level won; showMaps sums stars for the levels below it and compares it
    /// with new_check_id to decide an unlock.
    /// </summary>
    public int checkPoint_id = 0;  
    /// <summary>
    /// 0-based id of the selected level: its page is id / 5 + 1 and its slot is id % 5, so id 8 is
    /// slot 3 of page 2.
    /// </summary>
    private int input_checkPoint_id = 0;//进入的关卡  

    public int back_cout_max=5;//横向正数 一倍*5 二倍*10各系列背景总数量  
    public int back_cout=3;  
    /// <summary>
    /// Count of unlocked levels: ids below it can be entered, and the id equal to it is the next
    /// level to open.
    /// </summary>
    int new_check_id;//刚开启新关卡  
    int stars_Number; // 当前星星总数  
    /// <summary>
    /// Horizontal spacing, in local units, between the page indicator circles.
    /// </summary>
    int circle_width = 56 ;// 每个园之间的距离  

    private const int KEY_ENTER = InputManager.ENTER;
    private const int KEY_ESCAPE = InputManager.RETURN;

    public mapuiWidgetCs()  
    {  
    }  
  
    public static mapuiWidgetCs GetMapUI()  
    {  
        return mapuiw;  
    }  
      
    /// <summary>
    /// Instantiates a copy of the given prefab, parents it under this widget and resets its local
    /// position, rotation and scale so it sits at the widget's origin.
    /// </summary>
    public GameObject widgetAddChild(GameObject parent)  
    {  
        GameObject go = (GameObject)GameObject.Instantiate(parent);  
        if (null != go && null != this)  
        {  
            Transform tr = go .transform;  
            tr.parent = this.transform;  
            tr.localPosition = Vector3.zero;  
            tr.localRotation = Quaternion.identity;  
            tr.localScale = Vector3.one;  
        }  
        return go;  
    }  
      
  
    /// <summary>
    /// The instance must be registered before init, because init and the later calls all rely on
    /// it.
    /// </summary>
    public void Awake()  
    {  
        mapuiw = this;
        int cout = UtilsShare.GetUtils().passCheckPowerString.Length;
        if (cout > 0)
        {
            // Five levels per page, so a 12-entry table gives 2 pages and the remainder is
            // dropped.
            back_cout_max = cout / 5 ;
        }else{
            back_cout_max = 1;
        }
        init();
    }  
      
      
    public void init()  
    {  
  
        // A saved page of 0 or below means nothing has been stored yet, so the first page is used
        // and saved.
        back_cout = UtilsShare.GetUtils().getIntSave("back_cout"); //笔记中在第几级的位置
        if (back_cout <= 0)
        {
            back_cout = 1;
            UtilsShare.GetUtils().setIntSave("back_cout", 1);
        }

        input_checkPoint_id = UtilsShare.GetUtils().getIntSave("input_checkPoint_id");  
        checkPoint_id = UtilsShare.GetUtils().getIntSave("checkPoint_id");// 战斗胜利到的id  
          
        //关卡是从1开始的第几关  
          
        new_check_id = UtilsShare.GetUtils().getIntSave("new_check_id");  
        if (new_check_id <= 0)  
        {  
            new_check_id = 1 ;  
  
            UtilsShare.GetUtils().setIntSave("new_check_id", new_check_id);  
            // Marks level 0's star record as -1, the value showMaps skips when it sums stars.
            string show_string="map_stars_0";   
            UtilsShare.GetUtils().setIntSave(show_string, -1);
        }  
  
        // temp_num and temp_add centre the row of circles: with 4 pages they are 2 and -0.5, which
        // gives x = -140, -84, -28 and 28, while 3 pages give -56, 0 and 56.
        int temp_num = back_cout_max / 2; // 横排背景地图数  
  
        float temp_add = 0.0f;  
  
        if (back_cout_max % 2 == 0)  
            temp_add = -0.5f;  
  
        for (int cout = 0; cout < back_cout_max; cout++)  
        {  
            int mapMaxID = 5;  
            GameObject mapScenesJList = widgetAddChild(map_background); // 创建地图  
  
            mapScenesUI mapJSAPI = mapScenesJList.GetComponent<mapScenesUI>();
            // Sets how many slots on this page are open. With new_check_id 7, page 0 gets 5, page
            // 1 gets 7 % 5 = 2 and page 2 gets 0. When new_check_id is 10, page 1 gets 5 because
            // 10 % 5 = 0 is lifted to 5, and page 2 gets 0.
            if ((cout + 1) * 5 < new_check_id)
            {
                mapMaxID = 5;
            }
            else if (cout * 5 > new_check_id)
            {
                mapMaxID = 0;
            }
            else
            {
                mapMaxID = new_check_id % 5;

                if (new_check_id > cout * 5 && mapMaxID == 0)
                {
                    mapMaxID = 5;
                }
            }

            mapJSAPI.setMapScenesID(cout, mapMaxID);  
              
            // The page in view starts on the saved level's slot, earlier pages on their last slot
            // (4) and later pages on their first slot (0).
            if (cout == back_cout - 1)  
                mapJSAPI.input_id = input_checkPoint_id%5;  
            else if (cout < back_cout)  
                mapJSAPI.input_id = 4;  
            else  
                mapJSAPI.input_id = 0;  
              
            mapJSAPI.setMapNameString(  UtilsShare.GetUtils().mapsName[cout]);  
            mapJSAPI.init();  
              
            if (cout + 1 == back_cout)  
                mapScenesJList.SetActive( true);  
            else  
                mapScenesJList.SetActive( false);  
              
            backgroundList.Add (mapScenesJList);  
            // 创建背景圆圈  
            GameObject circleBackJList = widgetAddChild(map_CircleBG);  
            circleBackgroundCS circleBackJSAPI = circleBackJList.GetComponent<circleBackgroundCS>();  
            // All circles share y = -315; only the current page's circle is drawn full.
            circleBackJSAPI.setCirclePotion(circle_width * (cout - temp_num) + circle_width * temp_add, -315.0f);  
              
            if (cout + 1 == back_cout)  
                circleBackJSAPI.setFullCircle(true);  
            else  
                circleBackJSAPI.setFullCircle(false);  
              
            circleBackgroudArray.Add(circleBackJList);  
        }  
    }  
      
      
    /// <summary>
    /// Re-reads saved progress and updates the pages that init already built, so init must have run
    /// first.
    /// </summary>
    public void showMaps()  
    {  
        back_cout = UtilsShare.GetUtils().getIntSave("back_cout");  
        input_checkPoint_id = UtilsShare.GetUtils().getIntSave("input_checkPoint_id");  
        checkPoint_id = UtilsShare.GetUtils().getIntSave("checkPoint_id");// 战斗胜利到的id  
        //关卡是从1开始的第几关  
        new_check_id = UtilsShare.GetUtils().getIntSave("new_check_id");  
          
        stars_Number = 0 ;  
          
        bool is_sc = false; // 主界面刚加载判断  

        if (new_check_id <= 0)  
        {  
            new_check_id = 1; 
              
            UtilsShare.GetUtils().setIntSave("new_check_id", new_check_id);  

            string show_string="map_stars_0";   
              
            UtilsShare.GetUtils().setIntSave(show_string, -1 );
        }else{  
            // Sums the stars of every level below checkPoint_id; -1 marks a level with no stars
            // recorded, and it adds nothing.
            for (int cout = 0; cout < checkPoint_id; cout++)
            {  

                string show_string="map_stars_"+cout;  
                int stars_n = UtilsShare.GetUtils().getIntSave(show_string);  
                if (stars_n >= 0)  
                    stars_Number += stars_n;  
            }  

            // Unlocking is only tried once the newest unlocked level has been won and the table
            // still has an entry for the next id.
            if (checkPoint_id >= new_check_id && checkPoint_id < UtilsShare.GetUtils().passCheckPowerString.Length)
            {
                //下一关限制已经达到  
                string limit_sub = UtilsShare.GetUtils().passCheckPowerString[checkPoint_id];
                string[] ss = limit_sub.Split(',');
                // Field 1 of a table entry is the star total needed to open that level.
                int limit_num = int.Parse(ss[1]);
                if (stars_Number >= limit_num)
                {
                    string show_string = "map_stars_" + checkPoint_id;
                    // The newly opened level starts with no stars recorded.
                    UtilsShare.GetUtils().setIntSave(show_string, -1);

                    new_check_id = checkPoint_id + 1;
                    string noe_id = string.Empty + new_check_id;
                    httpGetUUIDCS.GetHttpUUID().setUrlString("menu", "checkpointNumber", noe_id);
                    UtilsShare.GetUtils().setIntSave("new_check_id", new_check_id);

                    input_checkPoint_id = checkPoint_id;
                    is_sc = true;

                    // The view jumps to the new level's page, which is the ceiling of new_check_id
                    // / 5: for example, 6 gives 1, plus 1 for the remainder, so page 2.
                    back_cout = new_check_id / 5;
                    if (new_check_id % 5 != 0)
                        back_cout++;
                }

                
            }
        }  
         
        starsNumber_label.text = string.Empty + stars_Number;
                
        int temp =0;

        
          
        while (temp < back_cout_max )  
        {  
            GameObject mapScenesJList = backgroundList[temp];  
            mapScenesUI mapJSAPI = mapScenesJList.GetComponent<mapScenesUI>();  
              
            // Slots are only re-seeded after an unlock; otherwise each page keeps its current
            // selection.
            if (is_sc)
            {
                if (temp == back_cout - 1)
                    mapJSAPI.input_id = input_checkPoint_id % 5;
                else if (temp < back_cout)
                    mapJSAPI.input_id = 4;
                else
                    mapJSAPI.input_id = 0;
            }
            int maxID = 0;
            if ((temp + 1) * 5 < new_check_id)
            {
                maxID = 5;
            }
            else if (temp * 5 > new_check_id)
            {
                maxID = 0;
            }
            else
            {
                maxID = new_check_id % 5;

                if (new_check_id > temp * 5 && maxID == 0)
                {
                    maxID = 5;
                }
            }
            mapJSAPI.setMapMaxID(maxID);  
              

            mapJSAPI.setShow();

            if (temp + 1 == back_cout)  
            {  
                // Resets the visible page's widget to the centre, which setMapEnter and Update
                // require before they accept input.
                mapJSAPI.map_widget.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);  
                mapScenesJList.SetActive(true);  
                  
            }else{  
                mapScenesJList.SetActive(false);  
            }  
              
            GameObject circleBackJList = circleBackgroudArray[temp];  
            circleBackgroundCS circleBackJSAPI = circleBackJList.GetComponent<circleBackgroundCS>();  
            if(temp + 1 == back_cout)  
                circleBackJSAPI.setFullCircle(true);  
            else  
                circleBackJSAPI.setFullCircle(false);  
              
            temp++;  
        }  
  
    }  
  
    /// <summary>
    /// Selects a level by its 0-based id: the first call only moves the highlight, and a second
    /// call with the same id marks it for entry.
    /// </summary>
    public void setMapEnter(int temp_back) // 回去要使用
    {  
        // Ignored while hidden, while the pages are not built, while an entry is pending or while
        // a popup is open.
        if (this.gameObject.activeSelf == false || backgroundList.Count < back_cout
            || is_butt_next || UtilsShare.GetUtils().is_pop_title)
            return;

        GameObject mapScenesJList = backgroundList[back_cout - 1];  
        mapScenesUI mapJSAPI = mapScenesJList.GetComponent<mapScenesUI>();  
          
        if (mapJSAPI.map_widget.GetComponent<TweenPosition>().enabled == true)  
            return;  
          
        // Accepts input only when the page's widget is within 0.01 of world x = 0, that is, not in
        // the middle of a slide.
        if (mapJSAPI.map_widget.transform.position.x < -0.01f || mapJSAPI.map_widget.transform.position.x > 0.01f)  
            return;  
          
        if (input_checkPoint_id == temp_back) // 是同一地图同一关卡直接进入
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio,false);

            is_butt_next = true;

            return;
        }else{  
            input_checkPoint_id = temp_back;  
            // Converts the id to a slot on the current page: id 8 on page 2 gives 8 - 5 = 3.
            int temp = input_checkPoint_id - (back_cout - 1) * 5 ;  
            mapJSAPI.setInputIDNumber(temp);  
        }  
    }  
  
    /// <summary>
    /// While is_butt_next is set, this resolves the chosen level; otherwise it reads Enter and
    /// Escape for the page in view.
    /// </summary>
    void Update()  
    {   


        if (is_butt_next)
        {
            // Levels below new_check_id are unlocked and can be entered if there is enough power.
            if (input_checkPoint_id < new_check_id)
            {

                string limit_sub = UtilsShare.GetUtils().passCheckPowerString[input_checkPoint_id];
                string[] ss = limit_sub.Split(',');
                // Field 2 of a table entry is the power cost of entering that level.
                int limit_num = int.Parse(ss[2]);
                if (UtilsShare.GetUtils().my_power_cout >= limit_num)
                {
                    //先存数据，当体力满了的情况下，减去体力时保证体力一直在倒计时  
                    if (UtilsShare.GetUtils().my_power_cout >= UtilsShare.GetUtils().my_power_max)
                    {
                        UtilsShare.GetUtils().setTimePower();
                    }
                    UtilsShare.GetUtils().my_power_cout -= limit_num;
                    UtilsShare.GetUtils().setIntSave("my_power_cout", UtilsShare.GetUtils().my_power_cout);

                    UtilsShare.GetUtils().is_power = true;

                    // The page and level are saved so that init and showMaps reopen the map where
                    // the player left it.
                    UtilsShare.GetUtils().setIntSave("back_cout", back_cout);
                    UtilsShare.GetUtils().setIntSave("input_checkPoint_id", input_checkPoint_id);

                    UtilsShare.GetUtils().pass_map_id = input_checkPoint_id;
                    // Scene indices run one ahead of level ids, so level 0 loads scene 1.
                    SwitchSceneManager.GetIns().SwitchScene(input_checkPoint_id + 1);

                    gameObject.SetActive(false);

                }
                else
                {
                    is_butt_next = false;
                    string pop_text ="需要"+ limit_num+"体力";
                    UtilsShare.GetUtils().is_Jump_state = true;
                    // Shows the power shortfall and flags a jump to the shop menu state.
                    UtilsShare.GetUtils().nextUtilsState = GameState.GS_SHOP_MENU;
                    UtilsShare.GetUtils().setPopTitle(pop_text, 1);
                }

            }else
            {
                is_butt_next = false;
                // A locked level gets one of three messages. If it is the next level and every
                // unlocked level is won, the message names its star requirement. If it is the next
                // level and the previous level is still unbeaten, the message asks for that level
                // to be passed. Any level further on gets a message asking for it to be opened
                // first.
                if (input_checkPoint_id == new_check_id)
                {
                    if (new_check_id == checkPoint_id)
                    {
                        string limit_sub = UtilsShare.GetUtils().passCheckPowerString[input_checkPoint_id];
                        string[] ss = limit_sub.Split(',');
                        string limit_str = "需要收集" + ss[1] + "个星星才可以开启";
                        UtilsShare.GetUtils().setPopTitle(limit_str, 1);
                    }else
                    {
                        string limit_str = "需要通过第" + input_checkPoint_id + "关";
                        UtilsShare.GetUtils().setPopTitle(limit_str, 1);
                    }
                }else
                {
                    string limit_str = "需要开启第"+input_checkPoint_id+"关";
                    UtilsShare.GetUtils().setPopTitle(limit_str, 1);
                }
                
            }

        }else
        {
            if (UtilsShare.GetUtils().is_pop_title)//暂停
                return;

            if (this.gameObject.activeSelf == false || backgroundList.Count < back_cout)
                return;

            // Guards the index below when no page has been saved.
            if (back_cout <= 0)
                back_cout = 1;

            GameObject mapScenesJList = backgroundList[back_cout - 1];
            mapScenesUI mapJSAPI = mapScenesJList.GetComponent<mapScenesUI>();

            if (mapJSAPI.map_widget.GetComponent<TweenPosition>().enabled == true)
                return;

            if (mapJSAPI.map_widget.transform.position.x < -0.01f || mapJSAPI.map_widget.transform.position.x > 0.01f)
                return;


            if( InputManager.GetIns().KeyUp( KEY_ENTER ) == true)
            {
                // Builds the level id from page and slot: page 2, slot 3 gives (2 - 1) * 5 + 3 =
                // 8.
                input_checkPoint_id = (back_cout - 1 )* 5 + mapJSAPI.input_id;
                is_butt_next = true;
                UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);
            }
            if (InputManager.GetIns().KeyUp( KEY_ESCAPE) == true)
            {
                setReturnButt();
            }

        }
        
    }  
  
    /// <summary>
    /// Hides the map and returns to role selection, unless a popup is open.
    /// </summary>
    public void setReturnButt()
    {
        if (UtilsShare.GetUtils().is_pop_title)
            return;
        UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);
        gameObject.SetActive(false);

        GameState.GetIns().SwitchState(GameState.GS_ROLE_SELECT);
    }
      
  
    /// <summary>
    /// With -1 it pages back only while back_cout &gt; 1; otherwise it pages forward only while
    /// back_cout &lt; back_cout_max.
    /// </summary>
    public void addBackCout(int _add)  
    {  
        bool is_add = false;  
        if (_add == -1)  
        {  
            if (back_cout > 1)  
                is_add = true;  
        }else{  
            if (back_cout < back_cout_max)  
                is_add = true;  
        }  
          
        if (is_add)  
        {  
            // The outgoing page slides out toward the side opposite the travel direction, and its
            // circle is emptied.
            GameObject mapScenesJList = backgroundList[back_cout - 1]; // 初始化退出的地图  
            mapScenesUI mapJSAPI = mapScenesJList.GetComponent<mapScenesUI>();  
            if(_add == 1)  
                mapJSAPI.actionPotionRun(mapScenesUI.ACTION_MIDDLE_TO_LEFT);  
            else  
                mapJSAPI.actionPotionRun(mapScenesUI.ACTION_MIDDLE_TO_RIGHT);  
  
            GameObject circleBackJList = circleBackgroudArray[back_cout - 1]; // 初始化退出的地图  
            circleBackgroundCS circleBackJSAPI = circleBackJList.GetComponent<circleBackgroundCS>();  
            circleBackJSAPI.setFullCircle(false);  
              
            // The incoming page is read only after back_cout moves, so it slides in from the side
            // of travel, is activated and gets the full circle.
            back_cout += _add;  
  
            mapScenesJList = backgroundList[back_cout - 1];  
            mapJSAPI = mapScenesJList.GetComponent<mapScenesUI>();  
  
            if (_add == 1)  
                mapJSAPI.actionPotionRun(mapScenesUI.ACTION_RIGHT_TO_MIDDLE);  
            else  
                mapJSAPI.actionPotionRun(mapScenesUI.ACTION_LEFT_TO_MIDDLE);  
                  
            mapScenesJList.SetActive(true);  
              
  
            circleBackJList = circleBackgroudArray[back_cout - 1];  
            circleBackJSAPI = circleBackJList.GetComponent<circleBackgroundCS>();  
            circleBackJSAPI.setFullCircle(true);  
        }  
    }  
  
    private void OnDestroy()  
    {  
        // Clears the static handle so GetMapUI does not hand back a destroyed widget.
        mapuiw = null;  
          
    }  
}  
