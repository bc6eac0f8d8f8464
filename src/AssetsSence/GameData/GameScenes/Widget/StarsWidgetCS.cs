/// <summary>
/// Holds a single constant, MAX_STARS, set to three.
/// </summary>
public class StarsWidgetCS
{
	public const int MAX_STARS = 3;
}
