/// <summary>
/// A gate on the map, with the ids of the levels that open it.
/// </summary>
public class GateInfo
{
	public int[] levels;
}
