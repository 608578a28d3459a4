using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The level directory and the player's saved progress, kept here for now.
/// </summary>
public static class _TEMP_Progress
{
	public class LevelsDirectory : ScriptableObject
	{
		/// <summary>
		/// The levels in map order.
		/// </summary>
		public LevelInfo[] levels;

		protected Dictionary<int, LevelInfo> _organizedLevels;

		/// <summary>
		/// The same levels, indexed by levelId.
		/// </summary>
		public Dictionary<int, LevelInfo> organizedLevels
		{
			get
			{
				if(_organizedLevels == null)
				{
					_organizedLevels = new Dictionary<int, LevelInfo>();
					foreach(LevelInfo level in levels)
					{
						_organizedLevels[level.levelId] = level;
					}
				}
				return _organizedLevels;
			}
		}
	}

	public class Progress
	{
		public const string currentLevelKey = "currentLevel";

		public int currentLevel
		{
			get { return PlayerPrefs.GetInt(currentLevelKey); }
			set { PlayerPrefs.SetInt(currentLevelKey, value); }
		}

		public void UnlockAll()
		{
			currentLevel = levelsDirectory.levels.Length - 1;
		}
	}

	public class PunchCard
	{
		public const string nextPunchTimeKey = "nextPunchTime";

		/// <summary>
		/// True once the stored next punch time has come, or when none is stored. Dates are stored
		/// as LootCrateManager stores them.
		/// </summary>
		public bool rewardAvailable
		{
			get { return DateTime.UtcNow >= DateTime.Parse(PlayerPrefs.GetString(nextPunchTimeKey, DateTime.UtcNow.ToString())); }
		}
	}

	public static LevelsDirectory levelsDirectory = Resources.Load<LevelsDirectory>("levels");

	public static Progress progress = new Progress();

	public static PunchCard punchCard = new PunchCard();

	/// <summary>
	/// No level has been played yet.
	/// </summary>
	public static bool firstLaunch
	{
		get { return progress.currentLevel == 0; }
	}
}
