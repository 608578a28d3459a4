using UnityEngine;
using System;

/// <summary>
/// Coins for a player who comes back after a long break.
/// </summary>
public static class ChurnReward
{
	public const int rewardCoins = 100;

	public const int breakDays = 7;

	public const string lastPlayTimeKey = "lastPlayTime";

	public const string coinsKey = "coins";

	/// <summary>
	/// Adds the reward to the saved coins and returns it when the last play was breakDays ago or
	/// more, else returns 0. Either way now becomes the last play time. Dates are stored as
	/// LootCrateManager stores them.
	/// </summary>
	public static int GiveReward()
	{
		DateTime lastPlayTime = DateTime.Parse(PlayerPrefs.GetString(lastPlayTimeKey, DateTime.UtcNow.ToString()));
		PlayerPrefs.SetString(lastPlayTimeKey, DateTime.UtcNow.ToString());
		if(DateTime.UtcNow - lastPlayTime < TimeSpan.FromDays(breakDays))
		{
			return 0;
		}
		PlayerPrefs.SetInt(coinsKey, PlayerPrefs.GetInt(coinsKey) + rewardCoins);
		return rewardCoins;
	}
}
