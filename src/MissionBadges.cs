using UnityEngine;

/// <summary>
/// The rank badges, one a level.
/// </summary>
public class MissionBadges : MonoBehaviour
{
	public static MissionBadges Instance;

	public GameObject[] Badges;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The badge of a level counted from 1; a level past the last badge gets the last one.
	/// </summary>
	public GameObject GetBadgeAtLevel(int level)
	{
		return Badges[System.Math.Min(level, Badges.Length) - 1];
	}
}
