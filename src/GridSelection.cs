/// <summary>
/// A block of cells from start, width across and height up.
/// </summary>
public class GridSelection
{
	public GridPoint start;

	public int width;

	public int height;

	/// <summary>
	/// The block has a size and lies inside a w x h grid.
	/// </summary>
	public bool CheckValid(int w, int h)
	{
		return width > 0 && height > 0 && start.x >= 0 && start.y >= 0 && start.x + width <= w && start.y + height <= h;
	}
}
