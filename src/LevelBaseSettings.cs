using UnityEngine;

/// <summary>
/// The grid a level is built on: segments of segmentWidth cells side by side, height cells high,
/// each cell scale units wide.
/// </summary>
public class LevelBaseSettings : ScriptableObject
{
	public int segments;

	public int segmentWidth;

	public int height;

	public int scale;

	public int width
	{
		get { return segments * segmentWidth; }
	}

	public static LevelBaseSettings LoadSettings(string name)
	{
		return Resources.Load<LevelBaseSettings>(name);
	}
}
