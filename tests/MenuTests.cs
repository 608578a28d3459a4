/*
 * Drives the menu scene through MenuScene as the engine would, on saved progress and static state
 * that each test sets. Each test reads the outcome from the scene's objects, PlayerPrefs,
 * LevelConfig, the loaded scene name and the console log. The tests cover title taps, the back
 * key, popups, the punch card check, ad sound events and pausing.
 */
using UnityEngine;
using System;
using System.IO;
using Xunit;

// The scripts share the engine's static state, as in Unity, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the menu scene as the example does, on the saved progress it puts in PlayerPrefs.
/// </summary>
public class MenuTests
{
	private StringWriter _log = new StringWriter();

	private UIPersistentElements _ui;

	/// <summary>
	/// xUnit runs this before each test. It resets the statics the menu reads and writes, sends
	/// console output, where the stubs log, to _log, and makes a fresh persistent UI.
	/// </summary>
	public MenuTests()
	{
		PlayerPrefs.DeleteAll();
		LevelConfig.levelId = -1;
		Application.loadedLevelName = null;
		GRAds.videoAvailable = false;
		GRAds.onGameSoundToggled = null;
		SZ3Ads.onGameSoundToggled = null;
		SZ3Ads.started = false;
		Console.SetOut(_log);
		MenuScene.CreatePersistentElements();
		_ui = UIPersistentElements.instance;
	}

	private static void SetLastPlayed(int daysAgo)
	{
		// The time is stored as DateTime text, the form ChurnReward parses; 8 days passes its
		// 7-day break.
		PlayerPrefs.SetString(ChurnReward.lastPlayTimeKey, DateTime.UtcNow.AddDays(-daysAgo).ToString());
	}

	[Fact]
	public void FreshLaunchShowsPlayButtonMapTopBarAndMusic()
	{
		LevelConfig.reload = true;
		_ui.topBar.SetActive(false);
		Menu first = MenuScene.Load(null);
		// On a first launch, with progress 0, the menu does not prompt sign-in, and it clears
		// LevelConfig.reload.
		Assert.DoesNotContain("PromptAuthentication", _log.ToString());
		Assert.False(LevelConfig.reload);

		_TEMP_Progress.progress.currentLevel = 2;
		Menu menu = MenuScene.Load(first);
		Assert.True(menu.playButton.activeSelf);
		// -8 is sectionHeight 4 times -2, so section 2 is in view.
		Assert.Equal(-8f, menu.map.transform.position.y);
		Assert.True(_ui.topBar.activeSelf);
		Assert.Contains("PromptAuthentication", _log.ToString());
		Assert.True(menu.music.isPlaying);
		Assert.Equal(-1, LevelConfig.levelId);
	}

	[Fact]
	public void ComingBackFromALevelScrollsToItsSection()
	{
		_TEMP_Progress.progress.currentLevel = 3;
		SetLastPlayed(8);
		_ui.loadingScreen.visible = true;
		LevelConfig.levelId = 102;
		Menu menu = MenuScene.Load(null);
		Assert.False(menu.titleScreen.visible);
		Assert.False(_ui.loadingScreen.visible);
		// Coming back from level 102 scrolls to its section: -4 is section 1 at 4 units each, and
		// 201 below gives -12, section 3.
		Assert.Equal(-4f, menu.map.transform.position.y);
		// The last play was 8 days ago, so the load shows the churn reward.
		Assert.True(_ui.churnReward.visible);
		MenuScene.PressKey(KeyCode.Escape);
		Assert.True(menu.titleScreen.visible);

		LevelConfig.levelId = 201;
		menu = MenuScene.Load(menu);
		Assert.Equal(-12f, menu.map.transform.position.y);
	}

