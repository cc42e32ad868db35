/*
 * Drives the player's Unity legacy Animation clips, and those of the board, glider and death
 * rocket objects, from gameplay events and from a repeated state check. Event methods such as
 * Jump, Slide, ChangeLane, Stumble or OpenGlider start a clip right away and record a phase in
 * m_playerAnimationState. CheckRightAnimationPlaying is given the gameplay PlayerState and a
 * grounded flag. It stores that state for later calls and, once an event clip has ended, picks the
 * follow-up clip, such as a run, the glider loop or the grind loop. Most playback goes through
 * PlayPlayerAnimation, which plays each clip on player and board together and, in the helicopter
 * boost states, lets only the chopper clips through; grind sparks are started, moved and stopped
 * here as well.
 */
using UnityEngine;

public class PlayerAnimation
{
    private bool playedStartRun;
    /// <summary>
    /// RAMP_RUN, RAMP_START and MEGA_RAMP_LAUNCH hold the same clip name, so the ramp run and the
    /// ramp start play one clip, and an IsPlaying check on any of them is true for the others.
    /// </summary>
    public const string RAMP_RUN = "Ride";
    public const string RAMP_START = "Ride";

    //Animation Names
    public const string RUN2 = "SkateLoop2";
	
    public const string HIT_MOVING = "HitMoving";
    public const string HIT_JUMP = "HitJump";
    public const string HIT_DUCK = "HitDuck";
    /// <summary>
    /// These two are private; the STUMBLE_LEFT, STUMBLE_RIGHT and HIT_LARGE getters expose them, so
    /// both stumble sides and a helmet hit share one clip.
    /// </summary>
    const string HELMET_HIT = "Stumble";
    const string HIT_BANANA = "HitLarge";
    
    public const string CHOPPER_START = "Chopper";
    public const string CHOPPER_FLY = "Chopper_Idle";
    
    public const string MEGA_RAMP_LAUNCH = "Ride";
    public const string MEGA_RAMP_FLY = "MegaRampFly";
    public const string MEGA_RAMP_DROP = "JumpDrop";
    /// <summary>
    /// An alias of RAMP_RUN, so the mega ramp ride is the same Ride clip as the ground run.
    /// </summary>
    public const string MEGA_RAMP_RIDE = RAMP_RUN;
    
    //Glider Anims
    public const string GLIDER_OPEN = "Open";
    /// <summary>
    /// Glider clips play on the glider object's own Animation, never on the player or board; the
    /// last check in CheckRightAnimationPlaying hides the glider once none of the three is playing.
    /// </summary>
    public const string GLIDER_FLY = "Fly";
    public const string GLIDER_CLOSE = "Close";
	
    /// <summary>
    /// Each death rocket clip name is played on both the player and the rocket object.
    /// </summary>
    public const string RIDE_DEATH_ROCKET = "DeathRocketRide";
    public const string START_DEATH_ROCKET = "DeathRocketStart";
    public const string END_DEATH_ROCKET = "DeathRocketEnd";
	
#region Animation Getters
    
    /// <summary>
    /// RUN resolves to the same clip as RAMP_RUN, so PlayRun's flat run and ramp run differ only in
    /// which code path chose them.
    /// </summary>
    public string RUN
    {
        get
        {
            return RAMP_RUN;
        }
    }

    public string MOVE_LEFT
    {
        get
        {
            return "MoveLeft";
        }
    }

    public string MOVE_RIGHT
    {
        get
        {
            return "MoveRight";
        }
    }
    /// <summary>
    /// JUMP1, JUMP2 and JUMP3 all name one clip, so the random pick in Jump always ends up playing
    /// the same clip.
    /// </summary>
    public string JUMP1
    {
        get
        {
            return "Jump";
        }
    }

    public string JUMP2
    {
        get
        {
            return "Jump";
        }
    }

    public string JUMP3
    {
        get
        {
            return "Jump";
        }
    }

    /// <summary>
    /// DOUBLE_JUMP and RAMP_JUMP name the same clip.
    /// </summary>
    public string DOUBLE_JUMP
    {
        get
        {
            return "Jetpack";
        }
    }

    /// <summary>
    /// Resolves to MEGA_RAMP_DROP, so a ledge drop, the glider close in StopGlide and the test in
    /// JumpLand all use one clip.
    /// </summary>
    public string JUMP_DROP
    {
        get
        {
            return MEGA_RAMP_DROP;
        }
    }
	
