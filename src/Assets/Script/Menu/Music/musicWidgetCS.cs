/*
 * Runs the sound-settings panel, where a cursor moves over a music row, a sound-effects row and a
 * done button. Update maps Up and Down to cursor moves and Enter to the item under the cursor,
 * while Escape closes the panel. setShow redraws the highlight rectangle, the row colours and the
 * on/off marks from the cursor and the two shared sound flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class musicWidgetCS : MonoBehaviour
{
    /// <summary>
    /// The highlight rectangle is placed over the selected row.
    /// </summary>
    public GameObject iputIdRect;
    public GameObject downOkButtForeground;
    /// <summary>
    /// Even entries (0 and 2) are the row icons for music and effects, and odd entries (1 and 3)
    /// are their on marks.
    /// </summary>
    public List<GameObject> musicForegroundArray;
    public List<UILabel> musicLabelArray;
    public List<Color> musicLabelColor; // 0为黑1为红

    /// <summary>
    /// Index 3 means no item is highlighted.
    /// </summary>
    private int music_cout = 2;// 0:音乐 1：音效 2：完成按钮 3:无

    private const int KEY_UP = InputManager.UP;
    private const int KEY_DOWN = InputManager.DOWN;
    private const int KEY_ENTER = InputManager.ENTER;
    private const int KEY_ESCAPE = InputManager.RETURN;

    void Start()
    {
        // On a TV device the cursor starts on the music row; anywhere else nothing is highlighted
        // until a key is pressed.
        if (UtilsShare.GetUtils().game_device == UtilsShare.device_tv)//PC
        {
            music_cout = 0;
        }else{
            music_cout = 3;
        }
        setShow();
    }

    private void setShow()
    {
        switch (music_cout)
        {
            case 0:
            case 1:
                {
                    iputIdRect.SetActive(true);
                    // Rows are spaced 122 units apart: music sits at y = 132 and effects at y =
                    // 10.
                    iputIdRect.transform.localPosition = new Vector3(
                        iputIdRect.transform.localPosition.x, 132 - music_cout * 122, iputIdRect.transform.localPosition.z);
                    downOkButtForeground.SetActive(false);
                }
                break;
            case 2:
                {
                    iputIdRect.SetActive(false);
                    downOkButtForeground.SetActive(true);
                }
                break;
            default:
                {
                    iputIdRect.SetActive(false);
                    downOkButtForeground.SetActive(false);
                }
                break;
        }

        // Only the two sound rows have labels; the done button is shown by downOkButtForeground
        // instead.
        for (int cout = 0; cout < 2; cout++)
        {
            if (cout == music_cout)
            {
                musicLabelArray[cout].color = musicLabelColor[1];
                musicForegroundArray[cout*2].GetComponent<UISprite>().spriteName = "map_pass_icon_through";
            }else{
                musicLabelArray[cout].color = musicLabelColor[0];
                musicForegroundArray[cout * 2].GetComponent<UISprite>().spriteName = "map_pass_icon";
            }
        }
        musicForegroundArray[1].SetActive(UtilsShare.GetUtils().is_music);
        musicForegroundArray[3].SetActive(UtilsShare.GetUtils().is_music_eff);
    }
    void Update()
    {
        if (InputManager.GetIns().KeyUp(KEY_ENTER))
        {
            setEnterButt();
        }
        else if (InputManager.GetIns().KeyUp(KEY_ESCAPE))
        {
            setOkButt();
        }
        else if (InputManager.GetIns().KeyUp(KEY_UP))
        {
            // Up from index 3 lands on the done button; Down stops at the done button, so index 3
            // is never reached again.
            if (music_cout > 0)
            {
                music_cout--;
                setShow();
                UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio,false);
            }
        }
        else if (InputManager.GetIns().KeyUp(KEY_DOWN))
        {
            if (music_cout < 2)
            {
                music_cout++;
                setShow();
                UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);
            }
        }
        
    }
    private void setEnterButt()
    {
        UtilsShare.GetUtils().playAudio(UtilsShare.GetUtils().menuButtClickAudio, false);
        // With no item highlighted, Enter only plays the click.
        switch (music_cout)
        {
            case 0:
                {
                    setTopMusicButt();
                } break;
            case 1:
                {
                    setDownMusicButt();
                } break;
            case 2:
                {
                    setOkButt();
                } break;
        }
    }

    public void setOkButt()
    {
        this.gameObject.SetActive(false);
        GameState.GetIns().SwitchState(GameState.GS_GAME_MENU);

    }

    /// <summary>
    /// Toggles the shared music flag and mutes or restores the background track by setting its
    /// volume to 0 or 1.
    /// </summary>
    public void setTopMusicButt()
    {
        UtilsShare.GetUtils().is_music = !UtilsShare.GetUtils().is_music;
        musicForegroundArray[1].SetActive(UtilsShare.GetUtils().is_music);

        if (UtilsShare.GetUtils().is_music)
        {
            UtilsShare.GetUtils().musicBackgroundAudio.volume = 1.0f ;
        }else{
            UtilsShare.GetUtils().musicBackgroundAudio.volume = 0.0f;
        }
    }

    /// <summary>
    /// Only flips the shared effects flag and its on mark.
    /// </summary>
    public void setDownMusicButt()
    {
        UtilsShare.GetUtils().is_music_eff = !UtilsShare.GetUtils().is_music_eff;
        musicForegroundArray[3].SetActive(UtilsShare.GetUtils().is_music_eff);
    }
}
