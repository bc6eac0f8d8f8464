/// <summary>
/// Numeric sorting layer IDs and orders assigned to renderers; the effects put on the player layer
/// use ID 6 from here.
/// </summary>
public class SortLayerEnum {
	public const int SORTLAYER_BG = 1;
	public const int SORTLAYER_FAR = 2;
	public const int SORTLAYER_MID = 3;
	public const int SORTLAYER_OBS = 4;
	public const int SORTLAYER_ITEM = 5;
	public const int SORTLAYER_PLAYER = 6;
	public const int SORTLAYER_NEAR = 7;
	
	public const int SORTORDER_0= 0;
	public const int SORTORDER_1= 1;
	public const int SORTORDER_2= 2;
	public const int SORTORDER_3= 3;
	
}
