/// <summary>
/// A level as the map lists it.
/// </summary>
public class LevelInfo
{
	public int levelId;

	/// <summary>
	/// The level's section on the map; negative for a level off the map.
	/// </summary>
	public int index;

	/// <summary>
	/// The sprite names of the level's goals.
	/// </summary>
	public string[] goalImages;
}
