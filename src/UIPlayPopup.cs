using UnityEngine;
using System;

/// <summary>
/// A popup that offers a level, or a gate's level, to play. Play chooses that level in
/// LevelConfig, so the menu knows on coming back which level was played.
/// </summary>
public class UIPlayPopup : TweenVisible
{
	public int levelId;

	public string[] goalImages;

	protected Action _onPlay;

	public void Show(LevelInfo level, string[] goalImages, Action onPlay)
	{
		this.goalImages = goalImages;
		Show(level.levelId, onPlay);
	}

	public void Show(GateInfo gate, int currentGateLevel, Action onPlay)
	{
		Show(gate.levels[currentGateLevel], onPlay);
	}

	protected void Show(int levelId, Action onPlay)
	{
		this.levelId = levelId;
		_onPlay = onPlay;
		Show();
	}

	public void Play()
	{
		LevelConfig.levelId = levelId;
		_onPlay();
	}
}
