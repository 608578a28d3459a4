/// <summary>
/// The weights of the spawns of three segments side by side, one array for each segment.
/// </summary>
public class FiringPointWeights
{
	public float[][] segments;

	public FiringPointWeights(float[] first, float[] second, float[] third)
	{
		segments = new float[][] { first, second, third };
	}
}
