// Stand-in for the achievements service: there is no sign-in here, so it only logs the prompt.
using UnityEngine;

public static class SZ3Achievements
{
	public static void PromptAuthentication()
	{
		Debug.Log("SZ3Achievements: PromptAuthentication");
	}
}
