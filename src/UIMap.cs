using UnityEngine;

/// <summary>
/// The level map: one section a level, sectionHeight units apart, scrolled downward.
/// </summary>
public class UIMap : MonoBehaviour
{
	public float sectionHeight = 1f;

	/// <summary>
	/// Moves the map so that the level's section is in view.
	/// </summary>
	public void ScrollTo(int levelIndex)
	{
		transform.position = new Vector3(0f, sectionHeight * -levelIndex, 0f);
	}
}
