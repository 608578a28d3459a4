using UnityEngine;
using System;

/// <summary>
/// A UI element that tweens in and out of view.
/// </summary>
public class TweenVisible : MonoBehaviour
{
	public bool visible;

	public void Show()
	{
		visible = true;
	}

	public void Hide()
	{
		Hide(null);
	}

	/// <summary>
	/// Calls onHidden once the element is hidden.
	/// </summary>
	public void Hide(Action onHidden)
	{
		visible = false;
		if(onHidden != null)
		{
			onHidden();
		}
	}
}
