/// <summary>
/// A place the player fires from, with a weight for each grid cell: the higher, the fewer
/// bounces a shot needs to reach it.
/// </summary>
public class FiringPoint
{
	public int width;

	public int height;

	public float[] leastBounceWeights;
}
