using System.Collections;
using UnityEngine;

/// <summary>
/// One of the missions screen's tabs: the mission, its progress and the button that skips it.
/// </summary>
public class MissionTabObject : MonoBehaviour
{
	private const float COMPLETE_TIME = 1f;

	public tk2dUIItem SkipMissionButton;
	public tk2dTextMesh Description;
	public tk2dTextMesh Progress;
	[HideInInspector]
	public bool IsAnimating;

	public void UpdateWithMission(Mission mission, bool showSkip)
	{
		IsAnimating = false;
		Description.text = mission.Description;
		Progress.text = mission.Progress + "/" + mission.Goal;
		SkipMissionButton.gameObject.SetActive(showSkip);
	}

	/// <summary>
	/// Shows the finished mission as complete for a moment, then the next one.
	/// </summary>
	public void AnimateComplete(Mission next)
	{
		IsAnimating = true;
		Description.text = "Mission complete!";
		StartCoroutine(ShowNext(next));
	}

	private IEnumerator ShowNext(Mission next)
	{
		yield return new WaitForSeconds(COMPLETE_TIME);
		UpdateWithMission(next, true);
	}
}
