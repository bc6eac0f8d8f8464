/*
 * Drives the hero selection screen. Awake loads the skill text lines and fills the panel for the
 * current hero_role_id. Update polls controller keys that cycle roles, open upgrade or maps, or
 * return to the menu. The role index, ownership saves and popup flag all live on the shared
 * UtilsShare object, and every action first checks is_pop_title and does nothing while a popup is
 * shown. nextRoleArrow wraps the index and reruns setSynopsis, which parses a comma-separated
 * synopsis row into name, level, stars, skill icons and text.
 */
using System.Collections.Generic;
using UnityEngine;

public class choiceRoleUiCS : MonoBehaviour
{
    public UILabel hero_synopsisLabel;    
    public List<GameObject> hero_roleChoice_sp;
    public GameObject[] hero_skill_array;       
	/// <summary>
	/// Loaded in Awake and read in pairs: entry 2n is the sprite name for skill id n and entry 2n+1
	/// is a comma-separated pair of texts for the two skill labels.
	/// </summary>
	private string[] hero_SkillText;
    public UILabel[] hero_name_lv_label; 
    public GameObject[] hero_stars_array;

    public GameObject addHeroChoiceRoleBuff;
    /// <summary>
    /// Spawned buff objects still being tracked. An entry is removed and destroyed once its
    /// GameObject goes inactive, here or in Update.
    /// </summary>
    private List<GameObject> addChoiceBuffList = new List<GameObject>();

    /// <summary>
    /// Walks the list backwards so that removing an entry skips nothing. Inactive buffs are
    /// destroyed and each active one gets addPositionY, once per new spawn. The method then adds
    /// one buff with sprite index 0 at local (0, 300, 0).
    /// </summary>
    public void addRoleBuff()
    {
        if (addChoiceBuffList.Count > 0)
        {
            for (int i = addChoiceBuffList.Count - 1; i >= 0; i--)
            {
                GameObject tempObj = addChoiceBuffList[i];
                if (!tempObj.gameObject.activeSelf)
                {
                    addChoiceBuffList.Remove(tempObj);
                    Destroy(tempObj);
                }
                else
                {
                    upgradBuffTxtCS upgradBuffTxt = tempObj.GetComponent<upgradBuffTxtCS>();
                    upgradBuffTxt.addPositionY();
                }
            }
        }

        GameObject tempBuff = widgetAddChild(addHeroChoiceRoleBuff);
        upgradBuffTxtCS addBu = tempBuff.GetComponent<upgradBuffTxtCS>();
        addBu.setBuffSpriteName(0);
        tempBuff.gameObject.transform.localPosition = new Vector3(0, 300, 0);

        addChoiceBuffList.Add(tempBuff);
    }

