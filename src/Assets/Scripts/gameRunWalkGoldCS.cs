/*
 * Runs the in-run counters: a distance bar and label, star and coin totals with a pulse on their
 * icons, and a countdown clock. Each frame Update mirrors the GameCounter star and coin totals and
 * the shared myWalkNum. During play it ticks the clock once per elapsed second and increments
 * curParkTimeTask. Outside play it shifts lastTime so that the part of a second already elapsed
 * carries over.
 */
using UnityEngine;

public class gameRunWalkGoldCS : MonoBehaviour
{
    public UISlider walkForegroundSp;
    public UILabel walkNumLabel;

    public TweenScale starsIconSp;
    public UILabel starsNumLabel;

    public TweenScale GoldIconSp;
    public UILabel goldNumLabel;
    
    public UILabel gameTimeLabel;

    public float heroWalk_cout;
    public float walkNumMax;

    public int heroStars_cout = 0;
    private bool is_starsAct = false;
    
    public int heroGold_cout = 0;
    private bool is_goldAct = false;
    /// <summary>
    /// lastTime marks the start of the current second, and lastTime_cout holds the time elapsed
    /// since then, which is kept across pauses.
    /// </summary>
    private float lastTime;
    private int curParkTime;
    private float lastTime_cout;
    /// <summary>
    /// Starting length of the countdown in minutes; init converts it to seconds.
    /// </summary>
    public int minute_time;

    void Start()
    {
        init();        
    }

    public void init()
    {
        walkNumMax = UtilsShare.GetUtils().myWalkMaxNum;
        heroWalk_cout = 0;
        walkForegroundSp.value = 0;
        walkNumLabel.text = "" + (0) + "米";
        goldNumLabel.text = "" + 0;
        starsNumLabel.text = "" + 0;

        // Schedules a second setWalkNum 0.2 s later, in addition to the immediate call at the end
        // of init.
        Invoke("setWalkNum", 0.2f);

        lastTime = Time.time;
        curParkTime = minute_time * 60;
        // Counts play seconds, and keeps counting after the clock reaches zero.
        UtilsShare.GetUtils().curParkTimeTask = 0;
        this.showTimeName();
        this.setWalkNum();
    }

    /// <summary>
    /// Formats seconds as [d天 ][h : ]m : ss. Hours are zero-padded only when days show, and minutes
    /// only when hours or days show. 3725 s gives "1 : 02 : 05", 125 s gives "2 : 05" and 90000 s
    /// gives "1天 01 : 00 : 00".
    /// </summary>
    void showTimeName()
    {
        int sh = curParkTime % 60;
        int mh = curParkTime / 60;
        int hh = 0;
        int dh = 0;
        if (mh >= 60)
        {
            hh = mh / 60;
            mh = mh % 60;
            if (hh >= 24)
            {
                dh = hh / 24;
                hh = hh % 24;
            }
        }

        string tempString = string.Empty;
        if (dh > 0)
        {
            tempString = "" + dh + "天 ";
        }
        if (hh > 0)
        {
            if ((hh < 10) && (dh > 0))
            {
                tempString += "0" + hh + " : ";
            } else
            {
                tempString += "" + hh + " : ";
            }
        } else
        {
            if (dh > 0)
            {
                tempString += "00 : ";
            }
        }

        if (mh < 10)
        {
            if ((hh > 0) || (dh > 0))
            {
                tempString += "0" + mh + " : ";
            } else
            {
                tempString += "" + mh + " : ";
            }
        } else
        {
            tempString += "" + mh + " : ";
        }

        if (sh < 10)
        {
            tempString += "0" + sh;
        } else
        {
            tempString += sh;
        }
        gameTimeLabel.text = tempString;
    }
    
    void Update()
    {
        if (GameCounter.GetIns().StarNum != heroStars_cout)
        {
            this.addStarsNum(GameCounter.GetIns().StarNum);
        }
        if (GameCounter.GetIns().CurCoinNum != heroGold_cout)
        {
            this.addGoldNum(GameCounter.GetIns().CurCoinNum);
        }

        heroWalk_cout = UtilsShare.GetUtils().myWalkNum;
        // Keeps refreshing until the distance has reached the max and the bar is full.
        if (heroWalk_cout < walkNumMax || walkForegroundSp.value < 1)
        {
            this.setWalkNum();
        }

        if (UtilsShare.GetUtils().utilsState == GameState.GS_PLAYING)
        {
            lastTime_cout = (Time.time - lastTime);
            // Ticks once more than a second has passed. lastTime resets to now, so any time beyond
            // one second is dropped.
            if (lastTime_cout > 1)
            {
                lastTime = Time.time;
                if (curParkTime > 0)
                {
                    curParkTime--;
                    this.showTimeName();
                }
                UtilsShare.GetUtils().curParkTimeTask++;
            }
        } else
        {
            lastTime = Time.time - lastTime_cout;
        }
    }

	public void setWalkNum()
	{
        int walkN = (int)heroWalk_cout;
        // The ratio is capped at 1. A ratio at or below 0.0001, including NaN, leaves the bar
        // unchanged.
        float walkRate = heroWalk_cout / walkNumMax;
        if (walkRate >= 1)
        {
            walkForegroundSp.value = 1;
        }
        else if (walkRate > 0.0001f)
        {
            walkForegroundSp.value = walkRate;
        }
        walkNumLabel.text = "" + (walkN) + "米";
    }

	/// <summary>
	/// Takes the new total, not an increment, and ignores negatives. Each positive update switches
	/// between playing forward (1.1→1) and in reverse, so successive changes pulse the icon. A
	/// total of 0 only updates the label.
	/// </summary>
	public void addStarsNum(int _add)
	{
		if(_add >= 0)
		{
			heroStars_cout = _add;
            starsNumLabel.text = "" + heroStars_cout;
            if (_add > 0)
            {
                if (!is_starsAct)
                {
                    starsIconSp.from = new Vector3(1.1f, 1.1f, 1);
                    starsIconSp.to = new Vector3(1, 1, 1);
                    starsIconSp.PlayForward();
                    is_starsAct = true;
                }
                else
                {
                    starsIconSp.to = new Vector3(1.1f, 1.1f, 1);
                    starsIconSp.from = new Vector3(1, 1, 1);
                    starsIconSp.PlayReverse();
                    is_starsAct = false;
                }
            }
		}
	}

	/// <summary>
	/// Same as addStarsNum, but for the coin total and icon.
	/// </summary>
	public void addGoldNum(int _add)
	{		
		if(_add >= 0)
		{
			heroGold_cout = _add;
            goldNumLabel.text = "" + heroGold_cout;
            if (_add > 0)
            {
                if (!is_goldAct)
                {
                    GoldIconSp.from = new Vector3(1.1f, 1.1f, 1);
                    GoldIconSp.to = new Vector3(1, 1, 1);
                    GoldIconSp.PlayForward();
                    is_goldAct = true;
                }
                else
                {
                    GoldIconSp.to = new Vector3(1.1f, 1.1f, 1);
                    GoldIconSp.from = new Vector3(1, 1, 1);
                    GoldIconSp.PlayReverse();
                    is_goldAct = false;
                }
            }
		}
    }

}
