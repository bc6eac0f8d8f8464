/*
 * Controls one heart icon of the hero's HP bar. init places it in a row by index, setHalfHp picks
 * the half or full sprite and records it in hp_state, and setShow and sethide scale it in or out
 * with its TweenScale.
 */
using UnityEngine;

public class runUIHeroHPImage : MonoBehaviour
{
    public TweenScale heroHp_Scale;
    public UISprite heroHp_image;
    public int hp_id;
    public byte hp_state;
    /// <summary>
    /// 1 显示半血 2显示全血
    /// </summary>
    /// <param name="_cout"></param>
    public void setHalfHp(int _cout)
    {
        // Values other than 1 and 2 change neither the sprite nor hp_state.
        switch(_cout)
        {
            case 1:
                heroHp_image.spriteName = "gameUIHp1";
                hp_state = 1;
                break;
            case 2:
                heroHp_image.spriteName = "gameUIHp";
                hp_state = 2;
                break;
        }
    }
    public void init(int _id,int _x,int _y,int _width)
    {
        hp_id = _id;
        // hp_id counts from 1: with _x 100 and _width 40, icon 3 sits at x 180.
        int tempWidth = _width * (hp_id - 1);
        float temp_x = _x + tempWidth;
        transform.localPosition = new Vector3(temp_x, _y, 0);
    }

    public void setShow()
    {
        // Grows the icon from zero to 0.7 scale.
        heroHp_Scale.from = new Vector3(0.0f, 0.0f, 0.0f);
        heroHp_Scale.to = new Vector3(0.7f, 0.7f, 0.7f);
        heroHp_Scale.PlayForward();
    }

    public void sethide()
    {
        // Playing in reverse runs the tween from its 0.5 end back to zero scale, and hp_state 0
        // records the icon as empty.
        heroHp_Scale.from = new Vector3(0.0f, 0.0f, 0.0f);
        heroHp_Scale.to = new Vector3(0.5f, 0.5f, 0.5f);
        heroHp_Scale.PlayReverse();
        hp_state = 0;
    }
}
