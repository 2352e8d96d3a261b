/// <summary>
/// Game state shared by the scripts: Pause holds the nests and the egg, IsContinue allows jumps.
/// </summary>
public static class Utils {

	public static bool Pause;
	public static bool IsContinue;
}
