using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on a pool of AudioSources on its object: one-shots, loops, and the coin clip at a
/// pitch that rises for each coin taken soon after the last.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private const float PITCH_STEP = 0.05f;
	private const float MAX_PITCH = 2f;

	public static AudioManager Manager;
	public static bool MusicMuted;

	private List<AudioSource> m_Sources = new List<AudioSource>();
	private bool m_PausedForVideo;
	private bool m_MusicMutedBeforeVideo;

	void Awake()
	{
		Manager = this;
	}

	public void PlaySound(AudioClip clip)
	{
		Play(clip, false, 1f);
	}

	/// <summary>
	/// Loops the clip until StopSound; a clip that is looping already is left as it is.
	/// </summary>
	public void PlaySoundLooping(AudioClip clip)
	{
		if (!m_Sources.Exists(source => source.clip == clip && source.loop && source.isPlaying))
		{
			Play(clip, true, 1f);
		}
	}

	/// <summary>
	/// Stops every source playing the clip; null is no clip and stops nothing.
	/// </summary>
	public void StopSound(AudioClip clip)
	{
		foreach (AudioSource source in m_Sources)
		{
			if (clip != null && source.clip == clip)
			{
				source.Stop();
			}
		}
	}

	/// <summary>
	/// A coin within TIME_BEFORE_COIN_RESET of the last one plays a step higher; after a longer pause the
	/// pitch is back to normal.
	/// </summary>
	public void PlaySoundWithIncreasingPitch(AudioClip clip)
	{
		GameAudioController controller = GameAudioController.Instance;
		if (Time.time - controller.timeSinceLastCoinIncrease < GameAudioController.TIME_BEFORE_COIN_RESET)
		{
			controller.currentCoin++;
		}
		else
		{
			controller.currentCoin = 0;
		}
		Play(clip, false, Mathf.Min(1f + controller.currentCoin * PITCH_STEP, MAX_PITCH));
	}

	/// <summary>
	/// Silences every sound and the music while an ad video plays.
	/// </summary>
	public void PauseSoundForVideo()
	{
		m_PausedForVideo = true;
		m_MusicMutedBeforeVideo = Camera.main.audio.mute;
		Camera.main.audio.mute = true;
		foreach (AudioSource source in m_Sources)
		{
			source.mute = true;
		}
	}

	/// <summary>
	/// Gives the sound back after the video, the music as it was before it.
	/// </summary>
	public void RestoreSound()
	{
		m_PausedForVideo = false;
		Camera.main.audio.mute = m_MusicMutedBeforeVideo;
		foreach (AudioSource source in m_Sources)
		{
			source.mute = false;
		}
	}

	private void Play(AudioClip clip, bool loop, float pitch)
	{
		AudioSource source = m_Sources.Find(free => !free.isPlaying);
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			m_Sources.Add(source);
		}
		source.clip = clip;
		source.loop = loop;
		source.pitch = pitch;
		source.mute = m_PausedForVideo;
		source.Play();
	}
}
