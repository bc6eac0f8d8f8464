/*
 * Acts as the shared hub of the game scene: it holds player state, switches UI panels and music,
 * keeps stamina and purchases in step with persistent storage, and exposes itself to other scripts
 * through GetUtils. Awake stores the instance. Start loads the comma-separated config tables from
 * ResManager.ReadPath, restores coins, stamina, hero and attribute levels from PlayerPrefs, and
 * credits stamina earned while the app was closed. setState records the GameState value and shows
 * the matching panels, while Update counts down stamina and raises change flags for HP, distance,
 * stamina and coins. Purchases go from shopBuySDK to AndroidHelper.Pay; pending order IDs live in
 * the comma lists "sessionId" and "sessionIdTime" and are polled through gameBuySessionIDList, and
 * yidongReturnMsg turns result codes into rewards before closing the wait panel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Only one instance is expected: Awake overwrites the static utils field, so the last object to
/// wake is the one GetUtils returns.
/// </summary>
public class UtilsShare : MonoBehaviour {
	//设备ID，TV-1,iphone-2,android-3
	public const int device_tv = 1;
	public const int device_iphone = 2;
	public const int device_android = 3;
	/// <summary>
	/// Defaults to the TV id; getDevice returns this value unchanged.
	/// </summary>
	public int game_device = device_tv;

	public bool is_http_socket = true;//false->http，true->socket发送消息
	public string  game_ver = "1.0.0";
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so GetUtils returns null outside that window.
	/// </summary>
	private static UtilsShare utils;

	//如果用户网关设置断开，服务器MAC就会变化，通过C#代码再这里设置一个会话MAC
	public string gaoda_mac_id;//高达服务器分配MAC
	//子渠道
	public string ziqudao = string.Empty;

	//各个UI面板/
	//主菜单UI/
	public GameObject playMenuUIWidget;
	//选择角色UI/
	public GameObject choiceRoleUIWidget;
	//属性升级/
	public GameObject AttibuteUpgradeWidget;
	//地图选择UI/
	public GameObject mapUIWidget;
	//游戏主界面UI/
	public GameObject gameUIWidget;
	//今日任务界面/
	public GameObject mapMissionWidget;
	//游戏暂停界面/
	public GameObject pauseWidget;
	//游戏结束胜利界面/
	public GameObject gameWinWidget;
	//主菜单属性显示/
	public GameObject topAttributeTitleWidget;
	//Loading界面/
	public GameObject loadingWidget;
	//商城界面/
	public GameObject shopMenuWidget;
	//音乐播放器/
	public GameObject musicWidget;
	//显示错误信息框/
	public GameObject popWidget;
	//倒计时/
	public GameObject CountDownNuberWidget;
	//兑换码/
	public GameObject duihuanWidget;
	//购买等待界面/
	public GameObject buyLoadingWidget;
	//加载文字/
	public GameObject ccossWidget;

	/// <summary>
	/// Indexed by the prop id used in buyAddGoldAndProp, in the same order as the
	/// "addPropNumber0".."addPropNumber2" keys; index 3 (stamina) is granted through addPowerNum
	/// instead of a counter.
	/// </summary>
	private string[] prop_names = new string[] { "急速", "重生", "核弹", "体力", "" };
	public string[] mapsName = new string[] { "海底世界", "熔岩遗迹", "神秘洞窟", "game map 4",
					"game map 5", "game map 6","game map 7", "game map 8", "game map 9", "game map 10",
					"game map 11", "game map 12"
	};
	//购买商品名称/
	private string[] title_buy_names = new string[] { "一点金币", "一摊金币", "一堆金币", "一袋金币", "一箱金币",
					"急速", "重生", "核弹", "体力", "呆呆妹", "3个核弹", "3个急速"
	};
	//购买商品编码/
	private string[] goodscode_names = new string[] { "1831", "1832", "1833", "1834", "1844",
					"1838", "1836", "1837", "1839", "1840", "1842", "1841"
	};
	//TV购买商品名称/
	private string[] mitv_buy_names = new string[] { "gold_2_2000.", "gold_5_6000.", "gold_10_15000.", "gold_20_40000.", "gold_30_75000.",
					"item_jisu_2_1.", "item_chongsheng_2_1.", "item_hedan_2_1.", "item_tili_2_1.", "role_girl_8_1.",
					"item_hedan_6_3.", "item_jisu_6_3."
	};
	//loading界面游戏小贴士/
	public string[] loadingTitleString;
	//双7钻石UI内的XML文件信息/
	public string[] passMissTableString;
	//双7奖励UI内的XML文件信息/
	public string[] rewardTableString;
	//双7任务完成度XML文件信息/
	public string[] taskTableString;
	//关卡体力表/
	public string[] passCheckPowerString;
	//商城列表/
	public string[] shopListString;
	//状态/
	public byte utilsState = 0;//0->default,1->death check,2->main,3->choice,4->upgradle,5->shop,6->select map,7->load page,8->input 6 key
	//默认下一个状态/
	public byte nextUtilsState = 0;
	/// <summary>
	/// Written by setJumpState with the state that was left, before it switches to nextUtilsState.
	/// </summary>
	public byte oldUtilsState = 0;
	/// <summary>
	/// The state to return to when the buy wait panel closes; shopBuySDK and setIsLunxu save it
	/// before switching to GS_Loading_Buy_Menu.
	/// </summary>
	public byte oldBuyUtilsState = 0;

	/// <summary>
	/// Read by setState in GS_GAMEBUY: 0 gives the bomb prompt with popup code 4, and any other
	/// value gives the speed prompt with code 5.
	/// </summary>
	public int gameBuyID = 0;//0是核弹0,1一双7急速
	public bool is_gameBuy_id = false;//购买半双7跳转
	/// <summary>
	/// Restored from the "hero_role_id" pref in Start and saved again when a run reaches
	/// GS_GETREADY; it indexes heroAttributeID and hero_synopsisText.
	/// </summary>
	public int hero_role_id = 0;
	/// <summary>
	/// Start replaces this with the number of entries in heroIntroduction.txt.
	/// </summary>
	public int hero_role_max = 3;
	//人物属性管理
	public int[][] heroAttributeID = new int[3][];
	/// <summary>
	/// Five 1-based levels, one per AttributeUpgrade{n}.txt table; getsAttributes reads row level-1
	/// of each table.
	/// </summary>
	public int[] attributeUpgradeID = new int[5];

	//游戏内人物属性
	public bool is_glod = false;//判断
	public int myGlodNum = 0;
	public float myWalkNum = 0;//跑的距离
	public float myWalkMaxNum = 0;
	public bool is_hp_count = false;//判断
	/// <summary>
	/// Hearts, not raw HP: getHeroHP stores total HP divided by 100, while Update copies the hero's
	/// Hp directly during states 18 to 25.
	/// </summary>
	public int my_hp_cout = 1;//血量
	public int my_hp_max = 5;
	public int my_ap_cout;//攻击
	public bool is_power = false;
	/// <summary>
	/// Kept between 0-based growth and my_power_max: Update, Start and addPowerNum clamp it to the
	/// maximum, and it is saved under "my_power_cout".
	/// </summary>
	public int my_power_cout = 45;//体力，每次扣除1,体力条一定值固定折算成1次行动力，显示为6条，最多显示99次
	public int my_power_max = 100;
	/// <summary>
	/// Seconds left until the next stamina point. It runs down from power_time_max and is saved
	/// under "power_time_m".
	/// </summary>
	public int power_time_m = 0;//s
	/// <summary>
	/// Length of one stamina refill cycle: one point every 180 seconds.
	/// </summary>
	private int power_time_max = 180;//s
	/// <summary>
	/// The Time.time reference Update measures elapsed seconds from. Start sets it back by the
	/// sub-second part of the offline time so that fraction is not lost.
	/// </summary>
	private float last_Time_cout = 0;

	public string[] heroHpApUpgrade;
	public string[] heroAttributeUpgradeTxt;

	public int my_add_integral_cout;//每次增加积分/
	public int my_skill_add_integral = 0;//人物属性加成/
	public int my_add_gold_cout;//每次增加金币/
	public int my_skill_add_gold = 0;//人物属性加成/
	public float my_Invincible_cout;//无敌时长，cout升级表，skill人物带属性/
	public float my_skill_add_Invincible = 0;//人物属性加成/
	public float my_FlyingShoes_cout;//飞鞋时长cout升级表/
	public float my_Magnet_cout;//磁场时间cout升级表，skill增加
	public float my_skill_add_Magnet = 0;//人物属性加成，初始0.5秒
	public float my_Double_cout;//双倍时长cout升级表/
	public int my_Rage_boss_cout;//秒杀boss个数cout升级表/
	public int my_Rage_bomb_cout;//爆炸清除boss数量cout升级表/
	public int my_skill_God_bless = 0;//50%防止扣血，skill/
	public int my_skill_Renascence = 0;//死亡后加10秒无敌，skill/

	//人物介绍及技能信息/
	public string[] hero_synopsisText;
	public int pass_map_id;
	public int curParkTimeTask;
	public int Resurrection_cout;
	public int game_hero_over_number;
	public int game_hero_Resurrection_number;
	public bool is_pop_title;
	public bool is_Jump_state;

	public UtilsShare()
	{
	}
	/// <summary>
	/// Five tables, one per AttributeUpgrade{i+1}.txt file, loaded in Start and read by
	/// getsAttributes.
	/// </summary>
	public string[][] attribute_upgradeTXT_string=new string[5][];
	public bool is_music = true;
	public bool is_music_eff = true;
	public bool is_yidongSDK = true;
	public AudioSource musicBackgroundAudio;
	public AudioSource musicsourceAudio;
	public AudioClip menuBackgroundAudio;
	public AudioClip gameRunBackgroundAudio, gameWinBackgroundAudio, gameOverBackgroundAudio;
	public AudioClip menuButtClickAudio;
	public AudioClip buySuccessButtAudio;
	public AudioClip attributeUpgradeAudio;

	/////
	private string[] gaodaSave_key_value;
	/// <summary>
	/// Backing state for setSaveGaodaString: gaodaSaveString mirrors the lines of gaodaSave.txt
	/// after each rewrite, and is_loadFile_gaoda records that it has been loaded.
	/// </summary>
	private string gaodaSave_key;
	private bool is_gaodaSave = false;
	private ArrayList gaodaSaveString;
	private bool is_loadFile_gaoda = false;
	//每5秒查询一次订单是否购买成功
	private int temp_cout_buy_ssid = 0;
	/// <summary>
	/// True while a purchase is awaiting confirmation. It keeps the poll on the same order, and it
	/// makes Update start a poll once 240 s pass without a query.
	/// </summary>
	public bool is_buy_ssid_lunxun = false;
	/// <summary>
	/// Epoch milliseconds of the last query that gameBuySessionIDList sent.
	/// </summary>
	private long lunxun_temp_time_long= 0;
	//部分sdk需要一次性轮询多个订单id,用于立刻查询到成功
	private bool is_gaodaLunxun = false;
	//小贝斯刷购买参数传递
	private int xs_buy_num = 0;
	private string xs_buy_key_name;
	private int xs_buy_key_id = 0;
	private string xs_buy_goodcode;
	private string xs_but_title;
	/// <summary>
	/// Holds only the latest order id given to shopBuyOrderIDSDK.
	/// </summary>
	public string xs_buy_order;
	//乐脑SDK免登陆,mi登陆成功
	private bool is_mi_login = false;
	/// <summary>
	/// Rewrites gaodaSave.txt as the lines already held plus _add_string, then reloads them. The
	/// delete must come first because CreateFile appends to an existing file, so without it every
	/// line would be written twice.
	/// </summary>
	private void setSaveGaodaString(string _add_string)
	{
		DeleteFile("gaodaSave.txt");
		foreach(string nn in gaodaSaveString)
		{
			CreateFile("gaodaSave.txt",nn);
		}
		CreateFile("gaodaSave.txt",_add_string);
		gaodaSaveString=LoadFile("gaodaSave.txt");
		is_loadFile_gaoda=true;
	}
	// 创建文件。
	void CreateFile(string name, string info)
	{
		// Files live under Application.persistentDataPath. The missing file is created, and an
		// existing one is appended to, so each call adds exactly one line.
		string path = Application.persistentDataPath + "//" + name;

		StreamWriter sw;
		FileInfo t = new FileInfo(path);
		if (!t.Exists)
		{
			sw = t.CreateText();
		}
		else
		{
			sw = t.AppendText();
		}
		
		sw.WriteLine(info);
		sw.Close();
		sw.Dispose();
	}

	//读取文件。
	ArrayList LoadFile(string name)
	{
		string path = Application.persistentDataPath + "//" + name;

		FileInfo t = new FileInfo(path);
		if (!t.Exists)
		{
			return null;
		}

		StreamReader sr = null;
		try
		{
			sr = File.OpenText(path);
		}
		catch (IOException)
		{
			return null;

		}

		string line;
		ArrayList sr1=new ArrayList();
		while ((line = sr.ReadLine()) != null)
		{
			sr1.Add(line);
		}

		sr.Close();
		sr.Dispose();

		return sr1;
	}

	//删除文件。
	void DeleteFile(string name)
	{
		File.Delete(Application.persistentDataPath + "//" + name);
	}
	//运行记录本地变量
	public void setIntSave(string _name,int _value)
	{
		PlayerPrefs.SetInt(_name, _value);
	}
	public void setStringSave(string _name,string _value)
	{
		PlayerPrefs.SetString(_name, _value);
	}
	public int getIntSave(string _name)
	{
		return PlayerPrefs.GetInt(_name);
	}
	public string getStringSave(string _name)
	{
		return PlayerPrefs.GetString(_name);
	}
	//calss 函数
	public void playAudio(AudioClip _name, bool _loop = false)
	{
		if (_loop)
		{
			musicBackgroundAudio.clip = _name;
			if (utilsState == GameState.GS_SUCCESS || utilsState == GameState.GS_GAMEOVER)
			{
				musicBackgroundAudio.loop = false;
			}
			else
			{
				musicBackgroundAudio.loop = _loop;
			}
			musicBackgroundAudio.mute = false;
			musicBackgroundAudio.Play();
		}
		else if (is_music_eff)
		{
			musicsourceAudio.clip = _name;
			musicsourceAudio.loop = _loop;
			musicsourceAudio.mute = false;
			musicsourceAudio.Play();
		}
	}
	//恢复体力
	public void setTimePower()
	{
		last_Time_cout = 0;
		power_time_m = power_time_max;
		// Epoch milliseconds, the same form stored under "last_Time_cout" and subtracted in Start.
		long l_time = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		setStringSave("last_Time_cout", "" + l_time);
		setIntSave("power_time_m", power_time_m);
	}

	//gamerun logo 进游戏后先运行/
	public void setSuccessType()
	{
		gameWinWidget.SetActive(true);
		gameUIWidget.SetActive(true);
		shopMenuWidget.SetActive(false);
		topAttributeTitleWidget.SetActive(false);
	}

	//游戏内购买技能音乐等5秒后触发/
	public void setJumpState()
	{
		if (is_Jump_state)
		{
			is_Jump_state = false;
			if (utilsState == GameState.GS_SUCCESS)
			{
				gameWinWidget.SetActive(false);
				gameUIWidget.SetActive(false);
				shopMenuWidget.SetActive(true);
				shopMenuWidget.GetComponent<shopWidgetCS>().setTopId(1);
				shopMenuWidget.GetComponent<shopWidgetCS>().init();
				topAttributeTitleWidget.SetActive(true);
			}
			else
			{
				oldUtilsState = utilsState;
				//返回上一个界面/
				if (oldUtilsState == GameState.GS_ATTRIBUTEUPGRADE)
				{
					AttibuteUpgradeWidget.SetActive(false);
					shopMenuWidget.GetComponent<shopWidgetCS>().setTopId(0);
				}
				else if (oldUtilsState == GameState.GS_GAME_MAPS)
				{
					loadingWidget.SetActive(false);
					mapUIWidget.SetActive(false);
					shopMenuWidget.GetComponent<shopWidgetCS>().setTopId(1);
				}
				else if (oldUtilsState == GameState.GS_ROLE_SELECT)
				{
					choiceRoleUIWidget.SetActive(false);
					shopMenuWidget.GetComponent<shopWidgetCS>().setTopId(0);
				}
				GameState.GetIns().SwitchState(nextUtilsState);
			}
		}
	}

	//进游戏读取属性/
	public void getsAttributes()
	{
		string one_life_txt = attribute_upgradeTXT_string[0][attributeUpgradeID[0] - 1];//_hp_protect_info_.txt
		string[] one_life_strings = one_life_txt.Split(',');
		my_Invincible_cout = float.Parse(one_life_strings[2]);

		one_life_txt = attribute_upgradeTXT_string[1][attributeUpgradeID[1] - 1];//_time_attack_info_.txt
		one_life_strings = one_life_txt.Split(',');
		my_FlyingShoes_cout = float.Parse(one_life_strings[2]);

		one_life_txt = attribute_upgradeTXT_string[2][attributeUpgradeID[2] - 1];//_item_absorb_info_.txt
		one_life_strings = one_life_txt.Split(',');
		my_Magnet_cout = float.Parse(one_life_strings[2]);

		one_life_txt = attribute_upgradeTXT_string[3][attributeUpgradeID[3] - 1];//_item_accelerat_info_.txt
		one_life_strings = one_life_txt.Split(',');
		my_Double_cout = float.Parse(one_life_strings[2]);

		one_life_txt = attribute_upgradeTXT_string[4][attributeUpgradeID[4] - 1];//_bomb_and_boss_info_.txt
		one_life_strings = one_life_txt.Split(',');
		my_Rage_boss_cout = int.Parse(one_life_strings[2]);
		my_Rage_bomb_cout = int.Parse(one_life_strings[3]);
	}

	//道具使用成功，UI面板增加使用图片
	public void addGameSkillBuff(int _buff_id)
	{
		gameUIWidget.GetComponent<gameRunUIWidget>().addSkillImageBuff(_buff_id);
	}
	//获取人物生命值/
	public int getHeroHP()
	{

		string one_life_txt = heroAttributeUpgradeTxt[heroAttributeID[hero_role_id][0] - 1];//_HeroHpApUpgrade_.txt
		string[] one_life_strings = one_life_txt.Split(',');
		int hero_role_base_hp = int.Parse(one_life_strings[2]);//生命

		string hp_ap_txt = heroHpApUpgrade[heroAttributeID[hero_role_id][1] - 1];//_HeroHpApUpgrade_.txt
		string[] hp_strings = hp_ap_txt.Split(',');
		int sum_hp = int.Parse(hp_strings[2]);
		//角色生命属性=生命升级+雷达生命升级
		int my_hp = hero_role_base_hp + sum_hp;
		int my_child_hp = my_hp / 100;//100为一颗心
		if (my_hp_cout != my_child_hp)
		{
			is_hp_count = true;
			my_hp_cout = my_child_hp;
		}

		int hero_role_attack = int.Parse(one_life_strings[3]);//攻击
		string attach_txt = heroHpApUpgrade[heroAttributeID[hero_role_id][2] - 1];//_HeroHpApUpgrade_.txt
		string[] ap_strings = attach_txt.Split(',');
		int sum_attack = int.Parse(ap_strings[3]);
		my_ap_cout = hero_role_attack + sum_attack;

		int role_power = int.Parse(one_life_strings[4]);//体力
		// The stamina maximum is the highest column 4 among all heroes at their current levels,
		// not only the chosen hero, so switching heroes does not shrink it.
		for (int i = 0; i < heroAttributeID.Length; i++)
		{
			if (i != hero_role_id)
			{
				string hpc_txt = heroAttributeUpgradeTxt[heroAttributeID[i][0] - 1];//_HeroHpApUpgrade_.txt
				string[] hpc_strings = hpc_txt.Split(',');
				int hpc_power = int.Parse(hpc_strings[4]);
				if (hpc_power > role_power)
				{
					role_power = hpc_power;
				}
			}
		}
		if (role_power != my_power_max)
		{
			// A maximum below 1 means stamina was never set up, so the count starts full at the
			// new maximum.
			if (my_power_max < 1)
			{
				my_power_cout = role_power;
				setIntSave("my_power_cout", my_power_cout);
			}
			my_power_max = role_power;
			is_power = true;
			setIntSave("my_power_max", my_power_max);
		}
		//每次积分增加技能属性和金币技能属性/
		my_add_integral_cout = int.Parse(one_life_strings[5]);
		my_add_gold_cout = int.Parse(one_life_strings[6]);
		//技能属性
		my_skill_add_integral = 0;
		my_skill_add_gold = 0;
		my_skill_add_Invincible = 0;
		my_skill_add_Magnet = 0;
		my_skill_God_bless = 0;
		my_skill_Renascence = 0;
		string one_life_txt1 = hero_synopsisText[hero_role_id];//heroIntroduction.txt
		string[] one_life_strings1 = one_life_txt1.Split(',');
		for (int i = 4; i < 6; i++)
		{
			int skill_id = int.Parse(one_life_strings1[i]);
			switch (skill_id)
			{
				case 0:
					my_skill_add_Magnet = 0.5f;
					break;
				case 1:
					my_skill_God_bless = 15;
					break;
				case 2:
					my_skill_Renascence = 1;
					break;
				case 3:
					break;
				case 4:
					my_skill_add_integral = 20;
					my_skill_add_gold = 20;
					break;
				case 5:
					my_skill_add_Invincible = 5;
					break;
			}
		}
		return my_hp;
	}
	//gaoda，购买界面订单判断
	//点击购买界面付费显示付费等待界面，输出购买参数，此时还没获取当前状态ssid
	//isOrderNoSessionID判断本地sessionId是否有状态值注入ssid，是则直接联网查询购买是否成功。
	//否则派送轮询函数，每5秒查询一次，查到ss状态数据后判断是否购买成功
	//选择轮询函数前先备份当前sessionIdTime里状态时间判断超时与是否完成，轮询函数查询时间也许超时不再轮询
	//返回是说明存在该id，是就不存在购买界面内，否则购买界面时剔除zhifubp等app不存在该界面
	public void setIsLunxu(string _ssid)
	{
		is_buy_ssid_lunxun = true;
		string ids_sessionId = getStringSave("sessionId");
		if (ids_sessionId.Length > 0)
		{
			string[] sessionIDStrings = ids_sessionId.Split(',');
			if (sessionIDStrings.Length > 0)
			{
				for (int i = sessionIDStrings.Length - 1; i >= 0; i--)
				{
					if(sessionIDStrings[i]==_ssid)
					{
						temp_cout_buy_ssid=i;
					}
				}
			}
		}
		if (utilsState != GameState.GS_Loading_Buy_Menu)
		{
			oldBuyUtilsState = utilsState;
			GameState.GetIns().SwitchState(GameState.GS_Loading_Buy_Menu);
		}
	}

	//  gaoda
	public void gaodaLunxun()
	{
		if (!is_gaodaLunxun)
		{
			is_gaodaLunxun = true;
			InvokeRepeating("gameBuySessionIDList", 15, 5);
		}
	}
	//每个5秒轮询一次订单是否购买成功
	public void gameBuySessionIDList()
	{
		string ids_sessionId = getStringSave("sessionId");
		if (ids_sessionId.Length > 0)
		{
			string[] sessionIDStrings = ids_sessionId.Split(',');
			temp_cout_buy_ssid %= sessionIDStrings.Length;

			//存储当前ssids种最新的购买ids,轮询
			if (sessionIDStrings[temp_cout_buy_ssid] != string.Empty)
			{
				//get请求取回购买信息
				httpGetUUIDCS.GetHttpUUID().setSessionMsg(sessionIDStrings[temp_cout_buy_ssid]);
				lunxun_temp_time_long = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
				if (!is_buy_ssid_lunxun)
				{
					temp_cout_buy_ssid++;
				}
			}
			else
			{
				temp_cout_buy_ssid++;
				if (!is_gaodaLunxun)
				{
					Invoke("gameBuySessionIDList", 5);
				}
			}
		}
	}
	//如果返回的订单ids不存在购买链接内，判断是否购买成功
	public bool isOrderNoSessionID(string _ssid)
	{
		string ids_sessionId = getStringSave("sessionId");
		if (ids_sessionId.Length > 0)
		{
			string[] sessionIDStrings = ids_sessionId.Split(',');
			for (int i = sessionIDStrings.Length - 1; i >= 0; i--)
			{
				if(sessionIDStrings[i]==_ssid)
				{
					return true;
				}
			}
		}
		return false;
	}
	//删除sesseionId的同时删除时间记录等待时间
	public void deletTimeSessionIDList(string _ssid, int cout_time)
	{
		string ids_sessionId = getStringSave("sessionId");
		string ids_sessionTime = getStringSave("sessionIdTime");
		int max_cont_time = 24 * 60 * 60 * 1000;
		//android超时时间
		//501->5分钟
		if (cout_time == 501)
		{
			max_cont_time = 5 * 60 * 1000;
		}//5分钟
		if (ids_sessionId.Length > 0)
		{
			string[] sessionIDStrings = ids_sessionId.Split(',');
			string[] sessionIDStringsTimes = ids_sessionTime.Split(',');
			//从后往前查找判断时间超时不查询，超时直接删除
			for (int i = sessionIDStrings.Length - 1; i >= 0; i--)
			{
				if (sessionIDStrings[i] == _ssid)
				{
					if (i < sessionIDStringsTimes.Length)
					{
						long temp_time_long = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

						long temp_time_str;
						if (sessionIDStringsTimes[i] == string.Empty)
						{
							temp_time_str = 0;
						}
						else
						{
							temp_time_str = long.Parse(sessionIDStringsTimes[i]);
						}
						temp_time_long = temp_time_long - temp_time_str;

						if (temp_time_long >= max_cont_time)
						{
							AndroidHelper.GetIns().ClosePay();
							// The three Replace calls drop an element together with one comma:
							// first ",x" for a middle or last element, then "x," for the first,
							// then a bare "x" for a single element. For example, removing b from
							// "a,b,c" gives "a,c".
							string time_str = "," + sessionIDStringsTimes[i];
							string time_str1 = sessionIDStringsTimes[i] + ",";
							ids_sessionTime = ids_sessionTime.Replace(time_str, string.Empty).Replace(time_str1, string.Empty).Replace(sessionIDStringsTimes[i], string.Empty);

							time_str = "," + _ssid;
							time_str1 = _ssid + ",";
							ids_sessionId = ids_sessionId.Replace(time_str, string.Empty).Replace(time_str1, string.Empty).Replace(_ssid, string.Empty);

							if (temp_time_long >= 180000)
							{
								is_buy_ssid_lunxun = false;
								if (utilsState == GameState.GS_Loading_Buy_Menu)
								{
									GameState.GetIns().SwitchState(oldBuyUtilsState);
								}
								buyLoadingWidget.SetActive(false);
							}
						}
						else if (is_buy_ssid_lunxun)
						{
							if (temp_time_long >= 180000)
							{
								is_buy_ssid_lunxun = false;
								if (utilsState == GameState.GS_Loading_Buy_Menu)
								{
									GameState.GetIns().SwitchState(oldBuyUtilsState);
								}
								buyLoadingWidget.SetActive(false);
							}
						}
					}
					else
					{
						string time_str = "," + _ssid;
						string time_str1 = _ssid + ",";
						ids_sessionId = ids_sessionId.Replace(time_str, string.Empty).Replace(time_str1, string.Empty).Replace(_ssid, string.Empty);
					}
					break;
				}
			}
			// Whatever the outcome, the next poll is scheduled and both lists are written back.
			// This is skipped only when the id list was empty.
			Invoke("gameBuySessionIDList", 5);
			setStringSave("sessionId", ids_sessionId);
			setStringSave("sessionIdTime", ids_sessionTime);
		}
	}
	//作废当前购买订单ids
	public void deletSessionIDList(string _ssid)
	{
		AndroidHelper.GetIns().ClosePay();
		string ids_sessionId = getStringSave("sessionId");
		string ids_sessionTime = getStringSave("sessionIdTime");

		if (ids_sessionId.Length > 0)
		{
			string[] sessionIDStrings = ids_sessionId.Split(',');
			string[] sessionIDStringsTimes = ids_sessionTime.Split(',');

			for (int i = sessionIDStrings.Length - 1; i >= 0; i--)
			{
				if (sessionIDStrings[i] == _ssid)
				{
					if (i < sessionIDStringsTimes.Length)
					{
						string time_str = "," + sessionIDStringsTimes[i];
						string time_str1 = sessionIDStringsTimes[i] + ",";
						if (ids_sessionTime.Length > 4)
						{
							ids_sessionTime = ids_sessionTime.Replace(time_str, string.Empty).Replace(time_str1, string.Empty).Replace(sessionIDStringsTimes[i], string.Empty);
						}
					}

					string time_str2 = "," + _ssid;
					string time_str3 = _ssid + ",";
					ids_sessionId = ids_sessionId.Replace(time_str2, string.Empty).Replace(time_str3, string.Empty).Replace(_ssid, string.Empty);

					is_buy_ssid_lunxun = false;
					if (utilsState == GameState.GS_Loading_Buy_Menu)
					{
						GameState.GetIns().SwitchState(oldBuyUtilsState);
					}
					buyLoadingWidget.SetActive(false);
					break;
				}
			}
			Invoke("gameBuySessionIDList", 5);
			setStringSave("sessionId", ids_sessionId);
			setStringSave("sessionIdTime", ids_sessionTime);
		}
	}

	//购买成功和地图任务奖励功能实现/
	//_id 种类，0金币，1道具，2人物解锁，3技能
	public void buyAddGoldAndProp(int _id, int _cout)
	{
		switch (_id)
		{
			case 0:
				if (shopListString.Length > _cout)
				{
					string one_life_txt = shopListString[_cout];//ShopGold.txt
					string[] one_life_strings = one_life_txt.Split(',');
					string titlepay_name = "付费成功，获得" + one_life_strings[1] + "金币";
					setPopTitle(titlepay_name, 1);
					GameCounter.GetIns().CoinNum += int.Parse(one_life_strings[1]);
					string _coinNum_key = "CoinNum";
					setIntSave(_coinNum_key, GameCounter.GetIns().CoinNum);
				}
				break;
			case 1:
				if (_cout != 3)
				{
					string _prop_key = "addPropNumber" + _cout;
					int tempNumber = getIntSave(_prop_key);
					tempNumber += 1;
					setIntSave(_prop_key, tempNumber);
					string titlepay_name = "付费成功，获得" + prop_names[_cout];
					setPopTitle(titlepay_name, 1);
				}
				else
				{
					string titlepay_name = "付费成功，获得10点体力";
					setPopTitle(titlepay_name, 1);
					if (my_power_cout < my_power_max)
					{
						addPowerNum(10);
					}
				}
				break;
			case 2:
				if (utilsState != GameState.GS_PLAYING)
				{
					string titlepay_name = "付费成功，人物已解锁";
					setPopTitle(titlepay_name, 1);
				}
				break;
			case 3:
				if (utilsState != GameState.GS_PLAYING)
				{
					if (_cout == 4)
					{
						string titlepay_name = "付费成功，获得3个核弹";
						setPopTitle(titlepay_name, 1);
					}
					else
					{
						string titlepay_name = "付费成功，获得3个急速";
						setPopTitle(titlepay_name, 1);
					}
				}
				break;
		}
		//页面刷新金币数量
		if (utilsState <= 10)
		{
			if (utilsState == GameState.GS_Loading_Buy_Menu)
			{
				if (oldBuyUtilsState < 10 && oldBuyUtilsState != GameState.GS_ROLE_SELECT)
				{
					shopMenuWidget.GetComponent<shopWidgetCS>().shopRefresh();
				}
				else if (oldBuyUtilsState == GameState.GS_RESURRECTION)
				{
					pauseWidget.GetComponent<pauseWidgetCS>().setTitleState(TitleState.resurrectionState);
					shopMenuWidget.GetComponent<shopWidgetCS>().shopRefresh();
				}
			}
			else if (utilsState != GameState.GS_ROLE_SELECT)
			{
				shopMenuWidget.GetComponent<shopWidgetCS>().shopRefresh();
			}
		}
		else if (utilsState == GameState.GS_RESURRECTION)
		{
			shopMenuWidget.GetComponent<shopWidgetCS>().shopRefresh();
			pauseWidget.GetComponent<pauseWidgetCS>().setTitleState(TitleState.resurrectionState);
		}
	}

	//支付返回结果，_msg 商品编号,_number 道具数量
	public void yidongReturnMsg(string _msg, string _number)
	{
		if (is_gaodaLunxun)
		{
			is_gaodaLunxun = false;
			CancelInvoke("gameBuySessionIDList");
		}

		int return_msg = int.Parse(_msg);
		if (return_msg < 100)
		{
			buyAddGoldAndProp(0, return_msg);
			httpGetUUIDCS.GetHttpUUID().setUrlString("shop", ziqudao + "buyGold", _number);
		}
		else if (return_msg < 200)
		{
			buyAddGoldAndProp(1, return_msg - 100);
			shopMenuWidget.GetComponent<shopWidgetCS>().addShopGold(1, return_msg - 100);
			httpGetUUIDCS.GetHttpUUID().setUrlString("shop", ziqudao + "buyProp", _number);
		}
		else if (return_msg < 300)
		{
			buyAddGoldAndProp(2, return_msg - 200);
			popWidget.GetComponent<popWidgetCS>().addShopGold(return_msg - 200);
			httpGetUUIDCS.GetHttpUUID().setUrlString("menu", ziqudao + "buyChoiceHero", _number);
		}
		else if (return_msg < 400)
		{
			buyAddGoldAndProp(3, return_msg - 300);
			popWidget.GetComponent<popWidgetCS>().addShopGold(return_msg - 300);
			httpGetUUIDCS.GetHttpUUID().setUrlString("game_shop", ziqudao + "buyProp", _number);
		}
		else if (return_msg > 1000 && return_msg < 2000)
		{
			switch (return_msg)
			{
				// Goods codes 1831 to 1835 map to gold rows 0 to 4, and 1844 maps to row 4. 1836
				// and 1837 map to props 1 and 2, 1838 to prop 0, and 1839 to the stamina item.
				// 1840 to 1842 are the unlock and skill codes, and they report a fixed count
				// instead of _number.
				case 1831:
				case 1832:
				case 1833:
				case 1834:
				case 1835:
					buyAddGoldAndProp(0, return_msg - 1831);
					httpGetUUIDCS.GetHttpUUID().setUrlString("shop", ziqudao + "buyGold", _number);
					break;
				case 1844:
					buyAddGoldAndProp(0, 4);
					httpGetUUIDCS.GetHttpUUID().setUrlString("shop", ziqudao + "buyGold", _number);
					break;
				case 1838:
					buyAddGoldAndProp(1, 0);
					httpGetUUIDCS.GetHttpUUID().setUrlString("shop", ziqudao + "buyGold", _number);
					break;
				case 1836:
				case 1837:
					buyAddGoldAndProp(1, return_msg - 1835);
					httpGetUUIDCS.GetHttpUUID().setUrlString("shop", ziqudao + "buyGold", _number);
					break;
				case 1839:
					buyAddGoldAndProp(1, 3);
					httpGetUUIDCS.GetHttpUUID().setUrlString("shop", ziqudao + "buyGold", _number);
					break;
				case 1840:
					buyAddGoldAndProp(2, 3);
					popWidget.GetComponent<popWidgetCS>().addShopGold(3);
					httpGetUUIDCS.GetHttpUUID().setUrlString("menu", ziqudao + "buyChoiceHero", "3");
					break;
				case 1841:
					buyAddGoldAndProp(3, 5);
					popWidget.GetComponent<popWidgetCS>().addShopGold(5);
					httpGetUUIDCS.GetHttpUUID().setUrlString("game_shop", ziqudao + "buyProp", "5");
					break;
				case 1842:
					buyAddGoldAndProp(3, 4);
					popWidget.GetComponent<popWidgetCS>().addShopGold(4);
					httpGetUUIDCS.GetHttpUUID().setUrlString("game_shop", ziqudao + "buyProp", "4");
					break;
			}
		}
		setCloseLoadingBuy();
	}
	//关闭加载界面
	public void setCloseLoadingBuy()
	{
		if (utilsState == GameState.GS_Loading_Buy_Menu)
		{
			GameState.GetIns().SwitchState(oldBuyUtilsState);
		}
		buyLoadingWidget.SetActive(false);
	}
	//GAODA
	//返回购买订单
	public void shopBuyOrderIDSDK(string _order_id, string _xs_url)
	{
		xs_buy_order = "";
		xs_buy_order += _order_id;
	}

	//gaoda
	public void overBuyOrderIDSDK()
	{
		setCloseLoadingBuy();
		string titlepay_name = "购买失败";
		setPopTitle(titlepay_name, 1);
	}

	/// <summary>
	/// Schedules a single poll in 10 s unless the repeating poll already covers it.
	/// </summary>
	public void returnBuyWait()
	{
		if (!is_gaodaLunxun)
		{
			Invoke("gameBuySessionIDList", 10);
		}
	}

	//gaoda
	public void deletBuyOrderIDSDK()
	{
		if (is_gaodaLunxun)
		{
			is_gaodaLunxun = false;
			CancelInvoke("gameBuySessionIDList");
		}
		setCloseLoadingBuy();
		string titlepay_name = "购买失败";
		setPopTitle(titlepay_name, 1);
	}

	//gaoda
	//发起支付
	public void shopBuySDK(int num, string _key_name, int _key_id)
	{
		oldBuyUtilsState = utilsState;
		GameState.GetIns().SwitchState(GameState.GS_Loading_Buy_Menu);

		long l_time = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		string l_time_str = "" + l_time;

		string msg = string.Empty;
		string uuid_str = getStringSave("data");
		switch (_key_name)
		{
			case "金币":
				break;
			case "道具":
				_key_id += 100;
				break;
			case "解锁":
				_key_id += 200;
				break;
			case "技能":
				_key_id += 300;
				break;
		}
		msg = "" + _key_id;
		AndroidHelper.GetIns().Pay(uuid_str, num * 100, l_time_str, msg);//android支付
	}
	////离开停止音乐播放/
	public void StopAudio()
	{
		musicBackgroundAudio.Stop();
	}
	public static System.Net.NetworkInformation.NetworkInterface[] NetCardInfo()
	{
		return System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
	}

	//gaoda
	//接收安卓传输的mac地址
	public void setMacID(string mac_id)
	{
		gaoda_mac_id = mac_id;
		gaoda_mac_id = gaoda_mac_id.Replace(":", "-");
		setStringSave("gaoda_mac", gaoda_mac_id);
		httpGetUUIDCS.GetHttpUUID().initData();
	}

	//接收C设备的mac值
	public void setCMacID(string mac_id)
	{
		string gaoda_Cmac_id = mac_id + "";
		gaoda_Cmac_id = gaoda_Cmac_id.Replace(":", "-");
		setStringSave("gaoda_Cmac", gaoda_Cmac_id);
	}


	//弹出错误信息提示/
	public void setPopTitle(string _t, int _cout)
	{
		is_pop_title = true;
		popWidget.SetActive(true);
		popWidget.GetComponent<popWidgetCS>().initText(_t, _cout);
	}

	//初始化/
	void Start()
	{
		int gaoda_save=getIntSave("gaoda_save");
		gaoda_mac_id = getStringSave("gaoda_mac");
		//用于第一次初始化本地道具时赋值/
		if (gaoda_save != 1)
		{
			string _prop_key = "addPropNumber1";
			int tempNumber = getIntSave(_prop_key);
			tempNumber += 3;
			setIntSave(_prop_key, tempNumber);
			
			_prop_key = "addPropNumber2";
			tempNumber = getIntSave(_prop_key);
			tempNumber += 4;
			setIntSave(_prop_key, tempNumber);
			
			_prop_key = "addPropNumber0";
			tempNumber = getIntSave(_prop_key);
			tempNumber += 2;
			setIntSave(_prop_key, tempNumber);
			setIntSave("gaoda_save", 1);
		}
		ziqudao = "xishuai";

		//gaoda/
		if (gaoda_mac_id == null || gaoda_mac_id.Length < 1)
		{
			// With no saved MAC, the Android side is asked for it, and setMacID later saves it and
			// calls initData. With a saved MAC, initData runs here only when the "data" string has
			// 8 characters or fewer.
			AndroidHelper.GetIns().getMac();//获取服务器地址MAC
		}
		else
		{
			gaoda_mac_id = gaoda_mac_id.Replace(":", "-");
			setStringSave("gaoda_mac", gaoda_mac_id);
			string _data_str = getStringSave("data");
			if (_data_str == null || _data_str.Length <= 8)
			{
				httpGetUUIDCS.GetHttpUUID().initData();
			}
		}

		//提示窗口状态/
		loadingTitleString = readFileStrings("Loadingconfig.txt");//提示窗口文件
		hero_synopsisText = readFileStrings("heroIntroduction.txt");//选择角色界面，读取人物技能信息，和属性面板人物标志/
		hero_role_max = hero_synopsisText.Length;//DEV，读取文件行数即人物数/

		passMissTableString = readFileStrings("passMissTable1.txt");//双7读取表

		rewardTableString = readFileStrings("rewardTable.txt");//双7读取表数据

		taskTableString = readFileStrings("taskTable.txt");//双7读取表数据

		heroHpApUpgrade = readFileStrings("heroHPAPUpgrade.txt");//读取属性表数据
		heroAttributeUpgradeTxt = readFileStrings("heroAttributeUpgrade.txt");//读取属性表数据
		
		passCheckPowerString = readFileStrings("passCheckPower.txt");
		
		shopListString = readFileStrings("ShopGold.txt");//ShopGold.txt

		for (int i = 0; i < attribute_upgradeTXT_string.Length; i++)
		{
			string files_name = "AttributeUpgrade" + (i + 1) + ".txt";
			attribute_upgradeTXT_string[i] = readFileStrings(files_name);//属性升级表
		}
		//用户保留选择脚色id
		string _chice_roleid_key = "hero_role_id";
		hero_role_id = getIntSave(_chice_roleid_key);
		//读取本地金币数量
		string _coinNum_key = "CoinNum";
		GameCounter.GetIns().CoinNum = getIntSave(_coinNum_key);
		//读取体力数
		my_power_max = getIntSave("my_power_max");
		my_power_cout = getIntSave("my_power_cout");
		power_time_m = getIntSave("power_time_m");
		// Offline stamina catch-up runs only once a maximum has been saved.
		if (my_power_max > 1)
		{
			//判断恢复体力的时间
			string _power_time_key = "last_Time_cout";
			string power_time_str = getStringSave(_power_time_key);
			if (power_time_str == string.Empty)
			{
				last_Time_cout = 0;
			}
			else
			{
				long last_time = long.Parse(power_time_str);
				long c_time = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
				last_time = c_time - last_time;

				// Seconds since the current cycle began, found as elapsed seconds plus the part of
				// the cycle already used. For example, 60 s left (power_time_m = 60) and 500 s
				// offline give 500 + 180 - 60 = 620. That adds 620 / 180 = 3 points and leaves 620
				// % 180 = 80 s into the new cycle, so 180 - 80 = 100 s remain.
				long last_m_n = last_time / 1000 + power_time_max - power_time_m;//本轮倒计时开始至今的秒数

				//加int判断/
				if (last_m_n < int.MaxValue)
				{
					power_time_m = (int)last_m_n;
				}
				else
				{
					power_time_m = int.MaxValue;
				}
				// The sub-second remainder of the offline time moves last_Time_cout back, and the
				// stored timestamp is cut to a whole second, so Update's next tick includes that
				// fraction.
				last_Time_cout = Time.time - last_time % (1000) * 0.001f;
				if (power_time_m >= power_time_max)
				{
					my_power_cout += power_time_m / power_time_max;//每3个有小数
					power_time_m = power_time_m % power_time_max;
					if (my_power_cout > my_power_max)
					{
						my_power_cout = my_power_max;
						last_Time_cout = 0;
						setStringSave(_power_time_key, "" + c_time);
						setIntSave("my_power_cout", my_power_cout);
					}
				}
				power_time_m = power_time_max - power_time_m;//剩余倒计时
				setStringSave(_power_time_key, "" + (c_time - last_time % 1000));
				setIntSave("power_time_m", power_time_m);
				setIntSave("my_power_cout", my_power_cout);
			}
			is_power = true;
		}
		//读取角色属性等级/
		for (int i = 0; i < 3; i++)
		{
			heroAttributeID[i] = new int[3];
			string attr_key = "heroAttribute_" + (i) + "_level";
			heroAttributeID[i][0] = getIntSave(attr_key);
			if (heroAttributeID[i][0] < 1)
			{
				heroAttributeID[i][0] = 1;
				setIntSave(attr_key, 1);
			}
			attr_key = "heroAttribute_" + (i) + "_hp";
			heroAttributeID[i][1] = getIntSave(attr_key);
			if (heroAttributeID[i][1] < 1)
			{
				heroAttributeID[i][1] = 1;
				setIntSave(attr_key, 1);
			}
			attr_key = "heroAttribute_" + (i) + "_ap";
			heroAttributeID[i][2] = getIntSave(attr_key);
			if (heroAttributeID[i][2] < 1)
			{
				heroAttributeID[i][2] = 1;
				setIntSave(attr_key, 1);
			}
		}
		//读取属性升级表等级/
		for (int i = 0; i < attributeUpgradeID.Length; i++)
		{
			string _upgrade_key = "attributeUpgradeID" + (i);
			attributeUpgradeID[i] = getIntSave(_upgrade_key);
			if (attributeUpgradeID[i] < 1)
			{
				attributeUpgradeID[i] = 1;
				setIntSave(_upgrade_key, 1);
			}
		}
		//历史订单-id管理
		string ids_sessionId = getStringSave("sessionId");
		// Polling resumes 5 s after start when stored order ids survive from an earlier session.
		if (ids_sessionId.Length > 2)
		{
			Invoke("gameBuySessionIDList", 5);
		}
	}
	//
	private void Awake()
	{
		utils = this;
		is_pop_title = false;
		is_Jump_state = false;
	}
	//从输入面板获取奖励
	public
	void getInputPopMsg(string _gold, string _prop1, string _prop2, string _prop3, string _prop4, string _prop5)
	{
		int gold_num = int.Parse(_gold);
		int prop_num1 = int.Parse(_prop1);
		int prop_num2 = int.Parse(_prop2);
		int prop_num3 = int.Parse(_prop3);
		int prop_num4 = int.Parse(_prop4);
		int prop_num5 = int.Parse(_prop5);
		string pop_title_str = "成功兑换，获得";
		if (gold_num > 0)
		{
			string _coinNum_key = "CoinNum";
			GameCounter.GetIns().CoinNum = getIntSave(_coinNum_key);
			GameCounter.GetIns().CoinNum += gold_num;
			setIntSave(_coinNum_key, GameCounter.GetIns().CoinNum);
			pop_title_str = pop_title_str + gold_num + "个金币";
		}
		if (prop_num1 > 0)
		{
			string _prop_key = "addPropNumber0";
			int tempNumber = getIntSave(_prop_key);
			tempNumber += prop_num1;
			setIntSave(_prop_key, tempNumber);
			pop_title_str = pop_title_str + prop_num1 + "个急速";
		}
		if (prop_num2 > 0)
		{
			string _prop_key = "addPropNumber1";
			int tempNumber = getIntSave(_prop_key);
			tempNumber += prop_num2;
			setIntSave(_prop_key, tempNumber);
			pop_title_str = pop_title_str + prop_num2 + "个重生";
		}
		if (prop_num3 > 0)
		{
			string _prop_key = "addPropNumber2";
			int tempNumber = getIntSave(_prop_key);
			tempNumber += prop_num3;
			setIntSave(_prop_key, tempNumber);
			pop_title_str = pop_title_str + prop_num3 + "个核弹";
		}
		if (prop_num4 > 0)
		{
			if (my_power_cout < my_power_max)
			{
				addPowerNum(prop_num4);
			}
			pop_title_str = pop_title_str + prop_num4 + "点体力";
		}
		setPopTitle(pop_title_str, 1);
	}
	//地图中获取奖励，输入间隔数，_id id不包含星星数量0
	public void getAccomplishTasks(int _id)
	{
		string one_life_txt = passMissTableString[_id];
		string[] one_life_strings = one_life_txt.Split(',');
		int apply_type = int.Parse(one_life_strings[3]);
		int apply_nmber = int.Parse(one_life_strings[4]);
		switch (apply_type)
		{
			case 0://"金币"，
				GameCounter.GetIns().CoinNum += apply_nmber;
				break;
			case 1://"星星"，
				GameCounter.GetIns().StarNum += apply_nmber;
				break;
			case 2://"急速"，
				string _prop_key = "addPropNumber0";
				int tempNumber = getIntSave(_prop_key);
				tempNumber += apply_nmber;
				setIntSave(_prop_key, tempNumber);
				break;
			case 3://"重生"，
				_prop_key = "addPropNumber1";
				tempNumber = getIntSave(_prop_key);
				tempNumber += apply_nmber;
				setIntSave(_prop_key, tempNumber);
				break;
			case 4://"核弹"，
				_prop_key = "addPropNumber2";
				tempNumber = getIntSave(_prop_key);
				tempNumber += apply_nmber;
				setIntSave(_prop_key, tempNumber);
				break;
			case 5://"体力"，
				if (my_power_cout < my_power_max)
				{
					addPowerNum(apply_nmber);
				}
				break;
		}
	}
	//完成任务/
	public bool isAccomplishTasks(int _id)
	{
		string one_life_txt = passMissTableString[_id];
		string[] one_life_strings = one_life_txt.Split(',');
		int task_type = int.Parse(one_life_strings[1]);
		int check_point = int.Parse(one_life_strings[2]);
		bool is_task = false;
		switch (task_type)
		{
			case 0://"stareStroeNumber"-所有累计星星数,
				if (GameCounter.GetIns().StarNum >= check_point)
				{
					is_task = true;
				}
				break;
			case 1://"StoreCoinMax"-最大局游戏金币数量,
				if (GameCounter.GetIns().CurCoinNum >= check_point)
				{
					is_task = true;
				}
				break;
			case 2://"StoreDistanceMax"-最大局游戏距离数量,
			case 6:
				if (GameCounter.GetIns().Distance >= check_point)
				{
					is_task = true;
				}
				break;
			case 3://"StoreMonsterMax"-最大局游戏击杀怪物数量,
				if (GameCounter.GetIns().KillMonsterNum >= check_point)
				{
					is_task = true;
				}
				break;
			case 4://"StoreBossMax"-最大局游戏击杀boss数量,
				if (GameCounter.GetIns().KillBossNum >= check_point)
				{
					is_task = true;
				}
				break;
			case 5://"StoreDeathMax"-最大局游戏死亡次数,//
				if (GameCounter.GetIns().DieNum >= check_point)
				{
					is_task = true;
				}
				break;
			case 7://"StoreContinuityMax"-连续天数-真实天数,
				if (curParkTimeTask >= check_point)
				{
					is_task = true;
				}
				break;
			case 8://"StoreBlueBubbleMax"-单局游戏蓝色泡泡拾取数量,
				if (GameCounter.GetIns().ItemProtectNum >= check_point)
				{
					is_task = true;
				}
				break;
			case 9://"StoreCyanRingMax"-单局游戏青色泡泡拾取数量,
				if (GameCounter.GetIns().ItemAbsorbNum >= check_point)
				{
					is_task = true;
				}
				break;
			case 10://"StorePurpleArrowMax"-单局游戏紫色泡泡拾取数量,
				if (GameCounter.GetIns().ItemAccelerateNum >= check_point)
				{
					is_task = true;
				}
				break;
		}
		return is_task;
	}
	//返回一个当前MAP任务的信息/
	public
	string[] getTaskTable(int _id, string _color_str)
	{
		string one_life_txt = passMissTableString[_id];//passMissTable1-双7内容，文件passMissTable1/
		string[] one_life_strings = one_life_txt.Split(',');
		//[0],类型id；一般任务id文件[1]，任务数量部分[2]，奖励id文件[3],
		string task_name = taskTableString[int.Parse(one_life_strings[1])];//taskTable/
		string[] task_strings = task_name.Split(',');

		string reward_name = rewardTableString[int.Parse(one_life_strings[3])];//rewardTable/
		string[] reward_strings = reward_name.Split(',');
		string[] _temp_strs = new string[3];
		_temp_strs[0] = _color_str + task_strings[0] + "[-] " + one_life_strings[2] + " " + _color_str + task_strings[1] + "[-]";

		if (int.Parse(one_life_strings[3]) == 0)
		{//等于0判断为为金币,
			_temp_strs[1] = "gameUIGold";
		}
		else
		{
			_temp_strs[1] = reward_strings[0];
		}
		_temp_strs[2] = one_life_strings[4];
		return _temp_strs;
	}

	//状态机
	public void setState(byte _st)
	{
		utilsState = _st;
		switch (utilsState)
		{
			case 0://default
				break;
			case 1://death check
				break;
			case GameState.GS_CCOSSPOP_MENU://加载界面
				ccossWidget.SetActive(true);
				break;
			case GameState.GS_GAME_MENU://主界面/
				playMenuUIWidget.SetActive(true);
				topAttributeTitleWidget.SetActive(false);
				topAttributeTitleWidget.GetComponent<topAttributeTitleCS>().init();
				playAudio(menuBackgroundAudio, true);
				break;
			case GameState.GS_ROLE_SELECT://选择界面
				choiceRoleUIWidget.SetActive(true);
				choiceRoleUIWidget.GetComponent<choiceRoleUiCS>().setSynopsis();
				topAttributeTitleWidget.SetActive(true);
				topAttributeTitleWidget.GetComponent<topAttributeTitleCS>().isShowPower();
				break;
			case GameState.GS_SHOP_MENU://商店
				shopMenuWidget.SetActive(true);
				shopMenuWidget.GetComponent<shopWidgetCS>().init();
				topAttributeTitleWidget.SetActive(true);
				topAttributeTitleWidget.GetComponent<topAttributeTitleCS>().isShowPower();
				shopMenuWidget.GetComponent<shopWidgetCS>().enabled=true;
				break;
			case GameState.GS_ATTRIBUTEUPGRADE://升级属性
				loadingWidget.SetActive(false);
				AttibuteUpgradeWidget.SetActive(true);
				AttibuteUpgradeWidget.GetComponent<attributeUpgradeCS>().setHeroAttribute();
				AttibuteUpgradeWidget.GetComponent<attributeUpgradeCS>().initAttribute();
				topAttributeTitleWidget.SetActive(true);
				topAttributeTitleWidget.GetComponent<topAttributeTitleCS>().isShowPower();
				break;
			case GameState.GS_DUIHUSN_MENU:
				loadingWidget.SetActive(false);
				duihuanWidget.SetActive(true);
				duihuanWidget.GetComponent<inputPopWidgetCS>().init();
				break;
			case GameState.GS_SCENE_LOADING://Loading

				topAttributeTitleWidget.SetActive(false);
				StopAudio();
				loadingWidget.SetActive(true);
				loadingWidget.GetComponent<loadingWidgetCS>().randomTitleName();//随机图片加载/
				getsAttributes();//读取属性/
				break;
			case GameState.GS_GETREADY://game run
				// A new run clears the death and resurrection counters, allows one resurrection,
				// and saves the chosen hero.
				game_hero_over_number = 0;
				game_hero_Resurrection_number = 0;
				Resurrection_cout = 1;
				loadingWidget.SetActive(false);
				topAttributeTitleWidget.SetActive(false);//不展示主菜单/
				myWalkMaxNum = SceneManager.GetIns().mapInfo.TotalDis;
				gameUIWidget.SetActive(true);
				gameUIWidget.GetComponent<gameRunWalkGoldCS>().init();
				gameUIWidget.GetComponent<gameRunUIWidget>().init();
				mapMissionWidget.SetActive(true);
				mapMissionWidget.GetComponent<mapMissionCS>().init();
				string _chice_roleid_key = "hero_role_id";
				setIntSave(_chice_roleid_key, hero_role_id);
				playAudio(gameRunBackgroundAudio, true);
				break;
			case GameState.GS_COUNTDOWN://倒计时
				CountDownNuberWidget.SetActive(true);
				CountDownNuberWidget.GetComponent<countDownNumberCS>().init();
				break;
			case GameState.GS_PAUSE:
				pauseWidget.SetActive(true);
				pauseWidget.GetComponent<pauseWidgetCS>().setTitleState(TitleState.pauseState);
				break;
			case GameState.GS_GAMEBUY:
				if (gameBuyID == 0)
				{
					setPopTitle("核弹不足，是否购买3个核弹", 4);
				}
				else
				{
					setPopTitle("急速不足，是否购买3个急速", 5);
				}
				break;
			case GameState.GS_RESURRECTION:
				game_hero_over_number++;
				pauseWidget.SetActive(true);
				pauseWidget.GetComponent<pauseWidgetCS>().setTitleState(TitleState.resurrectionState);//复活/
				break;
			case GameState.GS_MUSIC_MENU://返回主界面/
				playMenuUIWidget.SetActive(true);
				topAttributeTitleWidget.SetActive(false);
				musicWidget.SetActive(true);
				break;
			case GameState.GS_SUCCESS://success
				gameWinWidget.SetActive(true);
				gameWinWidget.GetComponent<gameWinWidgetCS>().init(true);
				int _open_check_point = getIntSave("input_checkPoint_id");
				int _check_point = getIntSave("checkPoint_id");
				// Unlocks the level after the one just played. For example, playing level 4 with
				// checkPoint_id 3 raises it to 5, while a higher stored value is never lowered.
				if (_check_point < _open_check_point + 1)
				{
					setIntSave("checkPoint_id", _open_check_point+1);
				}
				playAudio(gameWinBackgroundAudio, true);
				break;
			case GameState.GS_GAMEOVER://fail
				gameWinWidget.SetActive(true);
				gameWinWidget.GetComponent<gameWinWidgetCS>().init(false);
				string _coinNum_key = "CoinNum";
				setIntSave(_coinNum_key, GameCounter.GetIns().CoinNum);
				playAudio(gameOverBackgroundAudio, true);
				break;
			case GameState.GS_GAME_MAPS://选择关卡
				
				// Called on entering level select so hearts, attack and the stamina maximum
				// reflect the current hero and upgrades.
				getHeroHP();//获取生命值/
				loadingWidget.SetActive(false);
				mapUIWidget.SetActive(true);
				//关卡互动/
				mapUIWidget.GetComponent<mapuiWidgetCs>().showMaps();
				//主菜单标志/
				topAttributeTitleWidget.SetActive(true);
				topAttributeTitleWidget.GetComponent<topAttributeTitleCS>().isShowPower();
				mapUIWidget.GetComponent<mapuiWidgetCs>().is_butt_next = false;
				break;
			case GameState.GS_Loading_Buy_Menu://等待购买界面/
				buyLoadingWidget.SetActive(true);
				break;
		}
	}

	//gaoda 读取本地文件_name 从下载的文件中读出/
	public string getPathString(string _name)
	{
		return ResManager.ReadPath + _name;
	}

	//从本地读取txt
	//linenumber<0,默认-1从本地读取入所有信息用于配置
	//linenumber>0,读取固定行数信息
	public string getPathDataString(string _name,int linenumber=-1)
	{
		string path_str= getPathString(_name);
		string file_text=string.Empty;
		if (linenumber == -1)
		{
			file_text = FileHelper.ReadBytesFromFile(path_str, 0);
			if (file_text == null)
			{
				Log.e(string.Format("error！！ 获取文本:{0}失败", path_str));
				return string.Empty;
			}
		}
		else
		{
			file_text=readFileNum(_name,linenumber); 
		}
		return file_text;
	}

	//读取本地文件/
	public string[] readFileStrings(string _name)
	{
		string path_str= getPathString(_name);
		
		var file_text = FileHelper.ReadBytesFromFile(path_str,0);
		//读取行/
        string[] optStrs = System.Text.RegularExpressions.Regex.Split(file_text, "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		return optStrs;
	}
	//从本地读取linenumber-行的数据/
	private string readFileNum(string _Name, int linenumber)
	{
		string[] _TxtStrings = readFileStrings(_Name);
		if (linenumber <= 0 || linenumber > _TxtStrings.Length)
		{
			return "-1";
		}
		return _TxtStrings[linenumber - 1];
	}
	//ueser test用于保存文件，只适应输入文档用于配置文件
	public void setFileLinenumberStr(string _name, int linenumber, string _text)
	{
		string path = getPathString(_name);

		if (!File.Exists(path))
		{
			File.WriteAllLines(path, new string[] { _text });
		}
		else
		{
			string[] TxtStrings = File.ReadAllLines(path);
			if (linenumber > TxtStrings.Length)
			{
				if (TxtStrings.Length <= 0)
				{
					string[] new_lines = { _text };
					File.WriteAllLines(path, new_lines);
				}
				else
				{
					string[] new_lines = new string[TxtStrings.Length + 1];
					for (int i = 0; i < TxtStrings.Length; i++)
					{
						new_lines[i] = TxtStrings[i];
					}
					new_lines[TxtStrings.Length] = _text;
					File.WriteAllLines(path, new_lines);
				}
			}
			else
			{
				TxtStrings[linenumber - 1] = _text;
				File.WriteAllLines(path, TxtStrings);
			}
		}
	}

	public void setMiLogin(bool _is)
	{
		is_mi_login = _is;
		setCloseLoadingBuy();
	}

	/// <summary>
	/// Cancels any pending or repeating polls so they do not fire on a destroyed object, then
	/// clears the singleton.
	/// </summary>
	void OnDestroy()
	{
		CancelInvoke("gameBuySessionIDList");
		utils = null;
	}
	//Update is called once per frame
	void Update()
	{
		if (is_buy_ssid_lunxun)
		{
			long c_time = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
			long l_time = c_time - lunxun_temp_time_long;
			if (l_time >= 240000)
			{
				Invoke("gameBuySessionIDList", 1);
			}
		}

		
		// Only in states 18 to 25 does this copy the hero's HP and GameCounter distance, raising
		// is_hp_count when HP changes.
		if(utilsState > 17 && utilsState <= 25)
		{
			//用判断是否需要每帧刷新UI水果值。
			if(my_hp_cout != Hero.GetIns().Date.heroInfo.Hp)
			{
				is_hp_count = true;
				my_hp_cout = Hero.GetIns().Date.heroInfo.Hp;
			}
			myWalkNum = GameCounter.GetIns().Distance;
		}
		//用于判断体力槽是否需要刷新或者扣除体力。
		if (my_power_cout < my_power_max)
		{
			// Stamina advances in whole seconds once more than one has passed. Fewer elapsed
			// seconds than remain just count down; an exact match adds one point and restarts the
			// cycle.
			float pass_time = Time.time - last_Time_cout;
			if (pass_time > 1)
			{
				int pass_sec = (int)pass_time;
				last_Time_cout = Time.time;
				if ((power_time_m - pass_sec) > 0)
				{
					power_time_m -= pass_sec;
					is_power = true;
				}
				else if ((power_time_m - pass_sec) == 0)
				{
					power_time_m = power_time_max;
					my_power_cout++;
					is_power = true;
					long l_time = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
					setStringSave("last_Time_cout", "" + l_time);
					setIntSave("power_time_m", power_time_m);
					setIntSave("my_power_cout", my_power_cout);
				}
				else
				{
					// The gap was longer than the cycle, for example after a pause. With 10 s left
					// and 400 s elapsed, 390 s remain past the boundary: that gives +1 and then
					// 390 / 180 = +2, and 180 - 390 % 180 = 150 s are left. When clamped at the
					// maximum, the cycle stays at 180.
					pass_sec = pass_sec - power_time_m;
					my_power_cout++;//1点加回去，so-3599
					power_time_m = power_time_max;
					int add_power_num = pass_sec / power_time_max;

					my_power_cout += add_power_num;
					//设置备份
					if (my_power_cout > my_power_max)
					{
						my_power_cout = my_power_max;
					}
					else
					{
						power_time_m -= (pass_sec % power_time_max);
					}
					long l_time = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
					setStringSave("last_Time_cout", "" + l_time);
					setIntSave("power_time_m", power_time_m);
					setIntSave("my_power_cout", my_power_cout);
					is_power = true;
				}
			}
		}

		//用于判断是否需要刷新金币数量
		if (GameCounter.GetIns().CoinNum != myGlodNum)
		{
			myGlodNum = GameCounter.GetIns().CoinNum;
			is_glod = true;
		}
	}
	//增加人物BUFF/
	public void addChoiceBuff()
	{
		choiceRoleUIWidget.GetComponent<choiceRoleUiCS>().addRoleBuff();
	}

	//增加体力时调用/
	public void addPowerNum(int _add_number)
	{
		my_power_cout += _add_number;
		if (my_power_cout > my_power_max)
		{
			my_power_cout = my_power_max;
		}
		setIntSave("my_power_cout", my_power_cout);
		is_power = true;
	}

	//在各脚本中实例化实单例
	public static UtilsShare GetUtils()
	{
		return utils;
	}

	public int getDevice()
	{
		return game_device;
	}
}
