/*
 * Moves a buff sprite label upward in eased steps. Each addPositionY raises the target height by
 * 150 (100, 250, 400), and Update covers a tenth of the remaining gap per frame, snapping to the
 * target once within 1 unit.
 */
using UnityEngine;
public class upgradBuffTxtCS : MonoBehaviour {
	public UISprite buffSprite;
	float Position_y =  100.0F ;
	private bool is_move;
	
	public void setBuffSpriteName(int _id){
		// Ids other than 0, 1 and 2 leave the sprite unchanged.
		switch(_id){
		case 0:
			buffSprite.spriteName = "choiceHeroBuffSprite";
			break;
		case 1:
			buffSprite.spriteName = "choiceHeroBuffSprite1";
			break;
		case 2:
			buffSprite.spriteName = "choiceHeroBuffSprite2";
			break;
		default:
			break;
		}
	}
	
	public void deletThisGameObject(){
		gameObject.SetActive(false);
	}
	public void addPositionY(){
		Position_y += 150f;
		is_move = true;
	}
	void Update () {
		if(is_move){
			gameObject.transform.localPosition = new Vector3(0,Mathf.Lerp (gameObject.transform.localPosition.y, Position_y, 0.1f),0 );
			
			if(Mathf.Abs(Position_y-gameObject.transform.localPosition.y)<1){
				gameObject.transform.localPosition = new Vector3(0, Position_y,0 );
				is_move = false;
			}
		}
	}
}
