/*
 * Plays a looping sprite animation that runs forward and then backward through the frames numbered
 * playStandStr[0] to playStandStr[1]. The sprite name is play_name followed by the frame number,
 * and each step lasts playStandTime divided by the frame count.
 */
using UnityEngine;

public class playMenuSprite : MonoBehaviour 
{
    public string play_name = string.Empty;
    public UISprite play_action_sp;

    public float playStandTime;
    
    private float standNextFrom_time;
    private float standNextFrom_cout ;

    public int[]playStandStr;
    private int stand_lenght;
    private int stand_id;
    
    private bool is_add;

    void Awake()
    {
        // Frames 3 to 7 give 5 frames; with playStandTime set to 1, each step lasts 0.2 seconds.
        stand_lenght = 1 + playStandStr[1] - playStandStr[0] ;

        stand_id = 0;
        standNextFrom_time = playStandTime / stand_lenght ;
        standNextFrom_cout = 0f;
    }

    /// <summary>
    /// Restarts the animation on the first frame.
    /// </summary>
    public void setPlayState()
    {
        string temp;
        standNextFrom_cout = 0f;
        stand_id = 0;

        temp = play_name + playStandStr[0];
        play_action_sp.spriteName = temp;
    }

    // Update is called once per frame
    void Update()
    {
        standNextFrom_cout += Time.deltaTime;
        if (standNextFrom_cout >= standNextFrom_time)
        {
            // Subtracting the interval, rather than resetting to 0, carries leftover time into the
            // next step.
            standNextFrom_cout -= standNextFrom_time;
            
            // is_add starts false, so the first step drops to -1, which is clamped to 0, and the
            // direction flips to forward.
            if (is_add)
            {
                stand_id++;
                if (stand_id + 1 >= stand_lenght)
                {
                    stand_id = stand_lenght - 1;
                    is_add = false;
                }
            }else{
                stand_id--;
                if(stand_id <= 0)
                {
                    stand_id = 0;
                    is_add = true;
                }
            }
            stand_id %= stand_lenght;
            string temp = play_name + (playStandStr[0] + stand_id);
            play_action_sp.spriteName = temp;
        }
    }
}