	[Fact]
	public void FirstLaunchTitleTapStartsTheFirstLevel()
	{
		Menu menu = MenuScene.Load(null);
		menu.OnHideTitleScreenClicked();
		// On a first launch, the tap plays level 101 at once, in the game scene, behind the
		// loading screen.
		Assert.Equal(101, LevelConfig.levelId);
		Assert.True(_ui.loadingScreen.visible);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void TitleTapHidesItAndOnlyTheFirstHideStartsAdsOrAReward()
	{
		_TEMP_Progress.progress.currentLevel = 3;
		Menu menu = MenuScene.Load(null);
		menu.OnHideTitleScreenClicked();
		Assert.False(menu.titleScreen.visible);
		Assert.True(SZ3Ads.started);

		SZ3Ads.started = false;
		SetLastPlayed(8);
		MenuScene.PressKey(KeyCode.Escape);
		// A second hide in the same menu shows no churn reward, even with 8 days since the last
		// play.
		menu.OnHideTitleScreenClicked();
		Assert.False(menu.titleScreen.visible);
		Assert.False(_ui.churnReward.visible);

		// A reloaded menu shows the reward on its first hide, but the ads stay unstarted across
		// the reload.
		menu = MenuScene.Load(menu);
		menu.OnHideTitleScreenClicked();
		Assert.True(_ui.churnReward.visible);
		Assert.False(SZ3Ads.started);
	}

	[Fact]
	public void BackKeyShowsTheTitleAndUnregisters()
	{
		_TEMP_Progress.progress.currentLevel = 3;
		Menu menu = MenuScene.Load(null);
		menu.OnHideTitleScreenClicked();
		MenuScene.PressKey(KeyCode.Escape);
		Assert.True(menu.titleScreen.visible);

		menu.titleScreen.visible = false;
		// The menu took itself off the register on the first back key, so a second press leaves
		// the title hidden.
		MenuScene.PressKey(KeyCode.Escape);
		Assert.False(menu.titleScreen.visible);
	}

	[Fact]
	public void InfoPopupsPlayTheirLevel()
	{
		Menu menu = MenuScene.Load(null);
		LevelInfo level = _TEMP_Progress.levelsDirectory.levels[2];
		menu.ShowLevelInfo(level);
		Assert.True(_ui.levelInfo.visible);
		Assert.Equal(level.goalImages, _ui.levelInfo.goalImages);
		_ui.levelInfo.Play();
		Assert.Equal(103, LevelConfig.levelId);
		Assert.Equal("game", Application.loadedLevelName);

		// A gate offers the level at the given position in its list: position 1 gives 201.
		menu.ShowGateInfo(new GateInfo { levels = new[] { 104, 201 } }, 1);
		Assert.True(_ui.gateInfo.visible);
		_ui.gateInfo.Play();
		Assert.Equal(201, LevelConfig.levelId);
	}

	[Fact]
	public void UnlockAllLevelsReachesTheLastAndReloadsTheMenu()
	{
		MenuScene.Load(null).UnlockAllLevels();
		Assert.Equal(_TEMP_Progress.levelsDirectory.levels.Length - 1, _TEMP_Progress.progress.currentLevel);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void PunchCardCheckShowsChurnRewardThenPunchCardThenNothing()
	{
		Menu menu = MenuScene.Load(null);
		SetLastPlayed(8);
		Assert.True(menu.CheckPunchCard());
		Assert.Equal(ChurnReward.rewardCoins, _ui.churnReward.coins);
		Assert.Equal(ChurnReward.rewardCoins, PlayerPrefs.GetInt(ChurnReward.coinsKey));

		_TEMP_Progress.progress.currentLevel = 3;
		GRAds.videoAvailable = true;
		// The churn reward was already taken, so with level 3 and a video available the check
		// shows the punch card.
		Assert.True(menu.CheckPunchCard());
		Assert.True(_ui.punchCard.visible);

		_TEMP_Progress.progress.currentLevel = 2;
		// Level 2 shows nothing, nor does level 3 while the next punch time is an hour away; the
		// coins stay at one reward.
		Assert.False(menu.CheckPunchCard());
		_TEMP_Progress.progress.currentLevel = 3;
		PlayerPrefs.SetString(_TEMP_Progress.PunchCard.nextPunchTimeKey, DateTime.UtcNow.AddHours(1).ToString());
		Assert.False(menu.CheckPunchCard());
		Assert.Equal(ChurnReward.rewardCoins, PlayerPrefs.GetInt(ChurnReward.coinsKey));
	}

	[Fact]
	public void AdsMuteTheMusicUntilTheyEndAndOnDestroyStopsListening()
	{
		Menu menu = MenuScene.Load(null);
		GRAds.onGameSoundToggled(false);
		Assert.True(menu.music.mute);
		GRAds.onGameSoundToggled(true);
		Assert.False(menu.music.mute);

		menu.music.mute = true;
		// Music muted beforehand stays muted after SZ3Ads takes the sound and gives it back.
		SZ3Ads.onGameSoundToggled(false);
		SZ3Ads.onGameSoundToggled(true);
		Assert.True(menu.music.mute);

		menu.SendMessage("OnDestroy");
		Assert.Null(GRAds.onGameSoundToggled);
		Assert.Null(SZ3Ads.onGameSoundToggled);
	}

	[Fact]
	public void ResumingChecksForAFacebookRequest()
	{
		Menu menu = MenuScene.Load(null);
		// Only resuming, with pause false, checks for an entry from a Facebook request.
		menu.SendMessage("OnApplicationPause", true);
		Assert.DoesNotContain("CheckEnterFromRequest", _log.ToString());
		menu.SendMessage("OnApplicationPause", false);
		Assert.Contains("CheckEnterFromRequest", _log.ToString());
	}
}
