using System;
using UnityEngine;

/// <summary>
/// The player's saved choices, money and mission state, kept in PlayerPrefs.
/// </summary>
public static class PlayerData
{
	private const int MAX_GEM_VIDEOS_A_DAY = 5;

	public static int CharacterSelected
	{
		get { return PlayerPrefs.GetInt("CharacterSelected", 0); }
		set { PlayerPrefs.SetInt("CharacterSelected", value); }
	}

	public static int BikeSelected
	{
		get { return PlayerPrefs.GetInt("BikeSelected", 0); }
		set { PlayerPrefs.SetInt("BikeSelected", value); }
	}

	public static int CharacterCostumeSelected
	{
		get { return PlayerPrefs.GetInt("CharacterCostumeSelected", 0); }
		set { PlayerPrefs.SetInt("CharacterCostumeSelected", value); }
	}

	public static int ShownMonthlyPopup
	{
		get { return PlayerPrefs.GetInt("ShownMonthlyPopup", 0); }
		set { PlayerPrefs.SetInt("ShownMonthlyPopup", value); }
	}

	public static int SignedInToFacebook
	{
		get { return PlayerPrefs.GetInt("SignedInToFacebook", 0); }
		set { PlayerPrefs.SetInt("SignedInToFacebook", value); }
	}

	public static int Gems
	{
		get { return PlayerPrefs.GetInt("Gems", 0); }
		set { PlayerPrefs.SetInt("Gems", value); }
	}

	public static int Coins
	{
		get { return PlayerPrefs.GetInt("Coins", 0); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}

	/// <summary>
	/// Counts a watched gem video toward today's limit.
	/// </summary>
	public static void GemVideoWatched()
	{
		PlayerPrefs.SetInt("GemVideosWatched", GemVideosWatchedToday() + 1);
		PlayerPrefs.SetInt("GemVideoDay", Today());
	}

	public static bool CanShowGemVideo()
	{
		return GemVideosWatchedToday() < MAX_GEM_VIDEOS_A_DAY;
	}

	/// <summary>
	/// Writes the money of the run, the missions and every other value to the saved file.
	/// </summary>
	public static void SaveAll()
	{
		Coins = GameData.CoinsToSpend;
		Gems = GameData.GemsToSpend;
		Mission.Save();
		PlayerPrefs.Save();
	}

	private static int GemVideosWatchedToday()
	{
		return PlayerPrefs.GetInt("GemVideoDay", 0) == Today() ? PlayerPrefs.GetInt("GemVideosWatched", 0) : 0;
	}

	private static int Today()
	{
		return int.Parse(DateTime.Now.ToString("yyyyMMdd"));
	}
}
