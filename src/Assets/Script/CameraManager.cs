/*
 * Finds the main camera, can widen an orthographic view so at least 19.2 world units fit across,
 * and plays a timed random camera shake. Init must run first, because it fetches the camera and
 * stores the rest position that shaking returns to. SetScreenShake only raises a flag and starts
 * the timer. tLateUpdate, called each frame from InputManager.LateUpdate, jitters the camera until
 * the timer reports done and then puts it back.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	public const float DefaultScreenWidth = 19.2f;
	public const float DefaultScreenHeight = 10.8f;
	private Timer timer = new Timer();
	//Instance
	private static CameraManager ins;
	public Transform MainCameraTrm;
	public Camera MainCamera;

	private bool bShake = false;
	private byte shakeType = 0;
	private Vector3 camOriPos;
	private Vector3 camShkeOffset;

	public float AspectRatio = 1f;
	private bool SelfAdaption;

	private float screenWidth = DefaultScreenWidth;
	private float screenHeight = DefaultScreenHeight;
	private float halfScreenWidth = DefaultScreenWidth*0.5f;
	private float halfScreenHeight = DefaultScreenHeight*0.5f;

    //构造函数
    #region

    //Get
    public static CameraManager GetIns()
    {
        return ins;
    }

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        ins = null;
    }

    public void Init()
    {
        GameObject mainCam = GameObject.Find("Main Camera");
        if (null == mainCam)
        {
            Log.e("CameraManager找不到main camera");
            return;
        }
        MainCameraTrm = mainCam.transform;
        MainCamera = mainCam.GetComponent<Camera>();
		
		AspectRatio =  1920f/1080f;
		
		// Pixels are divided by 100, treating 100 pixels as one world unit, so a 1920x1080 screen
		// gives 19.2 by 10.8, the same as the defaults.
		screenWidth = Screen.width/100f;
		screenHeight = Screen.height/100f;
		
		// Only when SelfAdaption is true; an orthographic view's width is twice orthographicSize
		// times the screen ratio.
		if(SelfAdaption)
		{	
			float screenRatio = (screenWidth/screenHeight);
			float camViewWidth = MainCamera.orthographicSize *2 *screenRatio;
			
			if(camViewWidth < DefaultScreenWidth)
			{
				// Example: a 4:3 screen (ratio 1.333) with size 5 sees 13.33 units, which is under
				// 19.2, so size becomes 19.2/2.667 = 7.2 and the full 19.2 units fit.
				MainCamera.orthographicSize = DefaultScreenWidth/(2*screenRatio);
			}
		}
		

        camOriPos = MainCameraTrm.position;
        // Seeded from the current position; z is kept while shaking because only x and y are
        // overwritten later.
        camShkeOffset = new Vector3(MainCameraTrm.position.x, 1f, MainCameraTrm.position.z);		
    }
    #endregion
	
	public void SetScreenShake(float durSec, byte shakeType = 0)
	{
		bShake = true;
		timer.Start(durSec);
		camShkeOffset.y = 1f;
	}

	public void tLateUpdate()
	{
		if(bShake)
		{
			switch(shakeType)
			{
			case 0:
				// A point on a sphere of radius 0.3, so each frame's x and y offsets stay within
				// plus or minus 0.3 world units.
				Vector3 pos = Random.onUnitSphere*0.30f;
				camShkeOffset.y = pos.y;
				camShkeOffset.x = pos.x;

				MainCameraTrm.position = camShkeOffset;
				break;
			}
		}
		
		// Checked every frame, shaking or not; when the timer is done the camera returns to the
		// position stored in Init.
		if(timer.IsOK())
		{
			timer.Stop();
			bShake = false;
			MainCameraTrm.position = camOriPos;
		}
	}
	
	public float GetScreenWidth()
	{
		return screenWidth;
	}
	public float GetScreenHeight()
	{
		return screenHeight;
	}
	public float GetHalfScreenWidth()
	{
		return halfScreenWidth;
	}
	public float GetHalfScreenHeight()
	{
		return halfScreenHeight;
	}
}
