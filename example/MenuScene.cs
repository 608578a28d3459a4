using UnityEngine;

/// <summary>
/// Plays Unity's part for the menu scene: makes the scene's objects, wires them into a Menu as the
/// scene file does, and sends the messages the engine sends.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Makes the UI that stays across scenes, once, and wakes it.
	/// </summary>
	public static void CreatePersistentElements()
	{
		UIPersistentElements ui = new GameObject("UIPersistentElements").AddComponent<UIPersistentElements>();
		ui.topBar = new GameObject("TopBar");
		ui.loadingScreen = new GameObject("LoadingScreen").AddComponent<TweenVisible>();
		ui.levelInfo = new GameObject("LevelInfo").AddComponent<UIPlayPopup>();
		ui.gateInfo = new GameObject("GateInfo").AddComponent<UIPlayPopup>();
		ui.churnReward = new GameObject("ChurnReward").AddComponent<UIChurnRewardPopup>();
		ui.punchCard = new GameObject("PunchCard").AddComponent<TweenVisible>();
		ui.SendMessage("Awake");
	}

	/// <summary>
	/// Loads the menu scene, destroying the one before it, and starts it.
	/// </summary>
	public static Menu Load(Menu previous)
	{
		if(previous != null)
		{
			previous.SendMessage("OnDestroy");
		}
		Menu menu = new GameObject("Menu").AddComponent<Menu>();
		menu.titleScreen = new GameObject("TitleScreen").AddComponent<TweenVisible>();
		menu.titleScreen.visible = true;
		menu.playButton = new GameObject("PlayButton");
		menu.map = new GameObject("Map").AddComponent<UIMap>();
		menu.map.sectionHeight = 4f;
		menu.music = new GameObject("Music").AddComponent<AudioSource>();
		menu.SendMessage("Awake");
		menu.SendMessage("Start");
		return menu;
	}

	/// <summary>
	/// Presses a key for one frame of the back button register.
	/// </summary>
	public static void PressKey(KeyCode key)
	{
		Input.keyDown = key;
		BackButtonRegister.instance.SendMessage("Update");
		Input.keyDown = KeyCode.None;
	}
}
