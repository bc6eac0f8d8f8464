/*
 * Drives a top bar that shows hero HP as images, gold, and a power meter with a refill countdown.
 * All values are read from the UtilsShare shared instance. init draws all three once, and Update
 * then polls shared flags and the gold value and redraws only what changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class topAttributeTitleCS : MonoBehaviour
{


	
	public int HeroHPMax = 5;
	public int Hero_HP_cout;
	public GameObject HeroHPImage;
	public int HP_Image_Width;
	public int HP_Image_X;
	public int HP_Image_Y;
	public GameObject topPowerBackground;
	public UILabel hero_GoldLabel;
	public int Hero_gold_cout;
	public UILabel hero_powerLabel;

	public UISprite hero_powerSprite;

	public UILabel power_Time_label;

	private List<GameObject>  HeroHPList = new List<GameObject>();

	


	/// <summary>
	/// UI 
	/// </summary>
	/// <returns>The add child.</returns>
	/// <param name="parent">Parent.</param>
	public GameObject widgetAddChild(GameObject parent)
	{
		// Clones the given prefab under this object and resets its local position, rotation and
		// scale.
		GameObject go = Instantiate(parent) as GameObject;
		if (go != null && this != null)
		{
			Transform t = go.transform;
			t.parent = this.gameObject.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			
		
		}
		return go;
	}

	public void init(){
		setShowHeroHp ();
		setGlodNum ();
		setShowPower ();
	}


	public void setShowPower(){
		if(UtilsShare.GetUtils ().my_power_max>1){
			
			// power_time_m is split into whole minutes and remaining seconds: 125 gives 2 and 5,
			// shown after the prefix as 02:05. A zero is padded only when a part is below 10.
			int fen = UtilsShare.GetUtils().power_time_m % 60;

			int x_f = 0;
			if(UtilsShare.GetUtils ().power_time_m >= 60){
				x_f = UtilsShare.GetUtils ().power_time_m/60;
			}
			string f_txt ;
			if(x_f>9){
				f_txt = "剩余 ";;
			}else{
				f_txt = "剩余 0";;
			}
			if(fen<10){
				power_Time_label.text =  f_txt+x_f+":0"+fen;
			}else{
				power_Time_label.text =  f_txt+ x_f+":"+fen;
			}

			hero_powerLabel.text = UtilsShare.GetUtils().my_power_cout+"/"+UtilsShare.GetUtils().my_power_max;
			if(UtilsShare.GetUtils ().my_power_cout >= UtilsShare.GetUtils ().my_power_max){
				hero_powerSprite.fillAmount = 1.0f;

				power_Time_label.enabled = false;
			}else if(UtilsShare.GetUtils ().my_power_cout <= 0){
				hero_powerSprite.fillAmount = 0;

				power_Time_label.enabled = true;
			}else{
				// Integer division happens before the float conversion, so 3 of 7 gives 300/7 = 42
				// and a fill of 0.42.
				float f_power = (UtilsShare.GetUtils ().my_power_cout*100)/UtilsShare.GetUtils ().my_power_max ;
				hero_powerSprite.fillAmount = f_power*0.01f;

				power_Time_label.enabled = true;
			}

		}
	}
	public void isShowPower(){
		// The meter is hidden on role select and whenever the maximum is 1 or less, which matches
		// setShowPower doing nothing in that case.
		if(UtilsShare.GetUtils ().utilsState == GameState.GS_ROLE_SELECT){
			topPowerBackground.SetActive (false);
			power_Time_label.gameObject.SetActive (false);
			
		}else{
			if(UtilsShare.GetUtils ().my_power_max>1){
				topPowerBackground.SetActive (true);
				power_Time_label.gameObject.SetActive (true);
				
			}else{
				topPowerBackground.SetActive (false);
				power_Time_label.gameObject.SetActive (false);
			}
		}
	}
	

	public void setShowHeroHp(){
		Hero_HP_cout = UtilsShare.GetUtils ().my_hp_cout;

		// The first call builds HeroHPMax images. Later calls reuse HeroHPList and need it to hold
		// at least HeroHPMax entries.
		if(HeroHPList.Count<1){
			for(int i = 0;i<HeroHPMax;i++){
				
				 GameObject heroHp = widgetAddChild(HeroHPImage);
				runUIHeroHPImage hhp = heroHp.GetComponent<runUIHeroHPImage>();
				hhp.init(i+1,HP_Image_X,HP_Image_Y,HP_Image_Width);
				// Each image stands for two HP points. Image i is full when HP reaches 2i+2, half
				// when HP lies strictly between 2i and 2i+2, and hidden otherwise. With 5 HP,
				// images 0 and 1 are full, 2 is half and the rest are hidden.
				if(i*2+2<=Hero_HP_cout){
					hhp.setHalfHp(2);
					hhp.setShow();
				}else if(i*2+2>Hero_HP_cout && i*2<Hero_HP_cout){
					
					hhp.setHalfHp(1);
					hhp.setShow();
				}else{
					hhp.sethide();
				}

				HeroHPList.Add(heroHp);
			}
		}else{

			for(int i = 0;i<HeroHPMax;i++){
				GameObject heroHp = HeroHPList[i];
				runUIHeroHPImage hhp = heroHp.GetComponent<runUIHeroHPImage>();

				if(i*2+2<=Hero_HP_cout){
					// Images whose hp_state is 0 get setShow before their fill is set.
					if(hhp.hp_state == 0){
						hhp.setShow();
					}
					hhp.setHalfHp(2);
				}else if(i*2+2>Hero_HP_cout && i*2<Hero_HP_cout){
					if(hhp.hp_state == 0){
						hhp.setShow();
					}
					hhp.setHalfHp(1);
				}else{
					hhp.sethide();
				}
			}
		}
	}
	public void setGlodNum(){
		Hero_gold_cout = UtilsShare.GetUtils ().myGlodNum;
		hero_GoldLabel.text=string.Empty+Hero_gold_cout;
	}
	void Update () {
		// Each flag is a one-shot request from other code and is cleared once handled.
		if(UtilsShare.GetUtils().is_hp_count){
			UtilsShare.GetUtils().is_hp_count = false;
			setShowHeroHp();
		}
		if(Hero_gold_cout != UtilsShare.GetUtils ().myGlodNum){
			setGlodNum();
		}
		if(UtilsShare.GetUtils().is_power){
			setShowPower();
			UtilsShare.GetUtils().is_power = false;
		}
	}
}
