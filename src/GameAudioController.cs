/*
 * Holds the game's audio clips, assigned on the component, and offers static one-call helpers that
 * send them to AudioManager.Manager or to the main camera's AudioSource. Awake stores the
 * component in the static Instance, which most helpers read, so those helpers work only after
 * Awake. Start then hooks ad-video events to pause and restore sound. Clips from arrays are picked
 * at random on each call, and looping sounds are started and stopped by clip reference. PlayRiding
 * keeps a private ride state so that each change of riding mode starts one loop and stops the
 * rest; ResetSounds clears that state.
 */
using UnityEngine;

public class GameAudioController : MonoBehaviour {
	
	/// <summary>
	/// PlayCoin only ever plays element 0, so the array must hold at least one clip.
	/// </summary>
	public AudioClip[] MoneyChings;
	
	public AudioClip MenuForward;
	public AudioClip MenuBack;
	public AudioClip MenuBongoTry;
	public AudioClip FacebookOpen;
	public AudioClip ShopUpgrade;
	public AudioClip MenuAchievement;
	public AudioClip MenuMultiplierPower;
	public AudioClip Countdown;
	public AudioClip CountdownGo;
	public AudioClip ScoreTally;
	public AudioClip ScoreTallyEnd;
	public AudioClip StandardUIClick;
	public AudioClip UIUnlock;
	public AudioClip BackUIClick;
	public AudioClip HighScore;
	public AudioClip HighScoreSting;
	public AudioClip Star;
	public AudioClip GameOverTimer;
	public AudioClip RideNormal;
	public AudioClip RideFreewheel;
	public AudioClip RidePower;
	public AudioClip Flying;
	public AudioClip WoodRamp;
	public AudioClip WaterSplash;
	/// <summary>
	/// Arrays like this one are indexed with Random.Range(0, Length), which excludes the upper
	/// bound and can pick any element. On an empty array Range returns 0 and the index throws
	/// IndexOutOfRangeException, so each array used below needs at least one clip.
	/// </summary>
	public AudioClip[] Jumps;
	public AudioClip[] Slides;
	public AudioClip[] Lands;
	public AudioClip[] SkidLands;
	public AudioClip[] Dodges;
	public AudioClip[] Grinds;	
	public AudioClip[] BusHits;
	public AudioClip[] DefaultHits;
	public AudioClip[] SignHits;
	public AudioClip[] WoodHits;
	/// <summary>
	/// PlayMegaRampStart picks from one of these two arrays based on the selected character index.
	/// </summary>
	public AudioClip[] MaleMegaRamps;
	public AudioClip[] FemaleMegaRamps;
	public AudioClip MegaRamp;
	public AudioClip GliderOpen;
	public AudioClip GliderClose;
	public AudioClip[] Springs;
	public AudioClip HelicopterRope;
	public AudioClip HelmetLost;
	public AudioClip[] BusMovings;
	public AudioClip[] BusStationarys;
	public AudioClip CarSkid;
	public AudioClip MagnetOn;
	public AudioClip MagnetOff;
	public AudioClip PowerupPickup;
	public AudioClip PickupLetter;
	public AudioClip DeathRocketStart;
	public AudioClip HelmetEquip;
	public AudioClip DeathRocketHitGround;
	public AudioClip CardFlip;
	public AudioClip SpellPoof;
	public AudioClip Whoosh;
	public AudioClip FlipPop;
	public AudioClip MainMusic;
	public AudioClip AmbientNoise;
	
	/// <summary>
	/// Declared but not read in this class; timeSinceLastCoinIncrease is stamped by PlayCoin, and
	/// AudioManager.PlaySoundWithIncreasingPitch reads both to reset the coin pitch.
	/// </summary>
	public const float TIME_BEFORE_COIN_RESET = 0.8f;
	/// <summary>
	/// PlayLand plays the skid landing clips when air time is at or above this value.
	/// </summary>
	private const float TIME_BEFORE_SKID = 1.0f;
	
	[HideInInspector]
	public float timeSinceLastCoinIncrease = 0;
	[HideInInspector]
	public int currentCoin = 0;

