/// <summary>
/// Tag strings grouped by kind: the far, mid and near scene layers, obstacles and monsters, coins
/// and stars, and the pickup items for acceleration, protection, absorbing, doubling, rage and
/// revival.
/// </summary>
public class TagEnum {
	public const string TAG_FAR = "tagfar";
	public const string TAG_MID="tagmid";
	public const string TAG_NEAR="tagnear";
	public const string TAG_OBS = "tagobs";
	public const string TAG_COIN = "tagcoin";
	public const string TAG_STAR = "tagstar";
	public const string TAG_ITEM_ACCELERATE = "tagaccelerate";
	public const string TAG_ITEM_PROTECTED = "tagprotected";
	public const string TAG_ITEM_ABSORB ="tagabsorb";
	public const string TAG_ITEM_DOUBLE ="tagdouble";
	public const string TAG_ITEM_RAGE ="tagrage";
	public const string TAG_MONSTER = "tagobsmonster";
	public const string TAG_ITEM_REVIVE="tagrevive";
	public const string TAG_ZHANGAI  = "tagzhangai";

}
