/*
 * Static logging helpers that forward to Unity's console only while beOpen is true; it starts
 * false, so nothing is logged until it is set.
 */
using UnityEngine;
using System.Diagnostics;

public class Log {

	public static bool beOpen=false;

	static public void v(string s){
		if (!beOpen)
			return;
		UnityEngine.Debug.Log (s);
	}

	static public void v(string s,string parm){
		if (!beOpen)
			return;
		// The parameter follows a colon, so v("speed", "5") logs speed:5.
		UnityEngine.Debug.Log ( string.Format(s+":{0}",parm));
	}
	
	static public void e(string s)
	{
		if (!beOpen)
			return;
		UnityEngine.Debug.LogError (s);
	}
	

	
}
