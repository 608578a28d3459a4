// Stand-in for the SZ3 ad service: Startup only records and logs that ads were started.
using System;
using UnityEngine;

public static class SZ3Ads
{
	/// <summary>
	/// Raised with false when an ad takes the game's sound, and with true when it gives it back.
	/// </summary>
	public static Action<bool> onGameSoundToggled;

	public static bool started;

	public static void Startup()
	{
		started = true;
		Debug.Log("SZ3Ads: started");
	}
}
