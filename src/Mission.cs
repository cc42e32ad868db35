using System;
using UnityEngine;

/// <summary>
/// A mission to finish in a run, and the missions' state: the three current missions, the rank with its stars
/// toward the next one, and the multiplier that the ranks have paid. Saved with PlayerData.SaveAll.
/// </summary>
public class Mission
{
	public enum RankReward
	{
		MULTIPLIER,
		COINS
	}

	public class Rank
	{
		public int StarsInLevel;
		public RankReward Reward;
		public int CoinReward;

		public Rank(int starsInLevel, RankReward reward, int coinReward)
		{
			StarsInLevel = starsInLevel;
			Reward = reward;
			CoinReward = coinReward;
		}
	}

	public string Description;
	public int Goal;
	public int Stars;
	public int Progress;
	public bool Skip;

	public static Mission[] OneStarMissions =
	{
		new Mission("Jump 10 times", 10, 1),
		new Mission("Collect 500 coins", 500, 1),
		new Mission("Dodge 20 obstacles", 20, 1),
		new Mission("Grind 3 rails", 3, 1),
		new Mission("Duck under 10 barriers", 10, 2),
		new Mission("Ride a mega ramp", 1, 2),
		new Mission("Collect 1000 coins in one run", 1000, 2),
		new Mission("Fly with the glider 3 times", 3, 2),
		new Mission("Grind 10 rails", 10, 3),
		new Mission("Jump 100 times", 100, 3),
		new Mission("Ride the helicopter 3 times", 3, 3),
		new Mission("Collect 5000 coins", 5000, 3)
	};

	public static Rank[] Ranks =
	{
		new Rank(3, RankReward.MULTIPLIER, 0),
		new Rank(4, RankReward.COINS, 1000),
		new Rank(5, RankReward.MULTIPLIER, 0),
		new Rank(6, RankReward.COINS, 2500),
		new Rank(7, RankReward.MULTIPLIER, 0),
		new Rank(8, RankReward.COINS, 5000)
	};

	public static int CurrentRank;
	public static int StarsInRank;
	public static int CurrentMultiplier;
	public static int CurrentMissionA;
	public static int CurrentMissionB;
	public static int CurrentMissionC;

	static Mission()
	{
		Load();
	}

	private Mission(string description, int goal, int stars)
	{
		Description = description;
		Goal = goal;
		Stars = stars;
	}

	/// <summary>
	/// Counts each finished mission's stars into the rank and moves its slot on to the next unused mission;
	/// when no unused mission is left, the finished mission starts over in its slot.
	/// </summary>
	public static void UpdateCurrentMissionSet()
	{
		CurrentMissionA = NextMission(CurrentMissionA);
		CurrentMissionB = NextMission(CurrentMissionB);
		CurrentMissionC = NextMission(CurrentMissionC);
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("CurrentRank", CurrentRank);
		PlayerPrefs.SetInt("StarsInRank", StarsInRank);
		PlayerPrefs.SetInt("CurrentMultiplier", CurrentMultiplier);
		PlayerPrefs.SetInt("CurrentMissionA", CurrentMissionA);
		PlayerPrefs.SetInt("CurrentMissionB", CurrentMissionB);
		PlayerPrefs.SetInt("CurrentMissionC", CurrentMissionC);
		for (int i = 0; i < OneStarMissions.Length; i++)
		{
			PlayerPrefs.SetInt("MissionProgress" + i, OneStarMissions[i].Progress);
			PlayerPrefs.SetInt("MissionSkip" + i, OneStarMissions[i].Skip ? 1 : 0);
		}
	}

	/// <summary>
	/// Reads the saved state back; a new player starts at the first rank on the first three missions.
	/// </summary>
	public static void Load()
	{
		CurrentRank = PlayerPrefs.GetInt("CurrentRank", 0);
		StarsInRank = PlayerPrefs.GetInt("StarsInRank", 0);
		CurrentMultiplier = PlayerPrefs.GetInt("CurrentMultiplier", 0);
		CurrentMissionA = PlayerPrefs.GetInt("CurrentMissionA", 0);
		CurrentMissionB = PlayerPrefs.GetInt("CurrentMissionB", 1);
		CurrentMissionC = PlayerPrefs.GetInt("CurrentMissionC", 2);
		for (int i = 0; i < OneStarMissions.Length; i++)
		{
			OneStarMissions[i].Progress = PlayerPrefs.GetInt("MissionProgress" + i, 0);
			OneStarMissions[i].Skip = PlayerPrefs.GetInt("MissionSkip" + i, 0) == 1;
		}
	}

	/// <summary>
	/// The slot's mission after this one: an unfinished mission stays; a finished one counts its stars once and
	/// gives way to the next unused mission, or, when none is left, starts over (progress 0, not skipped).
	/// </summary>
	private static int NextMission(int current)
	{
		int next = Math.Max(CurrentMissionA, Math.Max(CurrentMissionB, CurrentMissionC)) + 1;
		if (OneStarMissions[current].Progress < OneStarMissions[current].Goal)
		{
			return current;
		}
		AddStars(OneStarMissions[current].Stars);
		if (next >= OneStarMissions.Length)
		{
			OneStarMissions[current].Progress = 0;
			OneStarMissions[current].Skip = false;
			return current;
		}
		return next;
	}

	/// <summary>
	/// A full rank moves up and pays its reward, the multiplier for MULTIPLIER and its coins otherwise; the
	/// stars past it count toward the next rank. The last rank keeps every star.
	/// </summary>
	private static void AddStars(int stars)
	{
		StarsInRank += stars;
		while (CurrentRank < Ranks.Length - 1 && StarsInRank >= Ranks[CurrentRank].StarsInLevel)
		{
			StarsInRank -= Ranks[CurrentRank].StarsInLevel;
			if (Ranks[CurrentRank].Reward == RankReward.MULTIPLIER)
			{
				CurrentMultiplier++;
			}
			else
			{
				GameData.CoinsToSpend += Ranks[CurrentRank].CoinReward;
			}
			CurrentRank++;
		}
	}
}
