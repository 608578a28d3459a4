// Stand-in for the level-update server: there is no server to ask, so it reports at once that
// nothing is new.
using System;

public static class LevelUpdater
{
	public static void UpdateLevelData(Action onDone, Action onFailed)
	{
		onDone();
	}
}
