/*
 * Compares Time.time with a start time: IsOK is true while running once the duration has passed,
 * and SetTimeOK backdates the start so that IsOK is true at once.
 */
using UnityEngine;

/// <summary>
/// 游戏时间计时器：Start(秒)后到时 IsOK
/// </summary>
public class Timer {
	float startTime;
	float durSec;
	bool bRun;

	public void Start(float sec){
		durSec = sec;
		startTime = Time.time;
		bRun = true;
	}

	public bool IsOK(){
		return bRun && Time.time - startTime >= durSec;
	}

	public void Reset(){
		startTime = Time.time;
		bRun = true;
	}

	public void Stop(){
		bRun = false;
	}

	public void SetTimeOK(){
		startTime = Time.time - durSec;
	}
}
