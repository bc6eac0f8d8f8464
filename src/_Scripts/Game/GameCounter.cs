/*
 * Keeps one run's counters (coins, stars, deaths, kills, item uses, map grids) on a static
 * instance that Awake sets and OnDestroy clears. Distance is shown through disIndex, which Update
 * moves up toward the _distance target. Counting a grid also triggers the scene-end check.
 */
using UnityEngine;

public class GameCounter : MonoBehaviour 
{
	private int _killBossNum;
	private int _killMonsterNum;
	private int _coinNum;
	private int _curCoinNum;
	private int _starNum;
	private int _dieNum;
	private int _itemProtectNum;
	private int _itemReviveNum;
	private int _itemAccelerateNum;
	private int _itemAbsorbNum;
	private float disIndex;
	private float _distance;
	private int _curMapGridNum;
	
	public int KillBossNum
	{
		get{ return _killBossNum;} 
		set{ _killBossNum = value;}
	}
	
	public int KillMonsterNum
	{
		get{ return _killMonsterNum;} 
		set{ _killMonsterNum = value;}
	}
	
	public int CoinNum
	{
		get{ return _coinNum;} 
		set{ _coinNum = value;}
	}
	
	public int CurCoinNum
	{
		get{ return _curCoinNum;} 
		set{ _curCoinNum = value;}
	}
	
	public int StarNum
	{
		get{ return _starNum;} 
		set{ _starNum = value;}
	}

	public int DieNum
	{
		get{ return _dieNum;} 
		set{ _dieNum = value;}
	}
	
	public int ItemProtectNum
	{
		get{ return _itemProtectNum;} 
		set{ _itemProtectNum = value;}
	}
	
	public int ItemReviveNum
	{
		get{ return _itemReviveNum;} 
		set{ _itemReviveNum = value;}
	}
	
	public int ItemAccelerateNum
	{
		get{ return _itemAccelerateNum;} 
		set{ _itemAccelerateNum = value;}
	}
	
	public int ItemAbsorbNum
	{
		get{ return _itemAbsorbNum;} 
		set{ _itemAbsorbNum = value;}
	}
	
	/// <summary>
	/// Reads the stepped value disIndex but writes the target _distance, so a value just set is not
	/// read back at once.
	/// </summary>
	public float Distance
	{
		get{ return disIndex;} 
		set{ _distance = value;}
	}
	
	public int CurMapGridNum
	{
		get{ return _curMapGridNum;} 
		set{ _curMapGridNum = value;}
	}
	
	/// <summary>
	/// Ten units per grid, so 7 grids gives 70.
	/// </summary>
	public int TotalDis
	{
		get{ return _curMapGridNum * 10;} 
	}
	
	private static GameCounter ins;   
	public static GameCounter GetIns()
	{
		return ins;
	}
	
	private void Awake()
	{
		ins = this;
	}
	
	private void OnDestroy()
	{
		ins = null;
	}
	
	//-----------------------------------------------------
	
	private void Update()
	{
		// Steps of 4 per frame can pass the target: heading toward 15 from 0, it goes 4, 8, 12, 16
		// and then stops.
		if(_distance > disIndex)
		{
			disIndex += 4;
		}
	}
	
	public void AddCurDis(float addDis)
	{
		// The target grows by ten times the input, so adding 1.5 adds 15.
		_distance += addDis * 10;
	}
	
	public void AddSceneGridNum()
	{
		// The count is raised before CheckSceneOver, so the check sees the new grid count.
		CurMapGridNum ++;
		//检查场景是否结束
		SceneManager.GetIns().CheckSceneOver();
	}
	
	public void AddCoin(int num)
	{
		CurCoinNum += num;
	}
	
	public void AddStar(int num)
	{
		StarNum += num;
	}
	
	public void AddDieNum()
	{
		DieNum ++;
	}
	
	public void AddKillMonsterNum(int num)
	{
		KillMonsterNum += num;
	}
	
	public void AddKillBossNum(int num)
	{
		KillBossNum += num;
	}
	
	//计数道具统计的数量（一局游戏中）
	public void AddItemProtectedNum()
	{
		ItemProtectNum ++;
	}
	
	public void AddItemAbsorbNum()
	{
		ItemAbsorbNum ++;
	}
	
	public void AddItemAccelerateNum()
	{
		ItemAccelerateNum ++;
	}
	
	public void AddItemReviveNum()
	{
		ItemReviveNum ++;
	}
	
	public void Reset()
	{
		// Both disIndex and the target are zeroed so that Update does not step again; KillBossNum,
		// KillMonsterNum and CoinNum keep their values.
		CurCoinNum = 0;
		Distance = 0;   
		disIndex = 0;
		CurMapGridNum = 0;   
		ItemAbsorbNum = 0;  
		ItemAccelerateNum = 0;  
		ItemProtectNum = 0;  
		ItemReviveNum = 0;  
		StarNum = 0;  
		DieNum = 0;
	}
}
