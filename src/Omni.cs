/// <summary>
/// Flags shared across scenes: GameController, MainMenu and ishtehaar read and set them.
/// </summary>
public class Omni
{
	public static bool isFirstTime;
	public static bool isMenuPress;
	public static bool isAdShow;
	public static int PauseAdd;
}