	public string JUMP_LAND
	{
		get
		{
			return "JumpLand";
		}
	}

    /// <summary>
    /// Static, unlike the other getters, but read the same way inside this class.
    /// </summary>
    public static string SLIDE
    {
        get
        {
            return "Duck";
        }
    }
    public string HIT_LARGE
    {
        get
        {
            return HIT_BANANA;
        }
    }
    public string STUMBLE_LEFT
    {
        get
        {
            return HELMET_HIT;
        }
    }
    public string STUMBLE_RIGHT
    {
        get
        {
            return HELMET_HIT;
        }
    }

    public string RAMP_JUMP
    {
        get
        {
            return "Jetpack";
        }
    }

    /// <summary>
    /// Reuses the HIT_DUCK clip; PlayDeathAnim plays it for the swim death.
    /// </summary>
    public string SWIM
    {
        get
        {
            return HIT_DUCK;
        }
    }
	
	//Grinding
	public string GRIND_RIGHT_START
	{
		get
		{
			return "GrindStart";
		}
	}
	
	/// <summary>
	/// The loop clip that the GRINDING case crossfades into after GRIND_RIGHT_START has played
	/// through.
	/// </summary>
	public string GRIND_RIGHT
	{
		get
		{
			return "Grind";
		}
	}
	
#endregion

    /// <summary>
    /// Current animation phase. Event methods set it, CheckRightAnimationPlaying reads it to choose
    /// the follow-up clip and can move it to GRINDING, and its default is RUNNING, the first enum
    /// value.
    /// </summary>
    public PlayerAnimation.AnimationState m_playerAnimationState;
    GameObject m_PlayerObject;
    GameObject m_PlayerBoard;
    GameObject m_PlayerGliderObject;
    GameObject m_PlayerDeathRocketObject;

    /// <summary>
    /// Switched only from the branches of CheckRightAnimationPlaying; the constructor stops it so
    /// no sparks show before the first grind.
    /// </summary>
    ParticleSystem GrindSparks;
    Transform grindSparkTransform;
    Transform playerTransform;
    
    
    
    /// <summary>
    /// Caches the spark and player transforms so the grind branch can copy positions on each call
    /// without fetching them again. The sparks argument is used at once and the other objects on
    /// later calls, with no null checks.
    /// </summary>
    public PlayerAnimation(GameObject m_PlayerObject, GameObject m_PlayerBoard, GameObject m_PlayerGliderObject, GameObject m_PlayerDeathRocketObject, ParticleSystem GrindSparks)
    {
        playedStartRun = false;
        this.GrindSparks = GrindSparks; 
        this.GrindSparks.Stop();
        grindSparkTransform = GrindSparks.transform;
        this.m_PlayerObject = m_PlayerObject;
        playerTransform = m_PlayerObject.transform;
        this.m_PlayerBoard = m_PlayerBoard;
        this.m_PlayerGliderObject = m_PlayerGliderObject;
        this.m_PlayerDeathRocketObject = m_PlayerDeathRocketObject;
    }

