/// <summary>
/// String names for the hero's idle, up, down, moving-on and death states.
/// </summary>
public class StateEnum {

	
	public const string STATE_IDLE="IDLE";
	public const string STATE_MOVE_UP="MOVE_UP";
	public const string STATE_MOVE_DOWN="MOVE_DOWN";
	public const string STATE_DIE="DIE";
	public const string STATE_MOVE_ON="MOVE_ON";
	
}