	public static GameAudioController Instance;
	/// <summary>
	/// The last riding mode PlayRiding started a loop for. NONE forces the next call to start a
	/// loop whatever the mode.
	/// </summary>
	private RideState m_CurrentRideState = RideState.NONE;
	/// <summary>
	/// The numbers are never used as integers here; modes are only compared for equality.
	/// </summary>
	private enum RideState
	{
		NONE = 0,
		NORMAL = 1,
		MEGA_HILL = 2,
		MEGA_RAMP = 3,
		FLYING = 4,
		GRINDING = 5,
		INAIR = 6
	}

	[HideInInspector]
	public AudioClip CurrentGrind;

	
	// Use this for initialization
	void Start () {
		// Needs AVUnityAdsManager.Instance to be non-null by the time Start runs.
		AVUnityAdsManager.Instance.OnVideoShown += MuteForVideo;
		AVUnityAdsManager.Instance.OnVideoDismissed += ResumeFromVideo;
	}

	/// <summary>
	/// Pauses all sound through AudioManager while an ad video plays; ResumeFromVideo restores it
	/// when the video is dismissed.
	/// </summary>
	void MuteForVideo()
	{
		AudioManager.Manager.PauseSoundForVideo();
	}

	void ResumeFromVideo()
	{
		AudioManager.Manager.RestoreSound();
	}
	
	/// <summary>
	/// Every static helper that reads Instance depends on this having run. A second controller in
	/// the scene replaces the first as Instance.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Stops every riding loop, including the last grind clip, and sets the state to NONE. The next
	/// PlayRiding call then restarts a loop even if the mode has not changed.
	/// </summary>
	public void ResetSounds()
	{
		m_CurrentRideState = RideState.NONE;
		AudioManager.Manager.StopSound(Instance.RideFreewheel);
		AudioManager.Manager.StopSound(Instance.RideNormal);
		AudioManager.Manager.StopSound(Instance.RidePower);
		AudioManager.Manager.StopSound(Instance.Flying);
		AudioManager.Manager.StopSound(Instance.WoodRamp);
		AudioManager.Manager.StopSound(Instance.CurrentGrind);
	}
	
	/// <summary>
	/// Always plays the first clip. With raisePitch true, AudioManager sets the pitch. Either way
	/// the call time is recorded for the reset check.
	/// </summary>
	public static void PlayCoin(bool raisePitch)
	{
		if (raisePitch) AudioManager.Manager.PlaySoundWithIncreasingPitch(Instance.MoneyChings[0]);
		else AudioManager.Manager.PlaySound(Instance.MoneyChings[0]);
		Instance.timeSinceLastCoinIncrease = Time.time;
	}
	
	public static void PlayMagnetOn()
	{
		AudioManager.Manager.PlaySound(Instance.MagnetOn);
	}
	
	public static void PlayMagnetOff()
	{
		AudioManager.Manager.PlaySound(Instance.MagnetOff);		
	}
	
	public static void PlayHelmetEquip()
	{
		AudioManager.Manager.PlaySound(Instance.HelmetEquip);
	}
	
	public static void PlayPowerupPickup()
	{
		AudioManager.Manager.PlaySound(Instance.PowerupPickup);
	}
	
	public static void PlayMysteryCardPickup()
	{
		AudioManager.Manager.PlaySound(Instance.SpellPoof);
	}
	
	public static void PlayCardFlip()
	{
		AudioManager.Manager.PlaySound(Instance.CardFlip);
	}
	
	public static void PlayCardWhoosh()
	{
		AudioManager.Manager.PlaySound(Instance.Whoosh);
	}
	
	public static void PlayCardFlipPop()
	{
		AudioManager.Manager.PlaySound(Instance.FlipPop);
	}
	
	public static void PlayPickupLetter()
	{
		AudioManager.Manager.PlaySound(Instance.PickupLetter);
	}
	
	public static void PlayDeathRocketStart()
	{
		AudioManager.Manager.PlaySound(Instance.DeathRocketStart);
	}
	