    /// <summary>
    /// Set when PlayRun starts the ramp clip on a hill or mega ramp and cleared by a flat-ground
    /// run.
    /// </summary>
    bool rampStarted;
    /// <summary>
    /// Starts no event clip of its own; it only fills gaps once clips end. The state is stored
    /// first because PlayRun, PlayPlayerAnimation and JumpDrop branch on currentPlayerState, so
    /// before the first call they see the Running default.
    /// </summary>
    public void CheckRightAnimationPlaying(bool IsOnGround, PlayerState currentState)
    {
        currentPlayerState = currentState;
        // Ground-style states, including both helicopter boost states; in those boost states
        // PlayPlayerAnimation drops non-chopper clips, so a fallback to PlayRun there plays
        // nothing.
        if(currentPlayerState == PlayerState.Running || 
                    currentPlayerState == PlayerState.OnHill ||
                    currentPlayerState == PlayerState.MegaRamp ||
                    currentPlayerState == PlayerState.Halfpipe ||
            currentPlayerState == PlayerState.BoostHelicopter ||
            currentPlayerState == PlayerState.BoostHelicopterStart)
        {
            // Any non-grinding state clears the flag, so the next grind begins with the start
            // clip, and stops the sparks.
            startedGrind = false;
            GrindSparks.Stop();
            switch (m_playerAnimationState)
            {
                case PlayerAnimation.AnimationState.FLYING:
                    // MEGA_RAMP_FLY starts only when neither it nor the Ride clip from OpenGlider
                    // is playing, so the opening clip finishes first.
                    if(!m_PlayerObject.animation.IsPlaying(RAMP_RUN) && !m_PlayerObject.animation.IsPlaying(MEGA_RAMP_FLY))
                    {
                        PlayPlayerAnimation(MEGA_RAMP_FLY);
                    }

                    // Likewise the glider loops its Fly clip only after Open has ended.
                    if(!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN) && !m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY))
                    {
                        PlayGliderAnimation(GLIDER_FLY);
                    }
                break;
                case PlayerAnimation.AnimationState.HELICOPTER_START:
                    if(!m_PlayerObject.animation.IsPlaying(CHOPPER_START))
                    {
                        PlayPlayerAnimation(CHOPPER_START);
                    }
                break;
                    
                case PlayerAnimation.AnimationState.HELICOPTER:
                    // The idle loop waits for CHOPPER_START to end, so the start clip plays
                    // through before the loop; ContinueHelicopter moves the phase here.
                    if(!m_PlayerObject.animation.IsPlaying(CHOPPER_FLY) && !m_PlayerObject.animation.IsPlaying(CHOPPER_START))
                    {
                        PlayPlayerAnimation(CHOPPER_FLY);
                    }
                break;
                // The stumble and helmet cases all test the same Stumble clip; once it has ended
                // and the player is grounded, the run resumes.
                case PlayerAnimation.AnimationState.STUMBLE_LEFT:
                    if (IsOnGround && !m_PlayerObject.animation.IsPlaying(STUMBLE_LEFT))
                    {
                        PlayRun();
                    }
                    break;
                case PlayerAnimation.AnimationState.STUMBLE_RIGHT:
                    if (IsOnGround && !m_PlayerObject.animation.IsPlaying(STUMBLE_RIGHT))
                    {
                        PlayRun();
                    }
                    break;
                case PlayerAnimation.AnimationState.HELMET_HIT:
                    if (IsOnGround && !m_PlayerObject.animation.IsPlaying(HELMET_HIT))
                    {
                        PlayRun();
                    }
                break;
                case PlayerAnimation.AnimationState.SLIDING:
                    if (IsOnGround && !m_PlayerObject.animation.IsPlaying(SLIDE))
                    {
                        PlayRun();
                    }
                    break;
                case PlayerAnimation.AnimationState.RUNNING:
                    // RUN and RAMP_RUN are one clip, and the lane moves and landing count as
                    // running, so a run restarts only when none of these is playing.
                    if (!m_PlayerObject.animation.IsPlaying(RUN)
                        && !m_PlayerObject.animation.IsPlaying(RUN2)
                        && !m_PlayerObject.animation.IsPlaying(JUMP_LAND)
                        && !m_PlayerObject.animation.IsPlaying(RAMP_RUN)
                        && !m_PlayerObject.animation.IsPlaying(MOVE_LEFT)
                        && !m_PlayerObject.animation.IsPlaying(MOVE_RIGHT))
                    {
                        PlayRun();
                    }
                    break;
                case PlayerAnimation.AnimationState.FALLING:
                    // A fall returns to running only on the ground, and not while a slide started
                    // mid-air is still playing.
                    if (IsOnGround
                        && !m_PlayerObject.animation.IsPlaying(RUN)
                        && !m_PlayerObject.animation.IsPlaying(RUN2)
                        && !m_PlayerObject.animation.IsPlaying(MOVE_LEFT)
                        && !m_PlayerObject.animation.IsPlaying(MOVE_RIGHT)
                        && !m_PlayerObject.animation.IsPlaying(SLIDE))
                    {
                        PlayRun();
                    }
                    break;
            }
        }
        else if (currentPlayerState == PlayerState.Flying)
        {
            // Repeats only the FLYING case of the ground branch, with no fallback for other
            // phases.
            startedGrind = false;
            GrindSparks.Stop();
            switch (m_playerAnimationState)
            {
                case PlayerAnimation.AnimationState.FLYING:
                    if(!m_PlayerObject.animation.IsPlaying(RAMP_RUN) && !m_PlayerObject.animation.IsPlaying(MEGA_RAMP_FLY))
                    {
                        PlayPlayerAnimation(MEGA_RAMP_FLY);
                    }

                    if(!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN) && !m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY))
                    {
                        PlayGliderAnimation(GLIDER_FLY);
                    }
                break;
            }
        }
        else if (currentPlayerState == PlayerState.DeathRocket)
        {
            startedGrind = false;
            GrindSparks.Stop();
            switch (m_playerAnimationState)
            {
                case PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET:
                    // Goes straight to the player's Animation instead of PlayPlayerAnimation, so
                    // the board gets no clip and the boost filter is skipped. The ride loop starts
                    // once the start clip ends and stays off while the end clip from
                    // StopDeathRocket plays.
                    if(!m_PlayerObject.animation.IsPlaying(RIDE_DEATH_ROCKET) && !m_PlayerObject.animation.IsPlaying(START_DEATH_ROCKET) && !m_PlayerObject.animation.IsPlaying(END_DEATH_ROCKET))
                    {
                        m_PlayerObject.animation.Play(RIDE_DEATH_ROCKET);
                        m_PlayerDeathRocketObject.animation.Play(RIDE_DEATH_ROCKET);
                    }
                break;
            }
        }
        else if(currentPlayerState == PlayerState.Grinding)
        {
            // Sparks show only while grounded, and their position is copied from the player on
            // every call so they follow the rider.
            if(IsOnGround)
            {
                if(!GrindSparks.isPlaying)
                {
                    GrindSparks.Play();
                }

                grindSparkTransform.position = playerTransform.position;
            }
            else
            {
                if(GrindSparks.isPlaying)
                {
                    GrindSparks.Stop();
                }
            }
            
            switch (m_playerAnimationState)
            {
	            // From a fall, run or slide, the start clip is played hard at once, the phase
	            // becomes GRINDING and startedGrind is set.
	            case PlayerAnimation.AnimationState.FALLING:
	                if (!m_PlayerObject.animation.IsPlaying(GRIND_RIGHT_START))
	            	{
	                    PlayPlayerAnimation(GRIND_RIGHT_START);
	                    m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        startedGrind = true;
	                }
	                break;
	            case PlayerAnimation.AnimationState.GRINDING:
	            	// Waits until both grind clips have ended. With startedGrind set it crossfades
	            	// into the loop; without it the start clip plays again first.
	            	if (!m_PlayerObject.animation.IsPlaying(GRIND_RIGHT) && !m_PlayerObject.animation.IsPlaying(GRIND_RIGHT_START))
	            	{
	                    if(startedGrind)
	                    {
	                        PlayPlayerAnimation(GRIND_RIGHT, true);
	                        m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
	                    }
	                    else
	                    {
	                        startedGrind = true;
	                        PlayPlayerAnimation(GRIND_RIGHT_START);
	                        m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
	                    }
	                }
	                break;
	            case PlayerAnimation.AnimationState.RUNNING:
	            	if (!m_PlayerObject.animation.IsPlaying(GRIND_RIGHT_START))
	            	{
	                    PlayPlayerAnimation(GRIND_RIGHT_START);
	                    m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        startedGrind = true;
	                }
	                break;
                case PlayerAnimation.AnimationState.SLIDING:
                    if (!m_PlayerObject.animation.IsPlaying(GRIND_RIGHT_START))
                    {
                        PlayPlayerAnimation(GRIND_RIGHT_START);
                        m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        startedGrind = true;
                    }
                    break;
	            case PlayerAnimation.AnimationState.JUMPING:
	            	// A jump turns into a grind only on the ground and once no jump or grind clip
	            	// is still playing; otherwise the flag is cleared and the test repeats on the
	            	// next call.
	            	if (IsOnGround && !m_PlayerObject.animation.IsPlaying(GRIND_RIGHT_START) && !m_PlayerObject.animation.IsPlaying(GRIND_RIGHT) && !m_PlayerObject.animation.IsPlaying(JUMP1) && !m_PlayerObject.animation.IsPlaying(JUMP2) && !m_PlayerObject.animation.IsPlaying(JUMP3) && !m_PlayerObject.animation.IsPlaying(DOUBLE_JUMP))
	            	{
	                    PlayPlayerAnimation(GRIND_RIGHT_START);
	                    m_playerAnimationState = PlayerAnimation.AnimationState.GRINDING;
                        startedGrind = true;
	                }
                    else
                    {
                        startedGrind = false;
                    }
	                
	                break;
            }
        }
        
		// Runs after every branch, so a shown glider is hidden as soon as none of its clips plays;
		// this is how StopGlide's close clip ends with the glider gone.
		if(m_PlayerGliderObject.activeInHierarchy)
		{
			if(!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN) &&
				!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY) &&
				!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_CLOSE))
			{
				m_PlayerGliderObject.SetActive(false);
			}
		}
    }
    
    /// <summary>
    /// True once the grind start clip has played for the current grind, so the GRINDING case knows
    /// to move on to the loop.
    /// </summary>
    bool startedGrind;
    
    /// <summary>
    /// Plays the dodge sound on every call. A repeat move in the same direction rewinds the playing
    /// clip on player and board and crossfades it, restarting the move; a fresh move is played hard
    /// on the ground and crossfaded in the air.
    /// </summary>
    public void ChangeLane(bool left, bool IsOnGround)
    {
        GameAudioController.PlayDodge();
        if (left)
        {
            if(m_PlayerObject.animation.IsPlaying(MOVE_LEFT))
            {
                m_PlayerObject.animation.Rewind(MOVE_LEFT);
                m_PlayerBoard.animation.Rewind(MOVE_LEFT);
                PlayPlayerAnimation(MOVE_LEFT, true);   
            }
            else if(IsOnGround)       
                PlayPlayerAnimation(MOVE_LEFT);
            else 
                PlayPlayerAnimation(MOVE_LEFT, true);       
        }
        else
        {
            if(m_PlayerObject.animation.IsPlaying(MOVE_RIGHT))
            {
                m_PlayerObject.animation.Rewind(MOVE_RIGHT);
                m_PlayerBoard.animation.Rewind(MOVE_RIGHT);
                PlayPlayerAnimation(MOVE_RIGHT, true);   
            }
            else if(IsOnGround)       
                PlayPlayerAnimation(MOVE_RIGHT);
            else 
                PlayPlayerAnimation(MOVE_RIGHT, true);        
        }
    }

    public void Jump(bool doubleJump)
    {
        string animationName = JUMP1;

        if (!doubleJump)
        {
            // The integer overload of Random.Range excludes the upper bound, so i is 0, 1 or 2,
            // each about one time in three; for example i = 2 picks JUMP3.
            int i = Random.Range(0, 3);
            if (i == 0)
                animationName = JUMP1;
            else if (i == 1)
                animationName = JUMP2;
            else
                animationName = JUMP3;
        }
        else
        {
            animationName = DOUBLE_JUMP;
        }

        // Jumps always crossfade, and the phase becomes JUMPING whatever was playing before.
        PlayPlayerAnimation(animationName, true);
        m_playerAnimationState = PlayerAnimation.AnimationState.JUMPING;
    }

    public void Slide()
    {
        // The second test is true whenever any clip plays, so all playing clips on player and
        // board are stopped and the slide starts fresh, even mid-slide.
        if (m_PlayerObject.animation.IsPlaying(SLIDE) || m_PlayerObject.animation.isPlaying)
        {
            m_PlayerObject.animation.Stop();
            m_PlayerBoard.animation.Stop();
        }
        PlayPlayerAnimation(SLIDE, true);
        m_playerAnimationState = PlayerAnimation.AnimationState.SLIDING;
    }

    /// <summary>
    /// The phase is set before playing, so CheckRightAnimationPlaying resumes the run once the
    /// Stumble clip ends on the ground; both sides share that clip.
    /// </summary>
    public void Stumble(bool left)
    {
        if (left)
        {
            m_playerAnimationState = PlayerAnimation.AnimationState.STUMBLE_LEFT;
            PlayPlayerAnimation(STUMBLE_LEFT, true);
        }
        else
        {
            m_playerAnimationState = PlayerAnimation.AnimationState.STUMBLE_RIGHT;
            PlayPlayerAnimation(STUMBLE_RIGHT, true);
        }
    }
    
    /// <summary>
    /// Plays the same Stumble clip as Stumble, but hard instead of crossfaded.
    /// </summary>
    public void HelmetHit()
    {
        m_playerAnimationState = PlayerAnimation.AnimationState.HELMET_HIT;
        PlayPlayerAnimation(HELMET_HIT);
    }

    public void UpdateAnimationSpeeds(float PlayerUpdateTimeMultiplier)
    {
        // The run speed is reset to 1 on every call; RUN and RAMP_RUN are one clip, so the next
        // line sets the same clip again.
        m_PlayerObject.animation[RUN].speed = 1.0f;
        m_PlayerObject.animation[RAMP_RUN].speed = 1.0f;

        // The multiplier can only slow jumps and the slide, since values above 1 are capped at 1:
        // 0.8 gives jumps 0.8 and slide 0.56, while 1.5 gives 1.0 and 0.7. At exactly 1.0 the
        // block is skipped, so these clips keep speeds from an earlier call.
        if (PlayerUpdateTimeMultiplier != 1.0f)
        {
            m_PlayerObject.animation[JUMP1].speed = 1.0f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
            m_PlayerObject.animation[JUMP2].speed = 1.0f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
            m_PlayerObject.animation[JUMP3].speed = 1.0f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
            m_PlayerObject.animation[DOUBLE_JUMP].speed = 1.0f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
            m_PlayerObject.animation[SLIDE].speed = 0.7f * (PlayerUpdateTimeMultiplier < 1.0f ? PlayerUpdateTimeMultiplier : 1.0f);
        }
    }
    
    public void JumpDrop(float m_PlayerJumpVelocity, bool IsDead, float distance)
    {
        // Starts the falling clip only when not dead, not already in a jump, slide, drop, stumble
        // or landing clip, and not in a flying, helicopter or death rocket phase.
        if (!IsDead && !m_PlayerObject.animation.IsPlaying(JUMP_DROP) && !m_PlayerObject.animation.IsPlaying(SLIDE) && !m_PlayerObject.animation.IsPlaying(JUMP1) && !m_PlayerObject.animation.IsPlaying(JUMP2) && !m_PlayerObject.animation.IsPlaying(JUMP3) && !m_PlayerObject.animation.IsPlaying(DOUBLE_JUMP) && !m_PlayerObject.animation.IsPlaying(RAMP_JUMP) && m_playerAnimationState != PlayerAnimation.AnimationState.FLYING && m_playerAnimationState != PlayerAnimation.AnimationState.HELICOPTER && m_playerAnimationState != PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET && !m_PlayerObject.animation.IsPlaying(MEGA_RAMP_DROP) && !m_PlayerObject.animation.IsPlaying(HELMET_HIT) && !m_PlayerObject.animation.IsPlaying(JUMP_LAND))
        {
            // The distance threshold depends on the stored gameplay state: 0.3 on flat ground or
            // halfpipe, 0.5 on a hill or mega ramp. The phase becomes FALLING even when the
            // distance is too short for the clip; for example 0.4 on a hill sets FALLING without
            // playing JumpDrop. Other gameplay states change nothing.
            if (currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.Halfpipe)
            {
                if (distance > 0.3f)
                {
                    PlayPlayerAnimation(JUMP_DROP, true);
                }
                m_playerAnimationState = PlayerAnimation.AnimationState.FALLING;
            }
            else if (currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp)
            {
                if (distance > 0.5f)
                {
                    PlayPlayerAnimation(JUMP_DROP, true);
                }
                m_playerAnimationState = PlayerAnimation.AnimationState.FALLING;
            }
        }
    }

    public void CheckSlide()
    {
        // Returns to the run once the slide clip has ended, except during a death rocket ride;
        // PlayRun may still pick the ramp clip from the stored state.
        if (!m_PlayerObject.animation.IsPlaying(SLIDE) && m_playerAnimationState != PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET)
        {
            PlayRun();
        }
    }

    public void PlayDeathAnim(AGObstacleDefinition.AnimationType deathAnim)
    {
        // DEFAULT, HIT_LARGE and any unlisted type all end in the large hit. The banana and swim
        // deaths play their own clips but record HIT_MOVING, and only the moving hit and the swim
        // play a sound.
        switch (deathAnim)
        {
            case AGObstacleDefinition.AnimationType.DEFAULT:
                PlayPlayerAnimation(HIT_LARGE);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_LARGE;
                break;
            case AGObstacleDefinition.AnimationType.HIT_LARGE:
                PlayPlayerAnimation(HIT_LARGE);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_LARGE;
                break;
            case AGObstacleDefinition.AnimationType.HIT_DUCK:
                PlayPlayerAnimation(HIT_DUCK);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_DUCK;
                break;
            case AGObstacleDefinition.AnimationType.HIT_JUMP:
                PlayPlayerAnimation(HIT_JUMP);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_JUMP;
                break;
            case AGObstacleDefinition.AnimationType.HIT_MOVING:
                GameAudioController.PlayCarSkid();
                PlayPlayerAnimation(HIT_MOVING);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_MOVING;
                break;
            case AGObstacleDefinition.AnimationType.HIT_BANANA:
                PlayPlayerAnimation(HIT_BANANA);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_MOVING;
                break;
            case AGObstacleDefinition.AnimationType.SWIM:

		AudioManager.Manager.PlaySound (GameAudioController.Instance.WaterSplash);
                PlayPlayerAnimation(SWIM);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_MOVING;
                break;
            default:
                PlayPlayerAnimation(HIT_LARGE);
                m_playerAnimationState = PlayerAnimation.AnimationState.HIT_LARGE;
                break;
        }
    }
    
    public void StartHoverboard()
    {
        // Shows the board and asks for a fresh run; on a hill or mega ramp PlayRun ignores
        // forceReset and takes the ramp path.
        m_PlayerBoard.SetActive(true);
        PlayRun(true);
    }
    
    public void StopHoverboard()
    {
		// Only records the phase; CheckRightAnimationPlaying has no case for it, so no follow-up
		// clip is chosen until another method changes the phase.
		m_playerAnimationState = AnimationState.END_HOVERBOARD;
    }

    PlayerState currentPlayerState = PlayerState.Running;

	public void RampJump()
    {
		// Plays the Jetpack clip hard; JumpDrop will not start a fall while it plays.
		PlayPlayerAnimation(RAMP_JUMP);
        m_playerAnimationState = AnimationState.RAMP_JUMP;
    }


    public void JumpLand()
    {
        // Lands only out of the drop clip; a landing after an ordinary jump leaves the phase
        // unchanged.
        if (m_PlayerObject.animation.IsPlaying(JUMP_DROP))
        {
            PlayPlayerAnimation(JUMP_LAND);
            m_playerAnimationState = AnimationState.RUNNING;
        }
    }
    
    public void StartHelicopter()
    {
        // While this phase lasts, the HELICOPTER_START case replays the start clip whenever it
        // ends, until ContinueHelicopter switches to the idle loop.
        m_playerAnimationState = AnimationState.HELICOPTER_START;
        
        if(!m_PlayerObject.animation.IsPlaying(CHOPPER_START))
        {
            PlayPlayerAnimation(CHOPPER_START);
        }
        
    }
    
    public void ContinueHelicopter()
    {
        m_playerAnimationState = AnimationState.HELICOPTER;
    }
    
    public void StopHelicopter()
    {
        // RUNNING lets the RUNNING case restart a run once no run-type clip is playing; chopper
        // clips are not stopped here.
        m_playerAnimationState = AnimationState.RUNNING;
    }
    
    //Glider
    public void OpenGlider()
    {
        // The glider must be active before its clip plays. The player plays Ride while the glider
        // opens, and the FLYING case then moves both to their fly loops.
        m_PlayerGliderObject.SetActive(true);
        PlayGliderAnimation(GLIDER_OPEN);
        PlayPlayerAnimation(RAMP_RUN);
        m_playerAnimationState = AnimationState.FLYING;
    }
    
    public void StopGlide()
    {
        // FALLING lets a later ground contact resume the run; the glider closes and is hidden once
        // Close ends, while the player plays the drop clip.
        m_playerAnimationState = AnimationState.FALLING;
        PlayGliderAnimation(GLIDER_CLOSE);
        PlayPlayerAnimation(MEGA_RAMP_DROP);
    }
    
    public void StartDeathRocket()
    {
        // The rocket is activated before its clip plays; player and rocket start together, and the
        // RIDE_DEATH_ROCKET case switches both to the ride loop afterwards.
        m_PlayerDeathRocketObject.SetActive(true);
        PlayPlayerAnimation(START_DEATH_ROCKET);
        m_PlayerDeathRocketObject.animation.Play(START_DEATH_ROCKET);
        m_playerAnimationState = AnimationState.RIDE_DEATH_ROCKET;
    }
    
    public void StopDeathRocket()
    {
        // Plays the end clip on rocket and player and hides the rocket's first child, which must
        // exist. The phase stays RIDE_DEATH_ROCKET, so if the gameplay state is still DeathRocket
        // the ride loop restarts once the end clip finishes.
        m_PlayerDeathRocketObject.animation.Play(END_DEATH_ROCKET);
        m_PlayerDeathRocketObject.transform.GetChild(0).gameObject.SetActive(false);
        m_PlayerObject.animation.Play(END_DEATH_ROCKET);
    }

    private void PlayRun(bool forceReset = false)
    {
        // Chooses a run clip from the stored gameplay state, and both paths set RUNNING.
        if (currentPlayerState == PlayerState.OnHill ||
           currentPlayerState == PlayerState.MegaRamp)
        {
            // RAMP_START and RAMP_RUN are the same clip, so either branch plays it; rampStarted
            // only records that the first branch has run since the last flat run.
            if(!rampStarted && !m_PlayerObject.animation.IsPlaying(RAMP_START) && !m_PlayerObject.animation.IsPlaying(RAMP_RUN))
            {
                PlayPlayerAnimation(RAMP_START);
                rampStarted = true;
            }
            else if(!m_PlayerObject.animation.IsPlaying(RAMP_RUN))
                PlayPlayerAnimation(RAMP_RUN);
            m_playerAnimationState = AnimationState.RUNNING;
        }
        else
        {
            // forceReset stops only the player's clips, not the board's, before the crossfade.
            if (forceReset)
            {
                m_PlayerObject.animation.Stop();
            }

            // Random.Range(0, 10) yields 0 to 9; 7, 8 or 9 choose RUN2, so about three runs in ten
            // use the second loop.
            if (Random.Range(0, 10) >= 7)
                PlayPlayerAnimation(RUN2, true);
            else
                PlayPlayerAnimation(RUN, true);
                
            m_playerAnimationState = AnimationState.RUNNING;
            // Leaving the ramp clears rampStarted, so the next hill starts again from the first
            // branch.
            rampStarted = false;
        }
    }

    private void PlayPlayerAnimation(string anim, bool crossfade = false)
    {
        // During helicopter boost only chopper clips pass, so any other request, including a
        // PlayRun fallback, is dropped without effect.
        if (currentPlayerState == PlayerState.BoostHelicopter ||
           currentPlayerState == PlayerState.BoostHelicopterStart)
        {
            if(anim != CHOPPER_FLY && anim != CHOPPER_START)
            {
                return;
            }           
        }

        // Every player clip also plays on the board under the same name. Play switches to the clip
        // at once, while CrossFade blends into it over the default fade length.
        if(!crossfade)
        {
            m_PlayerObject.animation.Play(anim);
            m_PlayerBoard.animation.Play(anim);
        }
        else
        {
            m_PlayerObject.animation.CrossFade(anim);
            m_PlayerBoard.animation.CrossFade(anim);
        }
    }
    
    /// <summary>
    /// Fetches the glider's Animation component on every call, and never touches the board.
    /// </summary>
    private void PlayGliderAnimation(string anim, bool crossfade = false)
    {
        if(!crossfade)
        {
            m_PlayerGliderObject.GetComponent<Animation>().Play(anim);
        }
        else
        {
            m_PlayerGliderObject.GetComponent<Animation>().CrossFade(anim);
        }
    }

    

    /// <summary>
    /// Phases recorded by the event methods and read by CheckRightAnimationPlaying and JumpDrop;
    /// they are tracked apart from the gameplay PlayerState passed in.
    /// </summary>
    public enum AnimationState
    {
        RUNNING,
        RAMP_RUNNING,
        JUMPING,
        DOUBLE_JUMPING,
        FALLING,
        SLIDING,
        HIT_LARGE,
        HIT_MOVING,
        HIT_JUMP,
        HIT_DUCK,
        STUMBLE_LEFT,
        STUMBLE_RIGHT,
        HELMET_HIT,
        RAMP_JUMP,
        FLYING,
        HELICOPTER,
        HELICOPTER_START,
        RIDE_DEATH_ROCKET,
        GRINDING,
        END_HOVERBOARD
    }
}
