/*
 * Runs the shop screen with two tabs, coins (top_id 0) and props (top_id 1), each a vertical list
 * of rows. Focus is either on the rows or, when is_top is set, on the tab titles. setTopTitle
 * applies the tab and reloads prop counts from saved data, and setShow redraws the highlight
 * lines, icons and label colours for the current focus. Update keys and OnClickButtEnder clicks
 * move the focus, and OnClickEnder either applies a chosen tab or starts a purchase through
 * shopBuySDK. init picks the tab and overlays from the game state, and OnClickReturn leaves to the
 * pause, success or previous screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class shopWidgetCS : MonoBehaviour
{
    /// <summary>
    /// Six entries in three pairs by tab: 0-1 are the tab titles, 2-3 the highlight shown while a
    /// title has focus, and 4-5 a further per-tab element. Index top_id is always the active tab's
    /// and (top_id + 1) % 2 the other's.
    /// </summary>
    public List<GameObject> topTitleList;

    public GameObject pauseUIWidget;
	public GameObject topAttributeWidget;
	public GameObject gameUIWidget;

    public GameObject maskBackgroundSp;

	public ShopBuyState shop_state;
	private int top_id;			//标题的id 0=金币 1=道具
	/// <summary>
	/// True when focus is on the tab titles instead of the row list.
	/// </summary>
	private bool is_top;

    private int gold_id;

    /// <summary>
    /// Coin labels come three per row (indices i*3 to i*3+2). Prop labels come five per row, with
    /// index i*5+3 holding the owned count.
    /// </summary>
    public List<GameObject> shopGoldBuyIconList;
    public List<UILabel> shopGoldBuyLabelList;

    public List<GameObject> shopPorpBuyIconList;
    public List<UILabel> shopPorpBuyLabelList;

    public int prop_id;
    //改变行数位置 
    public int lines_up_y;
    /// <summary>
    /// lines_up_y is the line y for row 0, and att_up_lines_height is the row spacing setShow
    /// subtracts per row.
    /// </summary>
    public int att_up_lines_height;

    public List<Color> colorList;
    public List<GameObject> linesList;

    //增加的金币数量 分别对应着购买的价格
    private int[] addGoldNumber;
    /// <summary>
    /// buymoneyNumber holds the price passed to shopBuySDK for each coin row; addGoldNumber holds
    /// field 1 of each entry.
    /// </summary>
    private int[] buymoneyNumber;
    /// <summary>
    /// Owned count per prop, reloaded from the "addPropNumber" + index save keys. Index 3 is never
    /// loaded and its label is left blank.
    /// </summary>
    public int[] addPropNumber;
    void Start()
    {
        int temp_length = UtilsShare.GetUtils().shopListString.Length;
        addGoldNumber = new int[temp_length];
        buymoneyNumber = new int[temp_length];
        // Only the first five entries fill rows, though the arrays are sized to the whole list.
        // Each entry is comma separated: field 2 goes to the row's first label, and field 3 (plus
        // field 4 in a colour tag when present) to the second. Field 0 goes to the third label
        // and, for rows after 0, becomes the price.
        for (int i = 0; i < temp_length && i < 5; i++)
        {
            string temp_string = UtilsShare.GetUtils().shopListString[i];
            string[] temp_id_string = temp_string.Split(',');

            shopGoldBuyLabelList[i * 3].text = temp_id_string[2];

            if (temp_id_string.Length > 4)
            {
                shopGoldBuyLabelList[i * 3 + 1].text = temp_id_string[3] + "[bfff00]" + temp_id_string[4] + "[-]";
            }
            else
            {
                shopGoldBuyLabelList[i * 3 + 1].text = temp_id_string[3];
            }
            shopGoldBuyLabelList[i * 3 + 2].text = temp_id_string[0];
            addGoldNumber[i] = int.Parse(temp_id_string[1]);
            // Row 0's price is fixed at 2 instead of being parsed from field 0.
            if(i == 0)
            {
                buymoneyNumber[i] = 2;
            }
            else
            {
                buymoneyNumber[i] = int.Parse(temp_id_string[0]);
            }
        }
    }

    /// <summary>
    /// Selecting the prop tab through this method also preselects prop row 3.
    /// </summary>
    public void setTopId(int _id)
    {
        top_id = _id;
        if (top_id == 1)
        {
            prop_id = 3;
        }
    }

    public void init()
    {
        // Resurrection forces the coin tab and swaps the in-game UI for the attribute bar, and
        // success forces the prop tab; both show the mask. Any other state hides the mask and
        // keeps the last top_id.
        if (UtilsShare.GetUtils().utilsState == GameState.GS_RESURRECTION)
        {
            top_id = 0;

            topAttributeWidget.SetActive(true);
            gameUIWidget.SetActive(false);

            maskBackgroundSp.SetActive(true);
        }
        else if(UtilsShare.GetUtils().utilsState == GameState.GS_SUCCESS)
        {
            top_id = 1;
            maskBackgroundSp.SetActive(true);
        }
        else
        {
            maskBackgroundSp.SetActive(false);
        }
        // setTopTitle must run first because it derives shop_state, which setShow switches on.
        setTopTitle();
        setShow();
    }

    public void shopRefresh()
    {
        setTopTitle();
        setShow();
    }
    
    /// <summary>
    /// type 0 does nothing. For any prop other than 3, it re-reads the saved count for _id and
    /// updates that row's label; the length check stops an _id past the array from indexing it.
    /// </summary>
    public void addShopGold(int type, int _id)
    {
        if (type == 0)
        {
        }
        else
        {
            if (_id != 3)
            {
                if(addPropNumber != null && addPropNumber.Length > _id)
	            {
	                string temp_string1 = "addPropNumber" + _id;
	                addPropNumber[_id] = UtilsShare.GetUtils().getIntSave(temp_string1);
	                shopPorpBuyLabelList[_id * 5 + 3].text = "" + addPropNumber[_id];
	            }
            }
        }
    }
    
    private void setTopTitle()
    {
		// top_id is added to the numeric value of Shop_Gold, so top_id 0 yields Shop_Gold and
		// top_id 1 the next value.
		shop_state = (ShopBuyState)((int)ShopBuyState.Shop_Gold + top_id);
        topTitleList[top_id].SetActive(true);
        topTitleList[(top_id + 1) % 2].SetActive(false);

        // With top_id 1: title 1 is shown and 0 hidden, highlight 3 follows is_top and 2 is
        // hidden, and element 5 is shown and 4 hidden.
        if (is_top)
        {
            topTitleList[top_id + 2].SetActive(true);
        }
        else
        {
            topTitleList[top_id + 2].SetActive(false);
        }
        topTitleList[(top_id + 1) % 2 + 2].SetActive(false);

        topTitleList[top_id + 4].SetActive(true);
        topTitleList[(top_id + 1) % 2 + 4].SetActive(false);

        for (int i = 0; i < addPropNumber.Length; i++)
        {
            if (i != 3)
            {
                string temp_string1 = "addPropNumber" + i;
                addPropNumber[i] = UtilsShare.GetUtils().getIntSave(temp_string1);
                shopPorpBuyLabelList[i * 5 + 3].text = "" + addPropNumber[i];
            }
            else
            {
                shopPorpBuyLabelList[i * 5 + 3].text = "";
            }
        }
    }
    
    /// <summary>
    /// With focus on the titles, this applies the tab picked by LEFT/RIGHT or a title click. With
    /// focus on the rows it buys. Coin rows pass their price and index; prop rows pass a fixed 2
    /// and prop_id.
    /// </summary>
    public void OnClickEnder()
    {
        if (is_top)
        {
            UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
            setTopTitle();
        }
        else
        {
			UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().attributeUpgradeAudio);
			switch (shop_state)
            {
                case ShopBuyState.Shop_Gold:
                UtilsShare.GetUtils().shopBuySDK(buymoneyNumber[gold_id], "金币", gold_id);
                    break;
                case ShopBuyState.Shop_Prop:
					UtilsShare.GetUtils().shopBuySDK(2, "道具", prop_id);
                    break;
            }

        }
    }
    /// <summary>
    /// Only redraws and never changes tabs. After LEFT/RIGHT the title highlight moves, but the
    /// list switches only when OnClickEnder calls setTopTitle.
    /// </summary>
    private void setShow()
    {
		
        if (is_top)
        {
            topTitleList[top_id + 2].SetActive(true);
        }
        else
        {
            topTitleList[top_id + 2].SetActive(false);
        }
        topTitleList[(top_id + 1) % 2 + 2].SetActive(false);

		
        switch (shop_state)
		{
            case ShopBuyState.Shop_Gold:
                if(is_top)
				{
					linesList[0].SetActive(false);
					linesList[1].SetActive(false);
				}
				else
				{
					// The two lines bracket the selected row. With lines_up_y 200, spacing 60 and
					// gold_id 2, tempY is 80, the upper line sits at 140 and the lower at 80. Row
					// 0 gets no upper line.
					int tempY = lines_up_y - gold_id * att_up_lines_height;
					if(gold_id > 0)
					{
						linesList[0].SetActive(true);
						linesList[0].transform.localPosition = new Vector3(linesList[0].transform.localPosition.x,tempY + att_up_lines_height,1.0f);
					}
					else
					{
						linesList[0].SetActive(false);
					}
					
					if(gold_id+1 < shopGoldBuyIconList.Count || gold_id +1 < 5)
					{
						linesList[1].SetActive(true);
						linesList[1].transform.localPosition = new Vector3(linesList[0].transform.localPosition.x,tempY,1.0f);
					}
					else
					{
						linesList[1].SetActive(false);
					}
				}
				
                // The selected row shows its icon in colorList[1]. Every other row, and every row
                // while focus is on the titles, uses colorList[0].
                for (int i = 0; i < shopGoldBuyIconList.Count; i++)
                {
                    if (i == gold_id && !is_top)
                    {
                        shopGoldBuyIconList[i].SetActive(true);
                        shopGoldBuyLabelList[i * 3+1].color = colorList[1];
                    }
                    else
                    {
                        shopGoldBuyIconList[i].SetActive(false);
                        shopGoldBuyLabelList[i * 3+1].color = colorList[0];
                    }
                }
                break;
            case ShopBuyState.Shop_Prop:
				if(is_top)
				{
					linesList[2].SetActive(false);
					linesList[3].SetActive(false);
				}
				else
				{
					int tempY = lines_up_y - prop_id * att_up_lines_height;
					if(prop_id > 0)
					{
						linesList[2].SetActive(true);
						linesList[2].transform.localPosition = new Vector3(linesList[2].transform.localPosition.x,tempY + att_up_lines_height,1.0f);
					}
					else
					{
						linesList[2].SetActive(false);
					}
					
					if(prop_id+1 < shopPorpBuyIconList.Count || prop_id+1 < 5)
					{
						linesList[3].SetActive(true);
						linesList[3].transform.localPosition = new Vector3(linesList[2].transform.localPosition.x,tempY,1.0f);
					}
					else
					{
						linesList[3].SetActive(false);
					}
				}
				
				for (int i = 0; i < shopPorpBuyIconList.Count; i++)
				{
					if (i == prop_id && !is_top)
					{
						shopPorpBuyIconList[i].SetActive(true);
						shopPorpBuyLabelList[i * 5+1].color = colorList[1];
						shopPorpBuyLabelList[i * 5+2].color = colorList[1];
						shopPorpBuyLabelList[i * 5+3].color = colorList[2];
					}
					else
					{
						shopPorpBuyIconList[i].SetActive(false);
						shopPorpBuyLabelList[i * 5+1].color = colorList[0];
						shopPorpBuyLabelList[i * 5+2].color = colorList[0];
						shopPorpBuyLabelList[i * 5+3].color = colorList[0];
					}
				}
                break;
        }
    }
    
    /// <summary>
    /// Ignored while a popup is up or during loading-buy. A row name selects that row and redraws;
    /// a title name moves focus to the titles and picks that tab. OnClickEnder then runs either
    /// way, so a row click buys at once and a title click switches tab. An unknown name leaves the
    /// selection unchanged, and OnClickEnder acts on the current row.
    /// </summary>
    public void OnClickButtEnder(string _id_string)
    {
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu)
        {
            is_top = false;
        switch (_id_string)
        {
            case "goldIcon1":
                gold_id = 0;
                break;
            case "goldIcon2":
                gold_id = 1;
                break;
            case "goldIcon3":
                gold_id = 2;
                break;
            case "goldIcon4":
                gold_id = 3;
                break;
            case "goldIcon5":
                gold_id = 4;
                break;

            case "propIcon1":
                prop_id = 0;
                break;
            case "propIcon2":
                prop_id = 1;
                break;
            case "propIcon3":
                prop_id = 2;
                break;
            case "propIcon4":
                prop_id = 3;
                break;
            case "propIcon5":
                prop_id = 4;
                break;

            case "leftTopTitle":
                is_top = true;
                top_id = 0;
                break;
            case "rightTopTitle":
                is_top = true;
                top_id = 1;
                break;
        }
        
        if(!is_top)
        {
            setShow();
        }
        OnClickEnder();
        }
    }
    

	void Update()
	{
        if (UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu && ! UtilsShare.GetUtils().is_pop_title)
        {
            // ENTER and RETURN exclude each other within a frame, but the arrow handling below
            // still runs in the same frame.
            if (InputManager.GetIns().KeyUp(InputManager.ENTER))
            {
                OnClickEnder();
            }
            else if (InputManager.GetIns().KeyUp(InputManager.RETURN))
            {
                OnClickReturn();
            }

            switch (shop_state)
            {
                case ShopBuyState.Shop_Gold:
                    // UP from row 0 moves focus to the titles. DOWN from the titles returns to the
                    // same row; otherwise it steps down while a next icon exists. LEFT and RIGHT
                    // act only while the titles have focus.
                    if (InputManager.GetIns().KeyUp(InputManager.UP))
    			    {
    				    if(!is_top)
    				    {
                            if (gold_id > 0)
                            {
                                gold_id--;
                            }
                            else
    					    {
    						    is_top = true;
    					    }
                            setShow();
    				    }
    			    }
    			    else if(InputManager.GetIns().KeyUp(InputManager.DOWN))
    			    {
    				    if(is_top)
                        {
                            is_top = false;
                            setShow();
                        }
                        else if (gold_id + 1 < shopGoldBuyIconList.Count)
                        {
                            gold_id++;
                            setShow();
    				    }
    			    }
    			    else if(InputManager.GetIns().KeyUp(InputManager.LEFT))
    			    {
    				    if(is_top)
    				    {
    					    top_id = 0;
                            setShow();
    				    }
    			    }
    			    else if(InputManager.GetIns().KeyUp(InputManager.RIGHT))
    			    {
    				    if(is_top)
                        {
                            top_id = 1;
                            setShow();
    				    }
    			    }
                    break;
                case ShopBuyState.Shop_Prop:
                    if (InputManager.GetIns().KeyUp(InputManager.UP))
                    {
                        if (!is_top)
                        {
                            if (prop_id > 0)
                            {
                                prop_id--;
                            }
                            else
                            {
                                is_top = true;
                            }
                            setShow();
                        }
                    }
                    else if (InputManager.GetIns().KeyUp(InputManager.DOWN))
                    {
                        if (is_top)
                        {
                            is_top = false;
                            setShow();
                        }
                        else if (prop_id + 1 < shopPorpBuyIconList.Count)
                        {
                            prop_id++;
                            setShow();
                        }
                    }
                    else if (InputManager.GetIns().KeyUp(InputManager.LEFT))
                    {
                        if (is_top)
                        {
                            top_id = 0;
                            setShow();
                        }
                    }
                    else if (InputManager.GetIns().KeyUp(InputManager.RIGHT))
                    {
                        if (is_top)
                        {
                            top_id = 1;
                            setShow();
                        }
                    }
                    break;
        	}
		}
	}
    public void OnClickReturn()
    {
        if (!UtilsShare.GetUtils().is_pop_title && UtilsShare.GetUtils().utilsState != GameState.GS_Loading_Buy_Menu)
        {
            // From resurrection, the shop hides and the in-game UI and pause widget return with
            // the resurrection text. From success, setSuccessType takes over. Otherwise it
            // switches back to oldUtilsState, which playMenuUI.OnClickShop records.
            if (UtilsShare.GetUtils().utilsState == GameState.GS_RESURRECTION)
            {
                //回到暂停页面 加载暂停页面 元素
                UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
                gameObject.SetActive(false);
                topAttributeWidget.SetActive(false);
                gameUIWidget.SetActive(true);
                pauseUIWidget.SetActive(true);
                pauseUIWidget.GetComponent<pauseWidgetCS>().setResurrectionText();
            }
            else if(UtilsShare.GetUtils().utilsState == GameState.GS_SUCCESS)
            {
                //回到成功页面
                UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
                UtilsShare.GetUtils().setSuccessType();
            }
            else
            {
                UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio);
                gameObject.SetActive(false);
                GameState.GetIns().SwitchState(UtilsShare.GetUtils().oldUtilsState);
            }
        }
    }
}