	/// <summary>
	/// The clip loops until StopGameOverTimer stops the same clip.
	/// </summary>
	public static void PlayGameOverTimer()
	{
		AudioManager.Manager.PlaySoundLooping(Instance.GameOverTimer);
	}
	
	public static void StopGameOverTimer()
	{
		AudioManager.Manager.StopSound(Instance.GameOverTimer);
	}
	
	public static void PlayDeathRocketLand()
	{
		AudioManager.Manager.PlaySound(Instance.DeathRocketHitGround);
	}
	
	public static void PlayScoreTally() 
	{
		AudioManager.Manager.PlaySound(Instance.ScoreTally);
	}
	
	public static void PlayScoreTallyEnd()
	{
		AudioManager.Manager.PlaySound(Instance.ScoreTallyEnd);
	}
	
	/// <summary>
	/// Stops the tally clip; PlayScoreTallyEnd does not stop it.
	/// </summary>
	public static void StopScoreTally()
	{
		AudioManager.Manager.StopSound(Instance.ScoreTally);
	}
	
	public static void PlayHighScore()
	{
		AudioManager.Manager.PlaySound(Instance.HighScore);
	}
	
	public static void PlayHighScoreSting()
	{
		AudioManager.Manager.PlaySound(Instance.HighScoreSting);
	}
	
	public static void PlayStar()
	{
		AudioManager.Manager.PlaySound(Instance.Star);
	}
	
	/// <summary>
	/// Unlike most helpers, this one and the menu helpers below check Instance and the clip for
	/// null and do nothing if either is missing, so they can run before Awake.
	/// </summary>
	public static void PlayMenuForward()
	{
		if (Instance != null && Instance.MenuForward != null) AudioManager.Manager.PlaySound(Instance.MenuForward);
	}
	
	public static void PlayUIUnlock()
	{
		AudioManager.Manager.PlaySound(Instance.UIUnlock);
	}
	
	public static void PlayStandardUIClick()
	{
		AudioManager.Manager.PlaySound(Instance.StandardUIClick);
	}
	
	public static void PlayBackUIClick()
	{
		AudioManager.Manager.PlaySound(Instance.BackUIClick);
	}
	
	/// <summary>
	/// Plays the same clip as PlayMenuForward.
	/// </summary>
	public static void PlayMissionForward()
	{
		if (Instance != null && Instance.MenuForward != null) AudioManager.Manager.PlaySound(Instance.MenuForward);
	}
	
	/// <summary>
	/// Plays the same clip as PlayMenuBack.
	/// </summary>
	public static void PlayMissionBack()
	{
		if (Instance != null && Instance.MenuBack != null) AudioManager.Manager.PlaySound(Instance.MenuBack);
	}
	
	public static void PlayMenuBack()
	{
		if (Instance != null && Instance.MenuBack != null) AudioManager.Manager.PlaySound(Instance.MenuBack);
	}
	
	public static void PlayShopUpgrade()
	{
		if (Instance != null && Instance.ShopUpgrade != null) AudioManager.Manager.PlaySound(Instance.ShopUpgrade);
	}
	
	public static void PlayFacebookPopupOpen()
	{
		if (Instance != null && Instance.FacebookOpen != null) AudioManager.Manager.PlaySound(Instance.FacebookOpen);
	}
	
	public static void PlayCountdown()
	{
		AudioManager.Manager.PlaySound(Instance.Countdown);
	}
	
	public static void PlayCountdownGo()
	{
		AudioManager.Manager.PlaySound(Instance.CountdownGo);
	}
	
	public static void PlayMaleDeath()
	{
		if (Instance != null) 
        {
        }
	}
	
	public static void PlayFemaleDeath()
	{
		if (Instance != null) 
        {
        }
	}
	
	/// <summary>
	/// Checks the camera's current clip first, so repeated calls leave the music running instead of
	/// restarting it. Needs a main camera with an AudioSource.
	/// </summary>
	public static void PlayMainMusic()
	{
		if (Camera.main.audio.clip != Instance.MainMusic)
        {
        	Camera.main.audio.clip = Instance.MainMusic;
        	Camera.main.audio.Play();
        }
	}
	
