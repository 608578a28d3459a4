/*
 * Tracks loot crate points, the cooldown before the next crate and the live crate, keeping all
 * three in PlayerPrefs as ints and date strings. The static constructor restores them and ties
 * crate purchase to CollectCrate. DropCrate adds points and drops a crate only when no crate is
 * live, the store item is available, enough points exist and the cooldown has passed.
 */
using UnityEngine;
using System;

public static class LootCrateManager
{
    public const int lootCrateDuration = 3600;//seconds -> 1 hour
    public const int nextCrateCooldown = 1 * 24 * 3600;//(days * hours * seconds) -> 1 day
    public const int lootCrateRequiredPoints = 10;
    public const int winLevelPoints = 2;
    public const int winChallengePoints = 1;
    public const int loseLevelPoints = 2;//lose challenge does not give crate points

    public const string lootCrateTimeKey = "lootCrateTime";
    public const string nextCrateTimeKey = "nextCrateTime";
    public const string cratePointsKey = "cratePoints";

    public static bool lootCrateEnabled = false;

    public static  int cratePoints { get; private set; }

    public static DateTime nextCrateTime { get; private set; }

    private static LootCrate _currentCrate = null;
    /// <summary>
    /// Reading this clears an expired crate, so callers never get one past its expiry.
    /// </summary>
    public static LootCrate currentCrate 
    {
        get
        {
            if (_currentCrate == null)
                return null;

            if (_currentCrate.expired)
                _currentCrate = null;

            return _currentCrate;
        }
    }

    static LootCrateManager()
    {
        // With no saved value the next crate time is now, so the first crate has no cooldown.
        nextCrateTime = DateTime.Parse(PlayerPrefs.GetString(nextCrateTimeKey, DateTime.UtcNow.ToString()));

        cratePoints = PlayerPrefs.GetInt(cratePointsKey, 0);

        // The default lies a day in the past, so no crate is restored unless a saved expiry is
        // still in the future.
        DateTime expirationTime = DateTime.Parse(PlayerPrefs.GetString(lootCrateTimeKey, DateTime.UtcNow.AddDays(-1).ToString()));
        if (expirationTime > DateTime.UtcNow)
        {
            _currentCrate = GetCrate(expirationTime);
        }

        SZ3IAP.lootCrate.onPurchased += CollectCrate;
    }

    public static LootCrate DropLevelWinCrate()
    {
        return DropCrate(winLevelPoints);
    }

    public static LootCrate DropChallengeWinCrate()
    {
        return DropCrate(winChallengePoints);
    }

    public static LootCrate DropLevelLoseCrate()
    {
        return DropCrate(loseLevelPoints);
    }

    /// <summary>
    /// Points are added and saved before the crate checks, so they accumulate even when no crate
    /// drops; for example, five level results of 2 points each reach the 10 required. While
    /// lootCrateEnabled is false, no points are added.
    /// </summary>
    public static LootCrate DropCrate(int points)
    {
        if (!lootCrateEnabled)
            return null;

        cratePoints += points;
        PlayerPrefs.SetInt(cratePointsKey, cratePoints);

        if (currentCrate != null)
            return null;

        if (!SZ3IAP.lootCrate.available)
            return null;

        if (cratePoints < lootCrateRequiredPoints)
            return null;

        if (DateTime.UtcNow < nextCrateTime)
            return null;

        // A drop starts the day-long cooldown, resets points and opens a one-hour crate, then
        // saves all three.
        nextCrateTime = DateTime.UtcNow.AddSeconds(nextCrateCooldown);
        cratePoints = 0;
        _currentCrate = GetCrate(DateTime.UtcNow.AddSeconds(lootCrateDuration));

        PlayerPrefs.SetString(nextCrateTimeKey, nextCrateTime.ToString());
        PlayerPrefs.SetInt(cratePointsKey, cratePoints);

        PlayerPrefs.SetString(lootCrateTimeKey, currentCrate.expirationTime.ToString());

        return currentCrate;
    }

    /// <summary>
    /// Stores an expiry one second in the past, so the next launch does not restore the collected
    /// crate.
    /// </summary>
    static void CollectCrate()
    {
        _currentCrate = null;
        DateTime expirationTime = DateTime.UtcNow.AddSeconds(-1);
        PlayerPrefs.SetString(lootCrateTimeKey, expirationTime.ToString());
    }

    static LootCrate GetCrate(DateTime expirationTime)
    {
        return new LootCrate(SZ3IAP.lootCrate, expirationTime);
    }
}
