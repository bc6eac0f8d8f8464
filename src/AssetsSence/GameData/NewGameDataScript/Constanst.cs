public class Constanst
{
	public const byte BUY_WIDGET_POP = GameState.GS_Loading_Buy_Menu;
}