	/// <summary>
	/// Unlike PlayMainMusic, always swaps in the ambient clip and restarts it, replacing any music
	/// on the same source.
	/// </summary>
	public static void PlayAmbientStreet()
	{
		Camera.main.audio.clip = Instance.AmbientNoise;
        Camera.main.audio.Play();
	}
	
	/// <summary>
	/// Mutes the camera source rather than stopping it, so the track keeps advancing while silent
	/// and ResumeMusic unmutes at its current point.
	/// </summary>
	public static void PauseMusic()
	{
		Camera.main.audio.mute = true;
	}
	
	public static void ResumeMusic()
	{
		Camera.main.audio.mute = false;
	}
	
	/// <summary>
	/// Does nothing while AudioManager.MusicMuted is true, so volume changes made during that time
	/// are dropped rather than applied later.
	/// </summary>
	public static void SetVolume(float vol)
	{
		if(!AudioManager.MusicMuted){
			Camera.main.audio.volume = vol;
		}
	}
	
	public static void PlayJump()
	{
		AudioManager.Manager.PlaySound(Instance.Jumps[Random.Range(0, Instance.Jumps.Length)]);
	}
	
	/// <summary>
	/// Selected character indices 3, 4 and 5 get a female clip; any other value gets a male clip.
	/// </summary>
	public static void PlayMegaRampStart()
	{
		if (PlayerData.CharacterSelected == 3 || PlayerData.CharacterSelected == 4 || PlayerData.CharacterSelected == 5)
		{
			AudioManager.Manager.PlaySound(Instance.FemaleMegaRamps[Random.Range(0, Instance.FemaleMegaRamps.Length)]);
		}
		else
		{
			AudioManager.Manager.PlaySound(Instance.MaleMegaRamps[Random.Range(0, Instance.MaleMegaRamps.Length)]);
		}
	}
	
	public static void PlaySlide()
	{
		AudioManager.Manager.PlaySound(Instance.Slides[Random.Range(0, Instance.Slides.Length)]);
	}
	
	/// <summary>
	/// Example: a timeInAir of 1.0 or 1.5 plays a skid landing, and 0.99 plays a normal landing.
	/// </summary>
	public static void PlayLand(float timeInAir)
	{
		if (timeInAir >= TIME_BEFORE_SKID)
		{
			AudioManager.Manager.PlaySound(Instance.SkidLands[Random.Range(0, Instance.SkidLands.Length)]);			
		}
		else
			AudioManager.Manager.PlaySound(Instance.Lands[Random.Range(0, Instance.Lands.Length)]);
	}
	
	public static void PlayDodge()
	{
		AudioManager.Manager.PlaySound(Instance.Dodges[Random.Range(0, Instance.Dodges.Length)]);
	}
	
	public static void PlayHitBus()
	{
		AudioManager.Manager.PlaySound(Instance.BusHits[Random.Range(0, Instance.BusHits.Length)]);
	}
	
	public static void PlayHitSign()
	{
		AudioManager.Manager.PlaySound(Instance.SignHits[Random.Range(0, Instance.SignHits.Length)]);
	}
	
	public static void PlayHitDefault()
	{
		AudioManager.Manager.PlaySound(Instance.DefaultHits[Random.Range(0, Instance.DefaultHits.Length)]);
	}
	
	public static void PlayHitWood()
	{
		AudioManager.Manager.PlaySound(Instance.WoodHits[Random.Range(0, Instance.WoodHits.Length)]);
	}
	
	public static void PlaySpring()
	{
		AudioManager.Manager.PlaySound(Instance.Springs[Random.Range(0, Instance.Springs.Length)]);
	}
	
	public static void PlayMegaRamp()
	{
		AudioManager.Manager.PlaySound(Instance.MegaRamp);
	}
	
	public static void PlayGliderOpen()
	{
		AudioManager.Manager.PlaySound(Instance.GliderOpen);
	}
	
	public static void PlayGliderClose()
	{
		AudioManager.Manager.PlaySound(Instance.GliderClose);
	}
	
