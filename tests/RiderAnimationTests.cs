/*
 * Builds rider, board, glider and rocket objects, each with an Animation of one-second clips, and
 * a sparks particle system, then drives a PlayerAnimation over them. Tests call its actions, such
 * as Jump, Slide, OpenGlider or StartDeathRocket, and read which clip each object plays and the
 * state it reports. Clips that do not loop stop after one second, so tests wait 1.1 seconds and
 * then call CheckRightAnimationPlaying to see what follows a finished clip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RiderAnimationTests : SceneTest
{
	/// <summary>
	/// Clip searches these names, plus the glider's own, in this order.
	/// </summary>
	private static readonly string[] RiderClips = { "Ride", "SkateLoop2", "HitMoving", "HitJump", "HitDuck", "Stumble", "HitLarge", "Chopper", "Chopper_Idle", "MegaRampFly", "JumpDrop", "MoveLeft", "MoveRight", "Jump", "Jetpack", "JumpLand", "Duck", "GrindStart", "Grind", "DeathRocketStart", "DeathRocketRide", "DeathRocketEnd" };
	/// <summary>
	/// Only these clips loop; the rest play once and stop after their one second.
	/// </summary>
	private static readonly string[] Loops = { "Ride", "SkateLoop2", "Chopper_Idle", "MegaRampFly", "Grind", "DeathRocketRide", "Fly" };

	private readonly GameObject m_Rider;
	private readonly GameObject m_Board;
	private readonly GameObject m_Glider;
	private readonly GameObject m_Rocket;
	private readonly ParticleSystem m_Sparks;
	private readonly PlayerAnimation m_Animation;

	public RiderAnimationTests()
	{
		m_Rider = Holding("Rider", RiderClips);
		m_Board = Holding("Board", RiderClips);
		m_Glider = Holding("Glider", "Open", "Fly", "Close");
		// The glider and rocket start hidden so tests can check that their actions show them.
		m_Glider.SetActive(false);
		m_Rocket = Holding("Rocket", "DeathRocketStart", "DeathRocketRide", "DeathRocketEnd");
		// The flame child is read back to check that StopDeathRocket turns it off.
		new GameObject("Rocket flame").transform.parent = m_Rocket.transform;
		m_Rocket.SetActive(false);
		m_Sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
		// The sparks are started here so the first test can check that PlayerAnimation's
		// constructor stops them.
		m_Sparks.Play();
		m_Animation = new PlayerAnimation(m_Rider, m_Board, m_Glider, m_Rocket, m_Sparks);
	}

	/// <summary>
	/// An object with an Animation holding the named clips, each a second long.
	/// </summary>
	private static GameObject Holding(string name, params string[] clips)
	{
		GameObject go = new GameObject(name);
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in clips)
		{
			animation.AddClip(new AnimationClip { name = clip, length = 1f, wrapMode = Loops.Contains(clip) ? WrapMode.Loop : WrapMode.Once }, clip);
		}
		return go;
	}

	private static string Clip(GameObject go)
	{
		// Returns null when no clip plays; if several play, as in a cross-fade, the earliest in
		// this list is reported.
		return RiderClips.Concat(new[] { "Open", "Fly", "Close" }).FirstOrDefault(clip => go.animation.IsPlaying(clip));
	}

	private PlayerAnimation.AnimationState State
	{
		get { return m_Animation.m_playerAnimationState; }
	}

	[Fact]
	public void JumpPlaysAJumpClipOnRiderAndBoard()
	{
		Assert.False(m_Sparks.isPlaying);
		m_Animation.Jump(false);
		Assert.Equal("Jump", Clip(m_Rider));
		Assert.Equal("Jump", Clip(m_Board));
		Assert.Equal(PlayerAnimation.AnimationState.JUMPING, State);

		// The jetpack variant changes the clip but keeps the JUMPING state.
		m_Animation.Jump(true);
		Assert.Equal("Jetpack", Clip(m_Rider));
		Assert.Equal(PlayerAnimation.AnimationState.JUMPING, State);
	}

	[Fact]
	public void ChangeLaneDodgesAndARepeatRewinds()
	{
		m_Animation.ChangeLane(true, true);
		Assert.Equal("MoveLeft", Clip(m_Rider));
		// The second argument decides whether a dodge sound plays; only this call passes true.
		Assert.StartsWith("Dodges ", Reported("Sound: Audio plays ").Single());

		Wait(0.7f);
		// The two waits add up to 1.4 seconds, longer than the one-second clip, so MoveLeft is
		// only still playing if this call restarted it.
		m_Animation.ChangeLane(true, false);
		Wait(0.7f);
		Assert.Equal("MoveLeft", Clip(m_Rider));
		Assert.Equal("MoveLeft", Clip(m_Board));

		m_Animation.ChangeLane(false, true);
		Assert.Equal("MoveRight", Clip(m_Rider));
	}

	[Fact]
	public void SlideDucksAndAFinishedClipGoesBackToRiding()
	{
		m_Animation.Slide();
		Assert.Equal("Duck", Clip(m_Rider));
		Assert.Equal(PlayerAnimation.AnimationState.SLIDING, State);

		Wait(1.1f);
		// Duck has ended, so the next check picks a riding clip.
		m_Animation.CheckRightAnimationPlaying(true, PlayerState.Running);
		Assert.Contains(Clip(m_Rider), new[] { "Ride", "SkateLoop2" });
		Assert.Equal(PlayerAnimation.AnimationState.RUNNING, State);
	}

	[Fact]
	public void GrindStartsThenLoopsWithSparksOnlyOnTheGround()
	{
		m_Rider.transform.position = new Vector3(1f, 2f, 3f);
		m_Animation.CheckRightAnimationPlaying(true, PlayerState.Grinding);
		Assert.Equal("GrindStart", Clip(m_Rider));
		Assert.Equal(PlayerAnimation.AnimationState.GRINDING, State);
		Assert.True(m_Sparks.isPlaying);
		// The sparks are moved to the rider's position when grinding starts.
		Assert.Equal(m_Rider.transform.position, m_Sparks.transform.position);

		Wait(1.1f);
		m_Animation.CheckRightAnimationPlaying(false, PlayerState.Grinding);
		Assert.Equal("Grind", Clip(m_Rider));
		// In the air the grind clip keeps going but the sparks stop.
		Assert.False(m_Sparks.isPlaying);

		m_Animation.CheckRightAnimationPlaying(true, PlayerState.Grinding);
		m_Animation.CheckRightAnimationPlaying(true, PlayerState.Running);
		// Leaving the grind stops the sparks, even on the ground.
		Assert.False(m_Sparks.isPlaying);
	}

	[Fact]
	public void JumpDropGoesByDistanceAndTerrainAndLandingEndsIt()
	{
		m_Animation.CheckRightAnimationPlaying(true, PlayerState.Running);
		// A drop of 0.2 plays no clip but still sets FALLING; 0.4 is enough on flat ground.
		m_Animation.JumpDrop(0f, false, 0.2f);
		Assert.NotEqual("JumpDrop", Clip(m_Rider));
		Assert.Equal(PlayerAnimation.AnimationState.FALLING, State);
		m_Animation.JumpDrop(0f, false, 0.4f);
		Assert.Equal("JumpDrop", Clip(m_Rider));

		m_Animation.JumpLand();
		Assert.Equal("JumpLand", Clip(m_Rider));
		Assert.Equal(PlayerAnimation.AnimationState.RUNNING, State);

		Wait(1.1f);
		m_Animation.CheckRightAnimationPlaying(true, PlayerState.OnHill);
		// On a hill the drop must be larger: 0.4 is not enough, but 0.6 is.
		m_Animation.JumpDrop(0f, false, 0.4f);
		Assert.NotEqual("JumpDrop", Clip(m_Rider));
		m_Animation.JumpDrop(0f, false, 0.6f);
		Assert.Equal("JumpDrop", Clip(m_Rider));
	}

	[Fact]
	public void GliderOpensFliesAndIsHiddenOnceClosed()
	{
		m_Animation.OpenGlider();
		Assert.True(m_Glider.activeSelf);
		Assert.Equal("Open", Clip(m_Glider));
		Assert.Equal("Ride", Clip(m_Rider));
		Assert.Equal(PlayerAnimation.AnimationState.FLYING, State);

		Wait(1.1f);
		m_Animation.CheckRightAnimationPlaying(false, PlayerState.Flying);
		Assert.Equal("Fly", Clip(m_Glider));

		m_Animation.StopGlide();
		Assert.Equal("Close", Clip(m_Glider));
		Assert.Equal("JumpDrop", Clip(m_Rider));
		// The glider stays shown while its Close clip plays.
		m_Animation.CheckRightAnimationPlaying(false, PlayerState.Running);
		Assert.True(m_Glider.activeSelf);
		Wait(1.1f);
		// Close has ended, so this check hides the glider.
		m_Animation.CheckRightAnimationPlaying(false, PlayerState.Running);
		Assert.False(m_Glider.activeSelf);
	}

	[Fact]
	public void DeathRocketStartsRidesAndEnds()
	{
		m_Animation.StartDeathRocket();
		Assert.True(m_Rocket.activeSelf);
		Assert.Equal("DeathRocketStart", Clip(m_Rider));
		Assert.Equal("DeathRocketStart", Clip(m_Rocket));

		Wait(1.1f);
		m_Animation.CheckRightAnimationPlaying(false, PlayerState.DeathRocket);
		Assert.Equal("DeathRocketRide", Clip(m_Rider));
		Assert.Equal("DeathRocketRide", Clip(m_Rocket));

		m_Animation.StopDeathRocket();
		Assert.Equal("DeathRocketEnd", Clip(m_Rider));
		Assert.Equal("DeathRocketEnd", Clip(m_Rocket));
		Assert.False(m_Rocket.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET, State);
	}

	[Fact]
	public void StumbleSetsTheStateOfItsSide()
	{
		m_Animation.Stumble(true);
		Assert.Equal(PlayerAnimation.AnimationState.STUMBLE_LEFT, State);
		m_Animation.Stumble(false);
		Assert.Equal(PlayerAnimation.AnimationState.STUMBLE_RIGHT, State);
	}

	[Fact]
	public void DeathAnimationGoesByObstacleType()
	{
		// Several obstacle types share a state: SWIM and HIT_BANANA both give HIT_MOVING, but with
		// different clips.
		m_Animation.PlayDeathAnim(AGObstacleDefinition.AnimationType.SWIM);
		Assert.Equal("HitDuck", Clip(m_Rider));
		Assert.Equal(PlayerAnimation.AnimationState.HIT_MOVING, State);
		m_Animation.PlayDeathAnim(AGObstacleDefinition.AnimationType.HIT_MOVING);
		Assert.Equal("HitMoving", Clip(m_Rider));
		m_Animation.PlayDeathAnim(AGObstacleDefinition.AnimationType.HIT_BANANA);
		Assert.Equal("HitLarge", Clip(m_Rider));
		Assert.Equal(PlayerAnimation.AnimationState.HIT_MOVING, State);
		m_Animation.PlayDeathAnim(AGObstacleDefinition.AnimationType.DEFAULT);
		Assert.Equal(PlayerAnimation.AnimationState.HIT_LARGE, State);

		// The four calls log only two sounds, in this order.
		Assert.Equal(new[] { "WaterSplash", "CarSkid" }, Reported("Sound: Audio plays "));
	}

	[Fact]
	public void HelicopterBoostPlaysOnlyTheChopperClips()
	{
		m_Animation.CheckRightAnimationPlaying(true, PlayerState.BoostHelicopterStart);
		m_Animation.StartHelicopter();
		// During the helicopter boost, a jump plays Chopper instead of Jump.
		m_Animation.Jump(false);
		Assert.Equal("Chopper", Clip(m_Rider));

		m_Animation.ContinueHelicopter();
		Wait(1.1f);
		m_Animation.CheckRightAnimationPlaying(true, PlayerState.BoostHelicopter);
		Assert.Equal("Chopper_Idle", Clip(m_Rider));
	}

	[Fact]
	public void SlowerPlayerSlowsJumpsAndDucksButNeverSpeedsThemUp()
	{
		m_Animation.UpdateAnimationSpeeds(0.5f);
		Assert.Equal(0.5f, m_Rider.animation["Jump"].speed);
		// Duck plays at 0.7 times the factor: 0.7 times 0.5 is 0.35, while Ride keeps 1.
		Assert.Equal(0.35f, m_Rider.animation["Duck"].speed, 3);
		Assert.Equal(1f, m_Rider.animation["Ride"].speed);

		m_Animation.UpdateAnimationSpeeds(1f);
		Assert.Equal(0.5f, m_Rider.animation["Jetpack"].speed);
		m_Animation.UpdateAnimationSpeeds(1.5f);
		Assert.Equal(1f, m_Rider.animation["Jetpack"].speed);
		// At 1.5, Duck stays at 0.7, its speed at factor 1, so faster players never speed it up.
		Assert.Equal(0.7f, m_Rider.animation["Duck"].speed, 3);
	}
}
