using UnityEngine;
using System;

/// <summary>
/// The UI that stays across scenes: the top bar, the loading screen and the popups.
/// </summary>
public class UIPersistentElements : MonoBehaviour
{
	public static UIPersistentElements instance;

	public GameObject topBar;

	public TweenVisible loadingScreen;

	public UIPlayPopup levelInfo;

	public UIPlayPopup gateInfo;

	public UIChurnRewardPopup churnReward;

	public TweenVisible punchCard;

	private void Awake()
	{
		instance = this;
	}

	public void SetTopBarVisible(bool visible)
	{
		topBar.SetActive(visible);
	}

	/// <summary>
	/// Shows the loading screen, then calls onCovered to load the scene behind it.
	/// </summary>
	public void BeginLoadScene(Action onCovered)
	{
		loadingScreen.Show();
		onCovered();
	}

	public void FinishLoadScene()
	{
		loadingScreen.Hide();
	}
}
