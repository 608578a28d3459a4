using UnityEngine;

/// <summary>
/// Row-major grid maths: index = y * w + x, with y growing upward.
/// </summary>
public static class GridUtils
{
	public static GridPoint IndexToPoint(int w, int h, int index)
	{
		return new GridPoint(index % w, index / w);
	}

	/// <summary>
	/// -1 for a point off the w x h grid.
	/// </summary>
	public static int PointToIndex(int w, int h, GridPoint p)
	{
		if(p.x < 0 || p.x >= w || p.y < 0 || p.y >= h)
		{
			return -1;
		}
		return p.y * w + p.x;
	}

	/// <summary>
	/// The centre of the cell in world units, each cell being scale units wide.
	/// </summary>
	public static Vector3 PositionAtIndex(int w, int h, int index, int scale)
	{
		GridPoint p = IndexToPoint(w, h, index);
		return new Vector3((p.x + 0.5f) * scale, (p.y + 0.5f) * scale, 0f);
	}
}