	/// <summary>
	/// Picks a new random clip on each call and overwrites CurrentGrind. A grind that is already
	/// playing must be stopped before calling this, or its reference is lost.
	/// </summary>
	public static void PlayGrind()
	{
        Instance.CurrentGrind = Instance.Grinds[Random.Range(0, Instance.Grinds.Length)];
		AudioManager.Manager.PlaySoundLooping(Instance.CurrentGrind);
	}
	
	public static void PlayCarSkid()
	{
		AudioManager.Manager.PlaySound(Instance.CarSkid);
	}
	
	public static void PlayHelicopterRope()
	{
		AudioManager.Manager.PlaySound(Instance.HelicopterRope);
	}
	
	public static void PlayHelmetLost()
	{
		AudioManager.Manager.PlaySound(Instance.HelmetLost);
	}
	
	/// <summary>
	/// A value without a case plays nothing. Each case makes the same clip choice as PlayHitBus,
	/// PlayHitSign, PlayHitWood or PlayHitDefault.
	/// </summary>
	public static void PlayObstacleHit(AGObstacleDefinition.HitSound hitSound)
	{
		switch (hitSound)
		{
			case AGObstacleDefinition.HitSound.HIT_BUS:
				AudioManager.Manager.PlaySound(Instance.BusHits[Random.Range(0, Instance.BusHits.Length)]);
				break;
			case AGObstacleDefinition.HitSound.HIT_SIGN:
				AudioManager.Manager.PlaySound(Instance.SignHits[Random.Range(0, Instance.SignHits.Length)]);
				break;
			case AGObstacleDefinition.HitSound.HIT_WOOD:
				AudioManager.Manager.PlaySound(Instance.WoodHits[Random.Range(0, Instance.WoodHits.Length)]);
				break;
			case AGObstacleDefinition.HitSound.DEFAULT:
				AudioManager.Manager.PlaySound(Instance.DefaultHits[Random.Range(0, Instance.DefaultHits.Length)]);
				break;
		}
	}
	
	/// <summary>
	/// Returns null for DEFAULT and for any value without a case, so callers must handle a missing
	/// clip. The bus clips are picked at random on each call.
	/// </summary>
	public static AudioClip GetIdleSound(AGObstacleDefinition.IdleSound idleType)
	{
		switch (idleType)
		{
		case AGObstacleDefinition.IdleSound.DEFAULT:
			return null;
		case AGObstacleDefinition.IdleSound.BUS_MOVING:
			return Instance.BusMovings[Random.Range(0, Instance.BusMovings.Length)];
		case AGObstacleDefinition.IdleSound.BUS_STATIONARY:
			return Instance.BusStationarys[Random.Range(0, Instance.BusStationarys.Length)];
		default:
			return null;
		}
		
	}

