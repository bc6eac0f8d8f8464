using UnityEngine;
public class loadingWidgetCS : MonoBehaviour
{
	public UILabel loadingLabel;
	public UISprite loadingForeground;
	public UILabel loadingTitleLabel;
	public void setLoadingForeground(int _t){
		int t1 = _t;
		if (t1 >= 100) {
			t1 = 100;
		} else if (t1 <= 0) {
			t1 = 0;
		}
		loadingLabel.text = "进度读取 " + t1 + "%";
		loadingForeground.fillAmount = t1 * 0.01f;
	}
	public void randomTitleName(){
		int title_length = UtilsShare.GetUtils ().loadingTitleString.Length;
		title_length = Random.Range (0, title_length);
		loadingTitleLabel.text = UtilsShare.GetUtils ().loadingTitleString [title_length];
	}
	void Update()
	{
		setLoadingForeground (SwitchSceneManager.GetIns ().GetLoadPercent ());
	}
}
