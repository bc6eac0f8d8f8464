/*
 * Places this object at a local x,y with z fixed at 1, and toggles its full-circle sprite.
 */
using UnityEngine;

public class circleBackgroundCS : MonoBehaviour {

    public GameObject fullCircleSprite;
    public void setCirclePotion(float _x,float _y)
    {
        this.gameObject.transform.localPosition = new Vector3(_x,_y,1f);
    }

    public void setFullCircle(bool is_full)
    {
        fullCircleSprite.SetActive(is_full);
    }
}
