/// <summary>
/// Names of Animator bool parameters passed to AniComp.Play to switch the hero's animation.
/// </summary>
public class AniEnum {
	
	public const string ANI_IDLE="heroidle";
	public const string ANI_MOVE_UP="heroup";
	public const string ANI_MOVE_DOWN="herodown";
	public const string ANI_DIE="herodie";
	public const string ANI_ACCELERATE="accelerate";

}
