using UnityEngine;

public static class AVUtility
{
	/// <summary>
	/// Moves the object to localPosition over time seconds, easing in and out.
	/// </summary>
	public static void TweenPositionEaseInOut(GameObject go, float time, Vector3 localPosition)
	{
		TweenPosition.Begin(go, time, localPosition).method = UITweener.Method.EaseInOut;
	}
}
