/// <summary>
/// The level chosen to play, handed from the menu scene to the game scene and back.
/// </summary>
public static class LevelConfig
{
	/// <summary>
	/// -1 while no level is chosen.
	/// </summary>
	public static int levelId = -1;

	public static bool reload;
}