	/// <summary>
	/// Called repeatedly with the rider's state. Each branch acts only when the ride state changes,
	/// starting the new loop and stopping the others.
	/// </summary>
	public static void PlayRiding(bool onGround, PlayerState state)
	{
		// This branch has no state check, so while the player stays dead every call repeats all
		// six stops.
		if (state == PlayerState.Dead || state == PlayerState.DeathRocket)
		{
			Instance.m_CurrentRideState = RideState.NONE;
			AudioManager.Manager.StopSound(Instance.RideFreewheel);
			AudioManager.Manager.StopSound(Instance.RideNormal);
			AudioManager.Manager.StopSound(Instance.RidePower);
			AudioManager.Manager.StopSound(Instance.Flying);
			AudioManager.Manager.StopSound(Instance.WoodRamp);
			AudioManager.Manager.StopSound(Instance.CurrentGrind);
		}
		else if (onGround)
		{
			// Because && binds tighter than ||, this reads as MegaRamp OR (next cell is a mega
			// ramp AND PlayerTimer above 0.3). The next cell is looked up only when the state is
			// not MegaRamp. Example: another state with a Mega_Ramp next cell and timer 0.2 falls
			// through to the branches below.
			if (state == PlayerState.MegaRamp  || GameData.PlayerCurrentCell.GetNextCell().CellType == enCellType.Mega_Ramp && GameData.PlayerTimer > 0.3f)
			{
				if (Instance.m_CurrentRideState != RideState.MEGA_RAMP)
				{
					Instance.m_CurrentRideState = RideState.MEGA_RAMP;
					AudioManager.Manager.PlaySoundLooping(Instance.WoodRamp);
					AudioManager.Manager.StopSound(Instance.RideFreewheel);
					AudioManager.Manager.StopSound(Instance.RideNormal);
					AudioManager.Manager.StopSound(Instance.Flying);
					AudioManager.Manager.StopSound(Instance.CurrentGrind);
				}
			}				
			else if (state == PlayerState.OnHill)
			{
				if (Instance.m_CurrentRideState != RideState.MEGA_HILL)
				{
					Instance.m_CurrentRideState = RideState.MEGA_HILL;
					AudioManager.Manager.PlaySoundLooping(Instance.RidePower);
					AudioManager.Manager.StopSound(Instance.RideFreewheel);
					AudioManager.Manager.StopSound(Instance.RideNormal);
					AudioManager.Manager.StopSound(Instance.Flying);
					AudioManager.Manager.StopSound(Instance.WoodRamp);
					AudioManager.Manager.StopSound(Instance.CurrentGrind);
				}
			}
			else if (state == PlayerState.Grinding)
			{
				if (Instance.m_CurrentRideState != RideState.GRINDING)
				{
					Instance.m_CurrentRideState = RideState.GRINDING;
					// Stops the old grind clip before PlayGrind replaces the CurrentGrind
					// reference. Swapping these two lines would leave the old clip looping with
					// nothing holding it to stop.
					AudioManager.Manager.StopSound(Instance.CurrentGrind);
					GameAudioController.PlayGrind();
					AudioManager.Manager.StopSound(Instance.RideFreewheel);
					AudioManager.Manager.StopSound(Instance.RideNormal);
					AudioManager.Manager.StopSound(Instance.Flying);
					AudioManager.Manager.StopSound(Instance.WoodRamp);
					AudioManager.Manager.StopSound(Instance.RidePower);
				}
			}
			else
			{
				// Any grounded state not matched above ends up here.
				if (Instance.m_CurrentRideState != RideState.NORMAL)
				{
					Instance.m_CurrentRideState = RideState.NORMAL;
					AudioManager.Manager.PlaySoundLooping(Instance.RideNormal);
					AudioManager.Manager.StopSound(Instance.RideFreewheel);
					AudioManager.Manager.StopSound(Instance.RidePower);
					AudioManager.Manager.StopSound(Instance.Flying);
					AudioManager.Manager.StopSound(Instance.WoodRamp);
					AudioManager.Manager.StopSound(Instance.CurrentGrind);
				}
			}
		}
		else if (state == PlayerState.Flying)
		{
			// Only reached when not on the ground; an airborne state other than Flying takes the
			// freewheel branch below.
			if (Instance.m_CurrentRideState != RideState.FLYING)
			{
				Instance.m_CurrentRideState = RideState.FLYING;
				AudioManager.Manager.PlaySoundLooping(Instance.Flying);
				AudioManager.Manager.StopSound(Instance.RidePower);
				AudioManager.Manager.StopSound(Instance.RideNormal);
				AudioManager.Manager.StopSound(Instance.RideFreewheel);
				AudioManager.Manager.StopSound(Instance.WoodRamp);
				AudioManager.Manager.StopSound(Instance.CurrentGrind);
			}
		}
		else
		{
			// Airborne and not flying, so the freewheel clip loops.
			if (Instance.m_CurrentRideState != RideState.INAIR)
			{
				Instance.m_CurrentRideState = RideState.INAIR;
				AudioManager.Manager.PlaySoundLooping(Instance.RideFreewheel);
				AudioManager.Manager.StopSound(Instance.RideNormal);
				AudioManager.Manager.StopSound(Instance.RidePower);
				AudioManager.Manager.StopSound(Instance.Flying);
				AudioManager.Manager.StopSound(Instance.WoodRamp);
				AudioManager.Manager.StopSound(Instance.CurrentGrind);
			}
		}
	}
	
}