    /// <summary>
    /// Clones the given object, which is the template and not a parent, under this transform with
    /// identity local position, rotation and scale. Callers then set localPosition themselves.
    /// </summary>
    public GameObject widgetAddChild(GameObject parent)
    {
        GameObject go = Instantiate(parent) as GameObject;
        if (go != null && this != null)
        {
            Transform t = go.transform;
            t.parent = this.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        return go;
    }

    void Awake()
    {
		// The skill text must be loaded before setSynopsis runs, because it indexes this array.
		hero_SkillText = UtilsShare.GetUtils().readFileStrings("heroSkillString.txt");
		setSynopsis();
    }

    void Update()
    {
        // Same backward prune as addRoleBuff, so buffs that deactivate themselves are destroyed
        // even when no new buff is spawned.
        if (addChoiceBuffList.Count > 0)
        {
            for (int i = addChoiceBuffList.Count - 1; i >= 0; i--)
            {
                GameObject tempObj = addChoiceBuffList[i];
                if (!tempObj.gameObject.activeSelf)
                {
                    addChoiceBuffList.Remove(tempObj);
                    Destroy(tempObj);
                }               
            }
        }

        // Keys are ignored while a popup is up. A and X both open maps. The handlers check the
        // flag again, so UI buttons that call them directly are gated the same way.
        if (!UtilsShare.GetUtils().is_pop_title)
        {
            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_LEFT))
            {
                nextRoleArrow(-1);
            }
            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_RIGHT))
            {
                nextRoleArrow(1);
            }

            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_B))
            {                
                OnClickRoleUpgrade();
            }

            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_A))
            {
                OnClickMaps();
            }

            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_X))
            {
                OnClickMaps();
            }

            if (InputManager.GetIns().KeyUp(ButtonKey.BTN_START))
            {
                returnButt();
            }
        }
    }

	public void setSynopsis()
	{
        UtilsShare.GetUtils().getHeroHP();
		// Fields used below are [2] name, [3] star count, [4] and [5] skill ids, and [6] onward
		// the synopsis text. Fields 0 and 1 are not read here.
		string[] sz = UtilsShare.GetUtils().hero_synopsisText[UtilsShare.GetUtils().hero_role_id].Split(',');
        hero_name_lv_label[0].text = sz[2];
        // Level is the first entry of the role's heroAttributeID row.
        hero_name_lv_label[1].text = "LV " + UtilsShare.GetUtils().heroAttributeID[UtilsShare.GetUtils().hero_role_id][0];
		string temp = string.Empty;
		// Synopsis pieces are joined without the commas that Split removed. For example, the
		// fields "Brave" and " fast" become "Brave fast".
		for(int i = 6;i<sz.Length;i++)
		{
			temp += sz[i];
		}
		hero_synopsisLabel.text = temp;
		int starCout = int.Parse(sz[3]);
		// Stars whose index is below the count are shown. A count of 3 with five star objects
		// shows the first three and hides two.
		for(int i = 0;i<hero_stars_array.Length ;i++)
		{
			if(i < starCout)
			{
				hero_stars_array[i].SetActive(true);
			}else
			{
				hero_stars_array[i].SetActive(false);
			}
		}
		// Skill id 0 uses a fixed default sprite instead of entry 0, but its label texts still
		// come from entry 1.
		if(int.Parse(sz[4]) == 0)
		{
			hero_skill_array[0].GetComponent<UISprite>().spriteName = "gameUISkill_1";
		}else
		{
			hero_skill_array[0].GetComponent<UISprite>().spriteName = hero_SkillText[int.Parse(sz[4]) * 2];
		}
		// Example: skill id 2 reads its sprite from entry 4 and its labels from entry 5, split at
		// the comma into slots 1 and 2.
		string[] sk = hero_SkillText[int.Parse(sz[4]) * 2 + 1].Split(',');
		hero_skill_array[1].GetComponent<UILabel>().text = sk[0];
		hero_skill_array[2].GetComponent<UILabel>().text = sk[1];

		if(int.Parse(sz[5]) == 0)
		{
			hero_skill_array[3].GetComponent<UISprite>().spriteName = "gameUISkill_1";
		}else
		{
			hero_skill_array[3].GetComponent<UISprite>().spriteName = hero_SkillText[int.Parse(sz[5]) * 2];
		}
		sk = hero_SkillText[int.Parse(sz[5]) * 2 + 1].Split(',');
		hero_skill_array[4].GetComponent<UILabel>().text = sk[0];
		hero_skill_array[5].GetComponent<UILabel>().text = sk[1];
		// Activates only the selector sprite whose index equals the current role.
		for(int i = 0;i<hero_roleChoice_sp.Count;i++)
		{
			hero_roleChoice_sp[i].SetActive(UtilsShare.GetUtils().hero_role_id == i);
		}
    }
    
	public void returnButt()
	{
		if(!UtilsShare.GetUtils().is_pop_title)
		{
			UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio,false);
			this.gameObject.SetActive(false);
			GameState.GetIns().SwitchState(GameState.GS_GAME_MENU);
		}
    }

	public void OnClickRoleUpgrade()
	{
		if(!UtilsShare.GetUtils().is_pop_title)
		{	
			UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio,false);            
			// Ownership is an int saved under "hero_role_<id>". Role 0 counts as owned with no
			// save, and other roles need a value above zero. An unowned role gets a buy prompt
			// built from field 2 of its row, and the state does not change.
			string roleKey = "hero_role_" + UtilsShare.GetUtils().hero_role_id;
			int roleBought = UtilsShare.GetUtils().getIntSave(roleKey);
			if(UtilsShare.GetUtils().hero_role_id==0  || roleBought > 0)
			{
				this.gameObject.SetActive(false);
				GameState.GetIns().SwitchState(GameState.GS_ATTRIBUTEUPGRADE);
			}else
			{                
				string[] shopArray = UtilsShare.GetUtils().hero_synopsisText[UtilsShare.GetUtils().hero_role_id].Split(',');				
				UtilsShare.GetUtils().setPopTitle("还没有" + shopArray[2] + "" + "\n是否购买",Macros.GAMEPOPTXT_BUYROLE);
            }
		}
	}

	/// <summary>
	/// Same ownership gate as OnClickRoleUpgrade, but an owned role leads to the maps state.
	/// </summary>
	public void OnClickMaps()
	{
		if(!UtilsShare.GetUtils().is_pop_title)
		{			
			UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio,false);            
			string roleKey = "hero_role_" + UtilsShare.GetUtils().hero_role_id;
			int roleBought = UtilsShare.GetUtils().getIntSave(roleKey);
			if(UtilsShare.GetUtils().hero_role_id==0 || roleBought > 0)
			{
				this.gameObject.SetActive(false);
				GameState.GetIns().SwitchState(GameState.GS_GAME_MAPS);
			}else
			{				
				string[] shopArray = UtilsShare.GetUtils().hero_synopsisText[UtilsShare.GetUtils().hero_role_id].Split(',');
				UtilsShare.GetUtils().setPopTitle("还没有" + shopArray[2] + "" +"\n是否购买",Macros.GAMEPOPTXT_BUYROLE);
            }
		}
	}

	/// <summary>
	/// UI button entry point. nextRoleArrow checks the popup flag again itself.
	/// </summary>
	public void setLeftArrow()
          {
		if(!UtilsShare.GetUtils().is_pop_title)
		{   
                nextRoleArrow(-1);
		}
	}

	public void setRightArrow()
	{
		if(!UtilsShare.GetUtils().is_pop_title)
		{        
			nextRoleArrow(1);
		}
	}

	/// <summary>
	/// Shifts the shared role id by _add and wraps it into 0..hero_role_max-1. With a max of 4, 3+1
	/// wraps to 0 through the modulo and 0-1 becomes 3. The negative branch always picks max-1,
	/// whatever the size of the step.
	/// </summary>
	public void nextRoleArrow(int _add)
	{
		if(!UtilsShare.GetUtils().is_pop_title)
		{
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);
            UtilsShare.GetUtils().hero_role_id += _add;
            if (UtilsShare.GetUtils().hero_role_id < 0)
            {
                UtilsShare.GetUtils().hero_role_id = UtilsShare.GetUtils().hero_role_max - 1;
            } else
            {
                UtilsShare.GetUtils().hero_role_id %= UtilsShare.GetUtils().hero_role_max;
            }
			for(int i = 0;i<hero_roleChoice_sp.Count;i++)
			{
				hero_roleChoice_sp[i].SetActive(UtilsShare.GetUtils().hero_role_id == i);
			}
            setSynopsis();
		}
	}
}
