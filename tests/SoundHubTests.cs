/*
 * Calls the static GameAudioController methods and checks which clips the sound hub's AudioSources
 * and the camera's music source play. Played reads the "Sound: Audio plays " lines from the log,
 * so it shows order and details such as pitch. Playing reads the sources that play now. Riding
 * tests set the player's cell, timer and state on GameData before each call, because the loop
 * chosen depends on them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundHubTests : SceneTest
{
	private GameAudioController Audio
	{
		get { return Scene.Audio; }
	}

	/// <summary>
	/// The clips that the sound hub's sources play now.
	/// </summary>
	private List<AudioClip> Playing()
	{
		// Reads every AudioSource on the hub's object, so more than one playing clip would show
		// up.
		return Audio.gameObject.GetComponents<AudioSource>().Where(source => source.isPlaying).Select(source => source.clip).ToList();
	}

	/// <summary>
	/// The clips the sound hub has started, each with what was said of it (looping, pitch).
	/// </summary>
	private List<string> Played()
	{
		return Reported("Sound: Audio plays ");
	}

	[Fact]
	public void OneShotsPlayAClipOfTheirKind()
	{
		GameAudioController.PlayJump();
		GameAudioController.PlayObstacleHit(AGObstacleDefinition.HitSound.HIT_SIGN);
		GameAudioController.PlayObstacleHit(AGObstacleDefinition.HitSound.DEFAULT);
		GameAudioController.PlayCarSkid();

		// Assert.Collection also checks the order and that no other sound was logged.
		Assert.Collection(Played(), jump => Assert.StartsWith("Jumps ", jump), sign => Assert.StartsWith("SignHits ", sign), hit => Assert.StartsWith("DefaultHits ", hit), skid => Assert.Equal("CarSkid", skid));
		// DEFAULT has no idle sound, so null comes back.
		Assert.Null(GameAudioController.GetIdleSound(AGObstacleDefinition.IdleSound.DEFAULT));
		Assert.Contains(GameAudioController.GetIdleSound(AGObstacleDefinition.IdleSound.BUS_STATIONARY), Audio.BusStationarys);
	}

	[Fact]
	public void GameOverTimerLoopsUntilStopped()
	{
		GameAudioController.PlayGameOverTimer();
		Wait(3f);
		Assert.Contains(Audio.GameOverTimer, Playing());

		GameAudioController.StopGameOverTimer();
		Assert.Empty(Playing());
	}

	[Fact]
	public void LandingSkidsFromOneSecondInTheAir()
	{
		// Exactly one second in the air already skids; 0.99 is a plain landing.
		GameAudioController.PlayLand(1.0f);
		GameAudioController.PlayLand(0.99f);

		Assert.Collection(Played(), skid => Assert.StartsWith("SkidLands ", skid), land => Assert.StartsWith("Lands ", land));
	}

	[Fact]
	public void MegaRampStartIsFemaleForSlotsThreeToFive()
	{
		foreach (int slot in new[] { 2, 3, 5, 6 })
		{
			PlayerData.CharacterSelected = slot;
			GameAudioController.PlayMegaRampStart();
		}

		// Only the first word of each line, the clip name, is compared; slot 4 is not played here.
		Assert.Equal(new[] { "MaleMegaRamps", "FemaleMegaRamps", "FemaleMegaRamps", "MaleMegaRamps" }, Played().Select(clip => clip.Split(' ')[0]));
	}

	[Fact]
	public void CoinPitchRisesForQuickCoinsAndIsBackAfterAPause()
	{
		// The first coin comes after a pause, so it starts at normal pitch.
		Wait(1f);
		GameAudioController.PlayCoin(true);
		Wait(0.3f);
		GameAudioController.PlayCoin(true);
		Wait(0.3f);
		GameAudioController.PlayCoin(true);
		Wait(1f);
		GameAudioController.PlayCoin(true);
		GameAudioController.PlayCoin(false);

		// Coins 0.3 seconds apart raise the pitch 0.05 each time; after a one-second pause it is
		// back to normal, and PlayCoin(false) never gets a pitch.
		Assert.Equal(new[] { "MoneyChings 1", "MoneyChings 1, pitch 1.05", "MoneyChings 1, pitch 1.10", "MoneyChings 1", "MoneyChings 1" }, Played());
	}

	[Fact]
	public void MusicPlaysOnTheCameraSource()
	{
		AudioSource music = Scene.Camera.audio;
		GameAudioController.PlayMainMusic();
		GameAudioController.PlayMainMusic();
		// The second call logs nothing, so music that is already playing is not restarted.
		Assert.Equal(new[] { "MainMusic, looping" }, Reported("Sound: Main Camera plays "));
		Assert.True(music.isPlaying);

		GameAudioController.PlayAmbientStreet();
		Assert.Equal(Audio.AmbientNoise, music.clip);
		GameAudioController.PauseMusic();
		Assert.True(music.mute);
		GameAudioController.ResumeMusic();
		Assert.False(music.mute);

		GameAudioController.SetVolume(0.5f);
		AudioManager.MusicMuted = true;
		GameAudioController.SetVolume(0.2f);
		// While music is muted, SetVolume leaves the earlier 0.5 in place.
		Assert.Equal(0.5f, music.volume);
	}

	[Fact]
	public void RidingLoopsChangeOnlyWithTheRideState()
	{
		// The next cell is a mega ramp, which with PlayerTimer 0.5 makes running play WoodRamp.
		GameData.PlayerCurrentCell = new TrackCell { NextCell = new TrackCell { CellType = enCellType.Mega_Ramp } };
		GameAudioController.PlayRiding(true, PlayerState.Grinding);
		GameAudioController.PlayRiding(true, PlayerState.Grinding);
		// The same state twice starts the loop only once.
		Assert.Single(Played());
		Assert.Equal(new[] { Audio.CurrentGrind }, Playing());

		GameAudioController.PlayRiding(false, PlayerState.Flying);
		Assert.Equal(new[] { Audio.Flying }, Playing());

		GameData.PlayerTimer = 0.5f;
		GameAudioController.PlayRiding(true, PlayerState.Running);
		Assert.Equal(new[] { Audio.WoodRamp }, Playing());

		GameAudioController.PlayRiding(true, PlayerState.Dead);
		// A dead player has no riding loop at all.
		Assert.Empty(Playing());
	}

	[Fact]
	public void EachRideStateLoopsItsOwnSound()
	{
		GameData.PlayerCurrentCell = new TrackCell { NextCell = new TrackCell() };
		GameAudioController.PlayRiding(true, PlayerState.Running);
		Assert.Equal(new[] { Audio.RideNormal }, Playing());
		GameAudioController.PlayRiding(true, PlayerState.OnHill);
		Assert.Equal(new[] { Audio.RidePower }, Playing());
		GameAudioController.PlayRiding(false, PlayerState.Running);
		// In the air, running freewheels instead of riding normally.
		Assert.Equal(new[] { Audio.RideFreewheel }, Playing());
	}

	[Fact]
	public void CountdownClipsPlayUnderTheirOwnNames()
	{
		GameAudioController.PlayCountdown();
		GameAudioController.PlayCountdownGo();

		Assert.Equal(new[] { "Countdown", "CountdownGo" }, Played());
	}

	[Fact]
	public void ResetSoundsStopsEveryLoopAndTheNextRideStartsAgain()
	{
		GameAudioController.PlayRiding(false, PlayerState.Flying);
		Audio.ResetSounds();
		Assert.Empty(Playing());

		GameAudioController.PlayRiding(false, PlayerState.Flying);
		// ResetSounds clears the remembered ride state too, so the same state starts its loop
		// again.
		Assert.Equal(new[] { Audio.Flying }, Playing());
	}

	[Fact]
	public void AnAdVideoMutesAllSoundUntilItEnds()
	{
		UnityPlayer.RunFrame(0.1f);
		GameAudioController.PlayMainMusic();
		GameAudioController.PlayGameOverTimer();
		AudioSource timer = Audio.gameObject.GetComponent<AudioSource>();
		bool mutedDuringVideo = false;
		// Records the mute flags at the moment the video reports back, before they are restored.
		Scene.Ads.OnVideoWatched += placement => mutedDuringVideo = Scene.Camera.audio.mute && timer.mute;

		Scene.Ads.ShowVideo("test");
		Assert.True(mutedDuringVideo);
		Assert.False(Scene.Camera.audio.mute);
		Assert.False(timer.mute);

		GameAudioController.PauseMusic();
		Scene.Ads.ShowVideo("test");
		// Music paused before the video stays muted after it.
		Assert.True(Scene.Camera.audio.mute);
	}
}
