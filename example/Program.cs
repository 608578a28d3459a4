/*
 * Runs the menu scene once outside the engine and prints its state after four steps: launch, a
 * title tap, the level info popup played, and a reload of the menu from a level. An argument first
 * sets the saved current level, so the run starts past the first launch.
 */
using UnityEngine;
using System;

/// <summary>
/// Starts the menu scene: a first launch, or with an argument the current level of a saved game.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if(args.Length > 0)
		{
			_TEMP_Progress.progress.currentLevel = int.Parse(args[0]);
		}
		MenuScene.CreatePersistentElements();
		Application.LoadLevel("menu");
		Menu menu = MenuScene.Load(null);
		Print("menu started", menu);

		menu.OnHideTitleScreenClicked();
		Print("title screen tapped", menu);

		// A first-launch title tap already loads the game scene, so the popup step runs only while
		// the menu is still loaded.
		if(Application.loadedLevelName == "menu")
		{
			menu.ShowLevelInfo(_TEMP_Progress.levelsDirectory.levels[_TEMP_Progress.progress.currentLevel]);
			UIPersistentElements.instance.levelInfo.Play();
			Print("level info played", menu);
		}

		Application.LoadLevel("menu");
		menu = MenuScene.Load(menu);
		Print("menu loaded from the level", menu);
	}

	private static void Print(string step, Menu menu)
	{
		Console.WriteLine("{0}: title visible {1}, play button active {2}, map at {3}, music playing {4}, scene {5}, LevelConfig.levelId {6}",
			step, menu.titleScreen.visible, menu.playButton.activeSelf, menu.map.transform.position.y, menu.music.isPlaying, Application.loadedLevelName, LevelConfig.levelId);
	}
}
