// Stand-in for the game's ad service (a rewarded-video ad network), which is not rebuilt here: no ad is
// fetched or shown. A video is there while VideosReady says so, and showing one reports it and raises
// shown, watched and dismissed in turn, as a video watched to its end does.
using System;
using UnityEngine;

public class AVUnityAdsManager : MonoBehaviour
{
	public static AVUnityAdsManager Instance;

	public event Action OnVideoShown;
	public event Action OnVideoDismissed;
	public event Action<string> OnVideoWatched;

	/// <summary>
	/// Whether the ad network has a video to show; the host sets it.
	/// </summary>
	public bool VideosReady = true;

	void Awake()
	{
		Instance = this;
	}

	public bool VideoAvailable(string placement)
	{
		return VideosReady;
	}

	public void ShowVideo(string placement)
	{
		if (!VideoAvailable(placement))
		{
			return;
		}
		Debug.Log("Ads: video " + placement + " shown");
		if (OnVideoShown != null)
		{
			OnVideoShown();
		}
		if (OnVideoWatched != null)
		{
			OnVideoWatched(placement);
		}
		Debug.Log("Ads: video " + placement + " dismissed");
		if (OnVideoDismissed != null)
		{
			OnVideoDismissed();
		}
	}
}
