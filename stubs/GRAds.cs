// Stand-in for the GR ad service: no ads play, and no rewarded video is available unless the host
// or a test says so.
using System;

public static class GRAds
{
	/// <summary>
	/// Raised with false when an ad takes the game's sound, and with true when it gives it back.
	/// </summary>
	public static Action<bool> onGameSoundToggled;

	public static bool videoAvailable;
}
