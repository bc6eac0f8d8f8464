/*
 * Two parallel arrays map a resource ID to a prefab path and a short name. An ID means the same
 * entry in both arrays, so new entries must go at the same index in each.
 */
using UnityEngine;

public class ResInfoManager {
	public static string[] ResUrl =
	{
		"Prefabs/item/itemAccelerate", //0
		"Prefabs/item/itemProtected", //1
		"Prefabs/item/itemAbsorb", //2
		"Prefabs/item/itemDouble", //3
		"Prefabs/item/itemRage", //4
		
		"Prefabs/eff/Smoke", //5
		"Prefabs/eff/Bubbles", //6
		"Prefabs/bullet/Torpedo", //7
		"Prefabs/bullet/TorpedoPreEff", //8
		"Prefabs/item/itemRevive" //9
		,
		"Prefabs/baozha/baozha" //10
		
	};
	/// <summary>
	/// Each name is the last segment of the path at the same index; for example, ID 7 gives
	/// "Prefabs/bullet/Torpedo" and "Torpedo".
	/// </summary>
	public static string[] ResName =
	{
		"itemAccelerate", //0
		"itemProtected", //1
		"itemAbsorb", //2
		"itemDouble", //3
		"itemRage", //4
		
		"Smoke", //5
		"Bubbles", //6
		"Torpedo", //7
		"TorpedoPreEff", //8
		"itemRevive" //9
		,
		"baozha" //10
	};
	
	public static string GetUrlByID(int resid)
	{
		// No range check; an ID outside 0 to 10 throws IndexOutOfRangeException.
		return ResUrl[resid];
	}
	public static string GetNameByID(int resid)
	{
		return ResName[resid];
	}
}
