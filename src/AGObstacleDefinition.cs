/// <summary>
/// What an obstacle sounds like when hit, while idle, and how the rider crashes into it.
/// </summary>
public class AGObstacleDefinition
{
	public enum HitSound
	{
		DEFAULT,
		HIT_BUS,
		HIT_SIGN,
		HIT_WOOD
	}

	public enum IdleSound
	{
		DEFAULT,
		BUS_MOVING,
		BUS_STATIONARY
	}

	public enum AnimationType
	{
		DEFAULT,
		HIT_LARGE,
		HIT_DUCK,
		HIT_JUMP,
		HIT_MOVING,
		HIT_BANANA,
		SWIM
	}
}
