/*
 * Runs the end-of-level result panel, which has a win layout and a loss layout chosen by init. On
 * a win, a timed chain advances plusNext_id one step per OnNextPlus call, and Update counts gold
 * at step 2 and score at step 5. When that chain ends, plusToNextBuff records completed tasks and
 * totals, and onNextClick reveals star icons one per call. is_runAction gates keyboard navigation
 * and the win-side confirm: a loss sets it at once, a win sets it only after the last icon is
 * revealed. winDownButt_id is the selected bottom button, shared by showDownButt, Update and
 * onOKButtClick, which spends power and switches scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class gameWinWidgetCS : MonoBehaviour {
	public GameObject gameUIWidget;
	public List<GameObject> winStarsIconArray;//赢得获得的关卡任务的图标
	public List<GameObject> winAddPlusArray;//翻牌信息
	public List<GameObject> winStarsLabelArray;//未完成任务占位
	
	public List<GameObject> overForeIconArray;//失败后完成的任务条件
	
	int plusNext_id;
	int playNext_id;
	int winMissionNum;
	bool is_runAction;
	
	public UILabel myGoldLabel;
	public UILabel myIntegralLabel;
	public UILabel overGoldLabel;
	public UILabel overIntegralLabel;
	
	public List< UILabel > winMissionArray;
	public List< UISprite > rewardSpriteNameArray;
	public List< UILabel > overMissionArray;
	public List< UISprite > overrewardSpriteNameArray;
	bool is_win;
	
	public List<GameObject> winOverWidget;
	int winDownButt_id;
	public List<GameObject> winDownButtForegoundList;
	public List<GameObject> overDownButtForegoundList;
	
	/// <summary>
	/// Writes into the win or loss mission labels depending on is_win, so init must set is_win
	/// first; an id at or past the list's count is ignored.
	/// </summary>
	public void setStarsMissIonString(int _id,string _str)
	{
		if(is_win)
		{
			if(_id < winMissionArray.Count)
			{
				winMissionArray[_id].text = _str;
			}
		}else
		{
			if(_id < overMissionArray.Count)
			{
				overMissionArray[_id].text = _str;
			}
		}
	}
	
	/// <summary>
	/// Resets every tween to its start so a reused panel replays from scratch, then fills the task
	/// text and seeds both number labels.
	/// </summary>
	public void init(bool _is)
	{
		is_win = _is;
		if(is_win)
		{
			winOverWidget[0].SetActive(true);
			winOverWidget[1].SetActive(false);
			is_runAction = false;
			for(int i=0;i<winStarsIconArray.Count;i++)
			{
				winStarsIconArray[i].SetActive(false);
				winStarsIconArray[i].GetComponent<TweenScale>().ResetToBeginning();
				// Icons from index 3 up are the extra mission icons, which also move in; only they
				// carry a TweenPosition to reset.
				if(i >= 3)
				{
					winStarsIconArray[i].GetComponent<TweenPosition>().ResetToBeginning();
				}
			}
			
			for(int i=0;i<winAddPlusArray.Count;i++)
			{
				winAddPlusArray[i].SetActive(false);
				winAddPlusArray[i].GetComponent<TweenScale>().ResetToBeginning();
				winAddPlusArray[i].GetComponent<TweenPosition>().ResetToBeginning();
			}
			
			// Selects button 2 but does not highlight it yet, because is_runAction stays false
			// until onNextClick finishes the reveal.
			winDownButt_id = 2;
			showDownButt();
			
			playNext_id = 0;
			plusNext_id = 0;
			// Starts the bonus chain at step 0 one second after the panel opens.
			Invoke("OnNextPlus",1.0f);
		}else
		{
			winMissionNum = 0;
			winOverWidget[0].SetActive(false);
			winOverWidget[1].SetActive(true);
			is_runAction = true;
			// Task ids are pass_map_id*MAX_STARS+i; if MAX_STARS were 3, map 4's second task would
			// be 13. Each task has a done icon at i and a not-done icon at i+MAX_STARS, shown as
			// opposites.
			for(int i=0;i<StarsWidgetCS.MAX_STARS;i++)
			{
				bool is_accomplish = UtilsShare.GetUtils().isAccomplishTasks(UtilsShare.GetUtils().pass_map_id*StarsWidgetCS.MAX_STARS+i);
				overForeIconArray[i].SetActive(is_accomplish);
				overForeIconArray[i+StarsWidgetCS.MAX_STARS].SetActive(!is_accomplish);
			}
			
			// On a loss the report goes out now, with winMissionNum still 0; a win reports later
			// from plusToNextBuff.
			setHttpMsg();
			
			winDownButt_id = 0;
			showDownButt();
		}
		
		for(int i=0;i<StarsWidgetCS.MAX_STARS;i++)
		{
			if(is_win)
			{
				// Entry 0 of the task table is the task text, entry 2 goes to the label MAX_STARS
				// slots later, and entry 1 is a sprite name; only the colour tag differs between
				// the two layouts.
				string[] _tr = UtilsShare.GetUtils().getTaskTable(UtilsShare.GetUtils().pass_map_id*StarsWidgetCS.MAX_STARS+i,"[5995fa]");
				setStarsMissIonString(i,_tr[0]);
				setStarsMissIonString(i+StarsWidgetCS.MAX_STARS,_tr[2]);
				rewardSpriteNameArray[i].spriteName = _tr[1];
			}else
			{
				string[] _tr = UtilsShare.GetUtils().getTaskTable(UtilsShare.GetUtils().pass_map_id*StarsWidgetCS.MAX_STARS+i,"[ffffff]");
				setStarsMissIonString(i,_tr[0]);
				setStarsMissIonString(i+StarsWidgetCS.MAX_STARS,_tr[2]);
				overrewardSpriteNameArray[i].spriteName = _tr[1];
			}
			
		}
		
		// These labels must hold plain integers, because Update parses them back as the count-up's
		// starting value.
		setIntegralNum(GameCounter.GetIns().StarNum);
		setGoldNum(GameCounter.GetIns().CurCoinNum);
	}
	
	
	/// <summary>
	/// Win layout: with six entries, index i is a highlight and i+3 the object whose scale tween
	/// runs, and nothing is lit while is_runAction is false. Loss layout: with four entries, offset
	/// 2 applies, and id 0 lights slot 0 while id 2 lights slot 1 through the i+1 test.
	/// </summary>
	public void showDownButt()
	{
		if(is_win)
		{
			for(int i=0;i<winDownButtForegoundList.Count/2;i++)
			{
				if(i == winDownButt_id && is_runAction)
				{
					winDownButtForegoundList[i].SetActive(true);
					winDownButtForegoundList[i+3].GetComponent<TweenScale>().enabled = true;
				}else
				{
					winDownButtForegoundList[i].SetActive(false);
					winDownButtForegoundList[i+3].GetComponent<TweenScale>().enabled = false;
				}
			}
		}else
		{
			for(int i=0;i<overDownButtForegoundList.Count/2;i++)
			{
				if( i == winDownButt_id || (i + 1) == winDownButt_id )
				{
					overDownButtForegoundList[i].SetActive(true);
					overDownButtForegoundList[i+2].GetComponent<TweenScale>().enabled = true;
				}else
				{
					overDownButtForegoundList[i].SetActive(false);
					overDownButtForegoundList[i+2].GetComponent<TweenScale>().enabled = false;
				}
				
			}
		}
	}
	
	void Update()
	{
		if(is_runAction)
		{
			if(InputManager.GetIns().KeyUp(InputManager.ENTER) )
			{
				onOKButtClick();
			}
			
			if(InputManager.GetIns().KeyUp(InputManager.LEFT) )
			{
				if(is_win)
				{
					if(winDownButt_id > 0)
					{
						winDownButt_id -= 1;
						showDownButt();
					}
				}else
				{
					if(winDownButt_id > 0)
					{
						winDownButt_id = 0;
						showDownButt();
					}
				}
			}
			
			if(InputManager.GetIns().KeyUp(InputManager.RIGHT) )
			{
				if(is_win)
				{
					if(winDownButt_id < 2)
					{
						winDownButt_id += 1;
						showDownButt();
					}
				}else
				{
					if(winDownButt_id < 2)
					{
						winDownButt_id = 2;
						showDownButt();
					}
				}
			}
		}
		
		// Step 2 counts the gold label up toward the bonus-adjusted total, one call per frame.
		// Example: 200 coins with 10+5 percent bonus gives goal 200+200*15/100=230. Lerp advances
		// 0.6, which rounds to no change, so the minimum step of 1 applies and the count goes 201,
		// 202, and on to 230.
		if(plusNext_id == 2)
		{
			if(UtilsShare.GetUtils().my_add_gold_cout+UtilsShare.GetUtils().my_skill_add_gold > 0)
			{
				if(GameCounter.GetIns().CurCoinNum > 0)
				{
					// The multiplication happens before the division by 100, so integer truncation
					// only drops the fraction of the bonus.
					int _goal = GameCounter.GetIns().CurCoinNum+GameCounter.GetIns().CurCoinNum*(UtilsShare.GetUtils().my_add_gold_cout+UtilsShare.GetUtils().my_skill_add_gold)/100;
					int _now = int.Parse(myGoldLabel.text.ToString());
					int _addVaule = (int)Mathf.Lerp (_now,_goal,0.02f);
					if((_addVaule-_now) <=1)
					{
						_addVaule = _now + 1;
					}
					if(_addVaule >= _goal)
					{
						_addVaule = _goal;
						// Writing the goal back makes CurCoinNum include the bonus before
						// plusToNextBuff adds it to the saved coin total.
						GameCounter.GetIns().CurCoinNum = _goal;
						OnNextPlus();
					}
					setGoldNum(_addVaule);
				}else
				{
					OnNextPlus();
				}
			}else
			{
				// With no bonus, or with zero coins, the step is skipped on the same frame.
				OnNextPlus();
			}
		}else if(plusNext_id == 5)
		{
			if(UtilsShare.GetUtils().my_add_integral_cout+UtilsShare.GetUtils().my_skill_add_integral > 0)
			{
				if(GameCounter.GetIns().StarNum > 0)
				{
					int _goal = GameCounter.GetIns().StarNum+GameCounter.GetIns().StarNum*(UtilsShare.GetUtils().my_add_integral_cout+UtilsShare.GetUtils().my_skill_add_integral)/100;
					int _now = int.Parse(myIntegralLabel.text.ToString());
					int _addVaule = (int)Mathf.Lerp (_now,_goal,0.02f);
					if((_addVaule-_now) <=1)
					{
						_addVaule = _now + 1;
					}
					// The score snaps to the goal once it is within 2. Example: 50 stars with 20
					// percent bonus gives goal 60, so reaching 58 jumps to 60 and ends the step.
					if((_addVaule+2) >= _goal)
					{
						_addVaule = _goal;
						GameCounter.GetIns().StarNum = _goal;
						OnNextPlus();
					}
					setIntegralNum(_addVaule);
				}else
				{
					OnNextPlus();
				}
			}else
			{
				OnNextPlus();
			}
		}
	}
	public void setIntegralNum(int _num)
	{
		myIntegralLabel.text = string.Empty + _num;
		overIntegralLabel.text = string.Empty + _num;
	}
	public void setGoldNum(int _num)
	{
		myGoldLabel.text = string.Empty + _num;
		overGoldLabel.text = string.Empty + _num;
	}
	
	//翻牌任务完成之后的工作
	public void plusToNextBuff()
	{
		winMissionNum = 0;
		for(int i=0;i<winStarsLabelArray.Count;i++)
		{
			bool is_accomplish = UtilsShare.GetUtils().isAccomplishTasks(UtilsShare.GetUtils().pass_map_id*StarsWidgetCS.MAX_STARS+i);
			if(is_accomplish)
			{
				UtilsShare.GetUtils().getAccomplishTasks(UtilsShare.GetUtils().pass_map_id*StarsWidgetCS.MAX_STARS+i);
				winMissionNum += 1;
			}
			// Hiding the placeholder marks the task as done; onNextClick reads this active flag to
			// decide which star icons to show.
			winStarsLabelArray[i].SetActive(!is_accomplish);
		}
		playNext_id = 0;
		Invoke("onNextClick",1.0f);
		GameCounter.GetIns().CoinNum += GameCounter.GetIns().CurCoinNum;
		UtilsShare.GetUtils().setIntSave("CoinNum", GameCounter.GetIns().CoinNum);
		string _key = "map_stars_" + UtilsShare.GetUtils().pass_map_id;
		// The saved per-map star count only rises, so a replay with fewer tasks done keeps the
		// earlier best.
		if(winMissionNum > UtilsShare.GetUtils().getIntSave(_key))
		{
			UtilsShare.GetUtils().setIntSave(_key,winMissionNum);
		}
		
		setHttpMsg();
	}
	
	/// <summary>
	/// Builds the JSON text by hand; checkpointID is the 1-based level number, and the win or loss
	/// tag picks the report type.
	/// </summary>
	private void setHttpMsg()
	{
		StringBuilder httpStr = new StringBuilder();
		httpStr.Append("{\"checkpointID\"").Append(":").Append(UtilsShare.GetUtils().pass_map_id+1);
		httpStr.Append(",\"checkpointDeath\"").Append(":").Append(UtilsShare.GetUtils().game_hero_over_number);
		httpStr.Append(",\"checkpointResurrection\"").Append(":").Append(UtilsShare.GetUtils().game_hero_Resurrection_number);
		httpStr.Append(",\"checkpointStars\"").Append(":").Append(GameCounter.GetIns().StarNum);
		httpStr.Append(",\"checkpointGold\"").Append(":").Append(GameCounter.GetIns().CurCoinNum);
		httpStr.Append(",\"missionCompletion\"").Append(":").Append(winMissionNum);
		httpStr.Append("}");
		if(is_win)
		{
			httpGetUUIDCS.GetHttpUUID().setUrlString("gameWin","checkpointMsg",httpStr.ToString());
		}else
		{
			httpGetUUIDCS.GetHttpUUID().setUrlString("gameOver","checkpointMsg",httpStr.ToString());
		}
	}
	
	
	/// <summary>
	/// Each call moves plusNext_id on by one. Step 0 shows the gold bonus label and step 3 the
	/// score bonus label. Step 2 is reached from Update when the gold count ends and schedules step
	/// 3 after half a second. A call at 5 or above runs plusToNextBuff, and the increment past 5
	/// stops Update's score branch.
	/// </summary>
	public void OnNextPlus()
	{
		if(plusNext_id < 5)
		{
			if(plusNext_id == 0)
			{
				winAddPlusArray[plusNext_id].GetComponent<UILabel>().text = "金币加成 "+(UtilsShare.GetUtils().my_add_gold_cout+UtilsShare.GetUtils().my_skill_add_gold) + "%";
				winAddPlusArray[plusNext_id].SetActive(true);
				winAddPlusArray[playNext_id].GetComponent<TweenScale>().PlayForward();
				winAddPlusArray[playNext_id].GetComponent<TweenPosition>().PlayForward();
			}else if(plusNext_id == 3)
			{
				winAddPlusArray[1].GetComponent<UILabel>().text = "积分加成 "+(UtilsShare.GetUtils().my_add_integral_cout+UtilsShare.GetUtils().my_skill_add_integral) + "%";
				winAddPlusArray[1].SetActive(true);
				winAddPlusArray[1].GetComponent<TweenScale>().PlayForward();
				winAddPlusArray[1].GetComponent<TweenPosition>().PlayForward();
			}else if(plusNext_id == 2)
			{
				Invoke("OnNextPlus",0.5f);
			}
			plusNext_id += 1;
		}else
		{
			plusToNextBuff();
			plusNext_id += 1;
		}
	}
	
	/// <summary>
	/// Slots 0 to 2 are the stars; a slot whose placeholder is still active is skipped by recursing
	/// at once. Extra icons from 3 up are shown one per call until winMissionNum of them appear:
	/// with 2 missions, icons 3 and 4 show, and the call at 5 enables input.
	/// </summary>
	public void onNextClick()
	{
		if(playNext_id < 3)
		{
			if(!winStarsLabelArray[playNext_id].activeSelf)
			{
				winStarsIconArray[playNext_id].SetActive(true);
				winStarsIconArray[playNext_id].GetComponent<TweenScale>().PlayForward();
				playNext_id += 1;
			}else
			{
				playNext_id += 1;
				onNextClick();
			}
		}else 
		{
			if(playNext_id-3 < winMissionNum)
			{
				winStarsIconArray[playNext_id].SetActive(true);
				winStarsIconArray[playNext_id].GetComponent<TweenScale>().PlayForward();
				winStarsIconArray[playNext_id].GetComponent<TweenPosition>().PlayForward();
				playNext_id += 1;
			}else
			{
				is_runAction = true;
				showDownButt();
			}
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	public void onLeftButtClick()
	{
		winDownButt_id = 0;
		onOKButtClick();	
	}
	
	public void onMidderButtClick()
	{
		winDownButt_id = 1;
		onOKButtClick();
	}
	
	public void onRightButtClick()
	{
		winDownButt_id = 2;
		onOKButtClick();	
	}
	
	/// <summary>
	/// On a loss, button 0 leaves through UnloadScene2RoleAttr and any other button through
	/// UnloadScene; on a win, input is ignored until the reveal has ended.
	/// </summary>
	public void onOKButtClick()
	{
		if(!is_win)
		{
			if(winDownButt_id == 0)
			{
				//再次挑战
				UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio,false);
				is_runAction = false;
				gameObject.SetActive(false);
				gameUIWidget.SetActive(false);
				SwitchSceneManager.GetIns().UnloadScene2RoleAttr();
				UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuBackgroundAudio,true);
			}else
			{
				//返回
				UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio,false);
				UtilsShare.GetUtils().getHeroHP();
				is_runAction = false;
				gameObject.SetActive(false);
				gameUIWidget.SetActive(false);
				SwitchSceneManager.GetIns().UnloadScene();
				UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuBackgroundAudio,true);
				
			}
		}else
		{
			if(is_runAction)
			{
				UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio,false);
				switch(winDownButt_id)
				{
				case 0:
					// Each passCheckPowerString entry is comma-separated: field 2 is the power
					// cost, and field 1 is checked against summed stars in case 2.
					string _ccp = UtilsShare.GetUtils().passCheckPowerString[UtilsShare.GetUtils().pass_map_id];
					string[] _ccpArr = _ccp.Split(',');
					int _needPower = int.Parse(_ccpArr[2]);
					if(UtilsShare.GetUtils().my_power_cout >= _needPower)
					{
						// setTimePower is called only when power is at or above its max, before
						// the cost is deducted.
						if(UtilsShare.GetUtils().my_power_cout >= UtilsShare.GetUtils().my_power_max)
						{
							UtilsShare.GetUtils().setTimePower();
						}
						UtilsShare.GetUtils().my_power_cout -= _needPower;
						UtilsShare.GetUtils().setIntSave("my_power_cout",UtilsShare.GetUtils().my_power_cout);
						UtilsShare.GetUtils().is_power = true;
						
						// Passes pass_map_id+1, the 1-based number of the map just played, so the
						// same map loads again; case 2 increments pass_map_id first.
						SwitchSceneManager.GetIns().Switch2NextLevel(UtilsShare.GetUtils().pass_map_id+1);
						is_runAction = false;
						gameObject.SetActive(false);
						gameUIWidget.SetActive(false);
						UtilsShare.GetUtils().getHeroHP();
					}else
					{
						string _str = "需要"+_needPower+"体力";
						UtilsShare.GetUtils().is_Jump_state = true;
						UtilsShare.GetUtils().setPopTitle(_str,1);
					}
					break;
				case 1:
					is_runAction = false;
					gameObject.SetActive(false);
					gameUIWidget.SetActive(false);
					SwitchSceneManager.GetIns().UnloadScene();
					UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuBackgroundAudio,true);
					UtilsShare.GetUtils().getHeroHP();
					break;
				case 2:
					// Only runs when a next map exists; otherwise the all-levels-cleared popup
					// shows.
					if( (UtilsShare.GetUtils().pass_map_id+1) < UtilsShare.GetUtils().passCheckPowerString.Length)
					{
						string _ccpSingle = UtilsShare.GetUtils().passCheckPowerString[UtilsShare.GetUtils().pass_map_id+1];
						string[] _ccpSingleArr = _ccpSingle.Split(',');
						int _nextNeedPower = int.Parse(_ccpSingleArr[2]);
						if(UtilsShare.GetUtils().my_power_cout >= _nextNeedPower)
						{
							int _pass_newId = UtilsShare.GetUtils().getIntSave("checkPoint_id");
							int _write_OpenId = UtilsShare.GetUtils().getIntSave("new_check_id");
							int _sumStar = 0;
							// Sums the saved best stars of every map below checkPoint_id; -1 marks
							// an unlocked map with no stars yet, so negatives are skipped.
							for(int i=0;i<_pass_newId;i++)
							{
								string _keyMissCount = "map_stars_"+i;
								int _count = UtilsShare.GetUtils().getIntSave(_keyMissCount);
								if(_count >= 0)
								{
									_sumStar += _count;
								}
							}
							// Unlocks one map when the star sum reaches its requirement. Example:
							// checkPoint_id 4, new_check_id 4, sum 9 and requirement 8 set
							// map_stars_4 to -1 and new_check_id to 5, and the new value is
							// reported.
							if(_pass_newId >= _write_OpenId)
							{
								string _ccpSingle1 = UtilsShare.GetUtils().passCheckPowerString[_pass_newId];
								string[] _ccpSingleArr1 = _ccpSingle1.Split(',');
								int _newStarNums = int.Parse(_ccpSingleArr1[1]);

								if(_sumStar >= _newStarNums)
								{
									string _keyMissCount = "map_stars_" + _pass_newId;
									UtilsShare.GetUtils().setIntSave(_keyMissCount,-1);
									_write_OpenId = (_pass_newId+1);
									UtilsShare.GetUtils().setIntSave("new_check_id",_write_OpenId);
									string _jiaMiNium = ""+_write_OpenId;
									httpGetUUIDCS.GetHttpUUID().setUrlString("gameWin","checkpointNumber",_jiaMiNium);
								}
							}
							
							
							// The next map is allowed only if its index is below new_check_id;
							// otherwise the star requirement popup shows.
							if( (UtilsShare.GetUtils().pass_map_id+1) < _write_OpenId)
							{
								UtilsShare.GetUtils().getHeroHP();
								if(UtilsShare.GetUtils().my_power_cout >= UtilsShare.GetUtils().my_power_max)
								{
									UtilsShare.GetUtils().setTimePower();
								}
								UtilsShare.GetUtils().my_power_cout -= _nextNeedPower;
								UtilsShare.GetUtils().setIntSave("my_power_cout",UtilsShare.GetUtils().my_power_cout);
								UtilsShare.GetUtils().is_power = true;
								// back_cout is (next index)/5+1, so next index 7 stores 2.
								UtilsShare.GetUtils().setIntSave("back_cout",(UtilsShare.GetUtils().pass_map_id+1)/5+1);
								UtilsShare.GetUtils().setIntSave("input_checkPoint_id",UtilsShare.GetUtils().pass_map_id+1);
								UtilsShare.GetUtils().pass_map_id += 1;
								SwitchSceneManager.GetIns().Switch2NextLevel(UtilsShare.GetUtils().pass_map_id+1);
								is_runAction = false;
								is_runAction = false;
								gameObject.SetActive(false);
								gameUIWidget.SetActive(false);
							}else
							{
								string _ccpSingle1 = UtilsShare.GetUtils().passCheckPowerString[UtilsShare.GetUtils().pass_map_id+1];
								string[] _ccpSingleArr1 = _ccpSingle1.Split(',');
								string _str = "需要收集"+_ccpSingleArr1[1]+"个星星才可以开启";
								UtilsShare.GetUtils().setPopTitle(_str,1);
							}
						}else
						{
							string _str = "需要"+_nextNeedPower+"体力";
							UtilsShare.GetUtils().is_Jump_state = true;
							UtilsShare.GetUtils().setPopTitle(_str,1);
						}
						
					}else  //表示最后一关已经通过 弹出对话框提示游戏通关
					{
						string _str = "恭喜你，游戏已通关！";
						UtilsShare.GetUtils().setPopTitle(_str,1);
					}
					
					break;
				}
			}
		}
	}
}
