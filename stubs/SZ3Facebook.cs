// Stand-in for the Facebook service: there is no sign-in here, so its calls only log.
using UnityEngine;

public static class SZ3Facebook
{
	public static void RefreshUserRequests()
	{
		Debug.Log("SZ3Facebook: RefreshUserRequests");
	}

	public static void CheckEnterFromRequest()
	{
		Debug.Log("SZ3Facebook: CheckEnterFromRequest");
	}
}
