/// <summary>
/// A cell of a level grid: x across, y upward.
/// </summary>
public struct GridPoint
{
	public int x;

	public int y;

	public GridPoint(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}
