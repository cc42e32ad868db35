// Stand-in for the Google Play Games sign-in and achievements service, which is not rebuilt here: signing in
// is reported and takes at once, and showing the achievements is reported.
using UnityEngine;

public static class AVGooglePlayInterface
{
	private static bool s_SignedIn;

	public static bool IsSignedIn()
	{
		return s_SignedIn;
	}

	public static void SignIn()
	{
		Debug.Log("Google Play: signed in");
		s_SignedIn = true;
	}

	public static void ShowAchievements()
	{
		Debug.Log("Google Play: achievements shown");
	}
}
