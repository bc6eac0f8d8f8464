/*
 * Shows scene-loading progress, polled each frame from SwitchSceneManager, plus a random tip line.
 */
using UnityEngine;
public class loadingWidgetCS : MonoBehaviour
{
	public UILabel loadingLabel;
	public UISprite loadingForeground;
	public UILabel loadingTitleLabel;
	public void setLoadingForeground(int _t){
		int load_percent = _t;
		// Clamped to 0–100, so 130 shows 100% and a full bar, and -5 shows 0%. The fill is the
		// percent times 0.01.
		if (load_percent >= 100) {
			load_percent = 100;
		} else if (load_percent <= 0) {
			load_percent = 0;
		}
		loadingLabel.text = "进度读取 " + load_percent + "%";
		loadingForeground.fillAmount = load_percent * 0.01f;
	}
	public void randomTitleName(){
		int title_length = UtilsShare.GetUtils ().loadingTitleString.Length;
		// Integer Random.Range excludes the maximum, so the index stays in 0 to Length-1.
		title_length = Random.Range (0, title_length);
		loadingTitleLabel.text = UtilsShare.GetUtils ().loadingTitleString [title_length];
	}
	void Update()
	{
		setLoadingForeground (SwitchSceneManager.GetIns ().GetLoadPercent ());
	}
}
