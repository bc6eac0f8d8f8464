/*
 * Turns keyboard, mouse and OnGUI key events into hero movement, acting only while the game is in
 * GS_PLAYING. KeyDown and KeyUp read Unity's Input directly for most buttons; ENTER also checks
 * bits gathered in OnGUI. LateUpdate clears the one-frame down and up bits after every Update has
 * read them, and it also ticks the camera shake.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour
{
    //You can expand to more button.

    public const int UP = 1;
    /// <summary>
    /// Each code is a distinct power of two so several can be ORed into one int; in this class only
    /// ENTER is ever stored in those bit fields.
    /// </summary>
    public const int DOWN = 2;
    public const int LEFT = 4;
    public const int RIGHT = 8;
    public const int ENTER = 16;
    public const int MENU = 32;
    public const int RETURN = 64;
    public const int SOUND_ADD = 128;
    public const int SOUND_SUB = 256;

    private static InputManager ins;
    private int keyDownCode = 0;
    private int keyUpCode = 0;
    private int keyPressCode = 0;
    private static Dictionary<string, int> db;

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        ins = null;
    }

    public static InputManager GetIns()
    {
        return ins;
    }

    void Update()
    {
        // Input is ignored outside play, and also while the hero refuses input.
        if (!GameState.GetIns().IsCurState(GameState.GS_PLAYING))
            return;
        
		if(Hero.GetIns().CanInput())
		{
			// The left mouse button works like the up arrow: pressing moves up and releasing moves
			// down, so holding keeps the hero rising.
			if (GetIns().KeyDown(InputManager.UP) ||Input.GetMouseButtonDown(0))
			{
				Hero.GetIns().MoveUp();
			}
			if (GetIns().KeyUp(InputManager.UP) || Input.GetMouseButtonUp(0))
			{
				Hero.GetIns().MoveDown();
			}
			// The down arrow forces a downward move even without a release of UP.
			if (GetIns().KeyDown(InputManager.DOWN))
			{
				Hero.GetIns().MoveDown();
			}
		}


    }



    void LateUpdate()
    {
        // OnGUI runs after LateUpdate in Unity's frame, so bits it sets survive into the next
        // frame's Update and are then cleared here.
        keyUpCode = 0;
        keyDownCode = 0;
		
		// Ticked after all Updates, so the shake offset is applied after this frame's movement.
		CameraManager.GetIns().tLateUpdate();
    }


    public bool KeyDown(int key)
    {
        switch (key)
        {
            case UP:
                return Input.GetKeyDown(KeyCode.UpArrow);
            case DOWN:
                return Input.GetKeyDown(KeyCode.DownArrow);
            case LEFT:
                return Input.GetKeyDown(KeyCode.LeftArrow);
            case RIGHT:
                return Input.GetKeyDown(KeyCode.RightArrow);
            case MENU:
                return Input.GetKeyDown(KeyCode.Menu);
            case RETURN:
                return Input.GetKeyDown(KeyCode.Escape);
            case ENTER:
                
                // ENTER is true for keypad Enter, Return, joystick button 0, or the ENTER bit set
                // by OnGUI.
                if (Input.GetKeyDown(KeyCode.KeypadEnter))
                    return true;
                if (Input.GetKeyDown(KeyCode.Return))
                    return true;
                if (Input.GetKeyDown(KeyCode.JoystickButton0))
                    return true;

                // The AND keeps only the asked-for bit. Example: keyDownCode 16 with key 16 gives
                // 16 > 0, so it returns true.
                int pressCode = keyDownCode & key;
                if (pressCode > 0)
                    return true;

                return false;
            // Codes without a case, including SOUND_ADD and SOUND_SUB, always report false.
            default:
                return false;
        }
    }

    public bool KeyUp(int key)
    {
        switch (key)
        {
            case UP:
                return Input.GetKeyUp(KeyCode.UpArrow);
            case DOWN:
                return Input.GetKeyUp(KeyCode.DownArrow);
            case LEFT:
                return Input.GetKeyUp(KeyCode.LeftArrow);
            case RIGHT:
                return Input.GetKeyUp(KeyCode.RightArrow);
            case MENU:
                return Input.GetKeyUp(KeyCode.Menu);
            case RETURN:
                return Input.GetKeyUp(KeyCode.Escape);
            case ENTER:
                
                
                if (Input.GetKeyUp(KeyCode.KeypadEnter))
                    return true;
                if (Input.GetKeyUp(KeyCode.Return))
                    return true;
                if (Input.GetKeyUp(KeyCode.JoystickButton0))
                    return true;

                // Same bit test as KeyDown, but against the release bits copied in OnGUI.
                int pressCode = keyUpCode & key;
                if (pressCode > 0)
                    return true;

				return false;
            default:
                return false;
        }
    }

    void OnGUI()
    {
        if (Input.anyKeyDown)
        {
            Event ev = Event.current;
            string key = ev.keyCode.ToString();
            // Compares the key code in its string form, so only a code that prints as "10" sets
            // the ENTER bit; other keys leave keyDownCode unchanged.
            switch (key)
            {
                case "10":
                    keyDownCode |= ENTER;
                    break;
            }

            // Snapshot of the bits held, kept until every key is released.
            keyPressCode = keyDownCode;
        }

        // Once nothing is held, the held bits become keyUpCode for one frame. Example: ENTER
        // pressed gives keyPressCode 16; on release keyUpCode becomes 16 and is cleared at the
        // next LateUpdate.
        if (keyPressCode != 0 && !Input.anyKey)
        {
            keyUpCode = keyPressCode;
            keyPressCode = 0;
        }
    }
}
