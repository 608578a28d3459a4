/*
 * Drives the menu scene. Start chooses between returning from a level, which scrolls the map to
 * that level and shows rewards, and a fresh launch, which hides play until level data updates.
 * Both paths then reset LevelConfig, hook ad sound toggles to the music and start the music after
 * a short delay. Title-screen clicks, the back button and play clicks move between the title
 * screen, the map and loading the game scene.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour, IBackButtonListener
{
	public TweenVisible titleScreen;

	public GameObject playButton;

	public UIMap map;

	public UIScrollImageSwap scrollImageSwap;
	
	public AudioClip defaultMusic;

	public AudioClip dyingLightMusic;

	public AudioSource music;

	public string defaultMapDirectory;
	
	public string dyingLightMapDirectory;

	protected bool _wasMusicMuted;
    
    protected bool _fromLevel;

	protected bool _titleScreenHidden;

    private void Awake()
    {
        Debug.Log("mira awake");
        Time.timeScale = 1.0f;

        // The music volume is not scaled by the AudioListener volume.
        music.ignoreListenerVolume = true;
    }

    IEnumerator Start()
	{
        Debug.Log("mira start ienumerator");
		Input.multiTouchEnabled = false;
		
		// A level id of 0 or more means the scene was entered from a finished level.
		if(LevelConfig.levelId >= 0)
		{
			_fromLevel = true;

			titleScreen.visible = false;

			UIPersistentElements.instance.FinishLoadScene();

            SZ3Facebook.RefreshUserRequests();
			
			int levelSectionIndex = _TEMP_Progress.levelsDirectory.organizedLevels[LevelConfig.levelId].index;
			
			// A negative section index falls back to the player's current level.
			if(levelSectionIndex < 0)
			{
				levelSectionIndex = _TEMP_Progress.progress.currentLevel;
			}

			map.ScrollTo(levelSectionIndex);

            CheckPunchCard();

			BackButtonRegister.instance.RegisterListener(this);

			SZ3Achievements.PromptAuthentication();
		}
		else
		{
			_fromLevel = false;

			// check for level updates - hide menu until complete
			playButton.SetActive(false);

			// The same callback handles success and failure, so play is shown again either way.
			LevelUpdater.UpdateLevelData(OnLevelUpdated, OnLevelUpdated);

			map.ScrollTo(_TEMP_Progress.progress.currentLevel);

			if(!_TEMP_Progress.firstLaunch)
			{
				SZ3Achievements.PromptAuthentication();
			}
		}

        // Cleared so the next menu entry counts as a return from a level only if the level id is
        // set again.
        LevelConfig.levelId = -1;
        LevelConfig.reload = false;

		UIPersistentElements.instance.SetTopBarVisible(true);
		
		GRAds.onGameSoundToggled += ToggleMusic;
        SZ3Ads.onGameSoundToggled += ToggleMusic;
		
		yield return new WaitForSeconds(0.25f);
		
		music.Play();
	}

	private void OnDestroy()
    {
        GRAds.onGameSoundToggled -= ToggleMusic;

        SZ3Ads.onGameSoundToggled -= ToggleMusic; 

		// Unregisters only when the register has been created and its instance still exists.
		if(BackButtonRegister.created && BackButtonRegister.instance)
		{
			BackButtonRegister.instance.UnRegisterListener(this);
		}
	}
    
    private void OnApplicationPause(bool paused)
    {
        if(!paused)
        {
            SZ3Facebook.CheckEnterFromRequest();
        }
    }

	public void ShowLevelInfo(LevelInfo level)
	{
		UIPersistentElements.instance.levelInfo.Show(level, level.goalImages, OnPlayClicked);
	}

	public void ShowGateInfo(GateInfo gate, int currentGateLevel)
	{
		UIPersistentElements.instance.gateInfo.Show(gate, currentGateLevel, OnPlayClicked);
	}

	public void UnlockAllLevels()
	{
		_TEMP_Progress.progress.UnlockAll();

		Application.LoadLevel("menu");
	}

	public void OnHideTitleScreen()
	{
        if(CheckPunchCard())
            return;

        if(!_fromLevel)
		{
			SZ3Ads.Startup();
		}
	}

    /// <summary>
    /// A churn coin reward takes precedence over the punch card, which also needs the current level
    /// above 2 and a video available; true means a popup was shown.
    /// </summary>
    public bool CheckPunchCard()
    {
        int coins = ChurnReward.GiveReward();
        if(coins > 0)
        {
            UIPersistentElements.instance.churnReward.Show(coins);
            return true;
        }

        if(_TEMP_Progress.punchCard.rewardAvailable && _TEMP_Progress.progress.currentLevel > 2 && GRAds.videoAvailable)
        {
            UIPersistentElements.instance.punchCard.Show();
            return true;
        }

        return false;
    }

	public void OnLevelUpdated()
	{
		playButton.SetActive(true);
	}

	public void OnHideTitleScreenClicked()
	{
		// On first launch from a fresh start, the title click goes straight into the first level
		// instead of the map.
		if(_TEMP_Progress.firstLaunch && !_fromLevel)
		{
			LevelConfig.levelId = _TEMP_Progress.levelsDirectory.levels[0].levelId;
			
			OnPlayClicked();
			
			return;
		}
		
		BackButtonRegister.instance.RegisterListener(this);

		StartCoroutine(DelayedSetTheme());

		// The hide callback runs only the first time the title screen is hidden, so rewards and ad
		// startup are not repeated after a back press.
		if(_titleScreenHidden)
		{
			titleScreen.Hide();
		}
		else
		{
			titleScreen.Hide(OnHideTitleScreen);
        }

		_titleScreenHidden = true;
	}
	
	public void OnBackButtonClicked()
	{
		BackButtonRegister.instance.UnRegisterListener(this);

		titleScreen.Show();
	}

	protected void OnPlayClicked()
	{
        UIPersistentElements.instance.BeginLoadScene(DoLoadLevel);
    }

    protected void DoLoadLevel()
    {
        Application.LoadLevel("game");
    }

	/// <summary>
	/// Stores the mute state when sound is turned off and restores it when sound comes back, so a
	/// user mute survives ads.
	/// </summary>
	protected void ToggleMusic(bool on)
	{
		if(on)
		{
			music.mute = _wasMusicMuted;
		}
		else
		{
			_wasMusicMuted = music.mute;
			
			music.mute = true;
		}
	}

	protected IEnumerator DelayedSetTheme()
	{
		yield return 0;
	}
}
